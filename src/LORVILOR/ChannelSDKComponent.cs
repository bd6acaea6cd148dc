using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace LORVILOR
{
    /// <summary>
    /// 渠道SDK: every request goes to the Android activity with the id channel * 100 + code; the
    /// activity's answer comes back through CommonSDKHelper as HandlerCallBack(code, data).
    /// </summary>
    public abstract class ChannelSDKComponent : MonoBehaviour
    {
        protected abstract int Channel { get; }

        // The waiting callback of each code, kept until that code is played again.
        Dictionary<int, Action<int>> callBacks = new Dictionary<int, Action<int>>();

        protected void Common(int code)
        {
            GameEntry.CommonSDK.SendUnityMessageToPlatform(Channel * 100 + code, "{}");
        }

        /// <summary>
        /// code 1 is the rewarded video, code 2 the interstitial.
        /// </summary>
        protected void ADPlay(int code, string strJson, Action<int> callBack)
        {
            callBacks[code] = callBack;
            GameEntry.CommonSDK.SendUnityMessageToPlatform(Channel * 100 + code, strJson);
        }

        public void HandlerCallBack(int code, JsonData data)
        {
            Action<int> callBack;
            if (callBacks.TryGetValue(code, out callBack) && callBack != null)
            {
                callBack((int)data["iCode"]);
            }
        }
    }
}
