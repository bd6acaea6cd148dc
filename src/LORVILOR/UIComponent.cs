using UnityEngine;

namespace LORVILOR
{
    /// <summary>
    /// 界面: the pages that the launch scenes open.
    /// </summary>
    public class UIComponent : MonoBehaviour
    {
        public GameObject pag_Protocol;
    }
}
