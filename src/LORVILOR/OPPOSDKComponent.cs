/*
 * Sends the OPPO channel's requests through ChannelSDKComponent as channel 1: code c becomes id
 * 100 + c, so the rewarded video is 101, the interstitial 102.
 */
using System;

namespace LORVILOR
{
    public class OPPOSDKComponent : ChannelSDKComponent
    {
        protected override int Channel { get { return 1; } }

        public void OPPOCommon(int code)
        {
            Common(code);
        }

        public void OPPOADVideoPlay(string strJson, Action<int> callBack)
        {
            ADPlay(1, strJson, callBack);
        }

        public void OPPOADInsterVideoPlay(string strJson, Action<int> callBack)
        {
            ADPlay(2, strJson, callBack);
        }
    }
}
