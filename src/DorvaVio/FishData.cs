/*
 * Holds plain public fields only; both bool arrays stay null until assigned.
 */
using UnityEngine;

namespace DorvaVio
{
    public class FishData
    {
        public int mcoin;
        public bool[] mfishlock;
        public bool[] mlevellock;
        public int mcurfishId;
        public int mcurlevelId;
        public bool msecret;
    }
}
