/*
 * Sends the HUAWEI channel's requests through ChannelSDKComponent as channel 3: code c becomes id
 * 300 + c, so the rewarded video is 301, the interstitial 302.
 */
using System;

namespace LORVILOR
{
    public class HUAWEISDKComponent : ChannelSDKComponent
    {
        protected override int Channel { get { return 3; } }

        public void HUAWEICommon(int code)
        {
            Common(code);
        }

        public void HUAWEIADVideoPlay(string strJson, Action<int> callBack)
        {
            ADPlay(1, strJson, callBack);
        }

        public void HUAWEIADInsterVideoPlay(string strJson, Action<int> callBack)
        {
            ADPlay(2, strJson, callBack);
        }
    }
}
