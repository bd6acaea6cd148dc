using UnityEngine;

namespace LORVILOR
{
    /// <summary>
    /// 游戏入口: on the launch scenes' GameEntry object, kept across scene loads; hands out the
    /// components beside it and reads the platform info once they are there.
    /// </summary>
    public class GameEntry : MonoBehaviour
    {
        public static CommonSDKComponent CommonSDK;
        public static OPPOSDKComponent OPPOSDK;
        public static VIVOSDKComponent VIVOSDK;
        public static HUAWEISDKComponent HUAWEISDK;
        public static UIComponent UI;
        public static SceneComponent Scene;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            CommonSDK = GetComponent<CommonSDKComponent>();
            OPPOSDK = GetComponent<OPPOSDKComponent>();
            VIVOSDK = GetComponent<VIVOSDKComponent>();
            HUAWEISDK = GetComponent<HUAWEISDKComponent>();
            UI = GetComponent<UIComponent>();
            Scene = GetComponent<SceneComponent>();
            PlatformMessage.Init(CommonSDK.GetPlatformInfo());
        }
    }
}
