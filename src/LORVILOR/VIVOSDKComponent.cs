/*
 * Sends the VIVO channel's requests through ChannelSDKComponent as channel 2: code c becomes id
 * 200 + c, so the rewarded video is 201, the interstitial 202.
 */
using System;

namespace LORVILOR
{
    public class VIVOSDKComponent : ChannelSDKComponent
    {
        protected override int Channel { get { return 2; } }

        public void VIVOCommon(int code)
        {
            Common(code);
        }

        public void VIVOADVideoPlay(string strJson, Action<int> callBack)
        {
            ADPlay(1, strJson, callBack);
        }

        public void VIVOADInsterVideoPlay(string strJson, Action<int> callBack)
        {
            ADPlay(2, strJson, callBack);
        }
    }
}
