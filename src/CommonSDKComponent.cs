/*
 * Bridges Unity to the hosting Android activity. On Awake it creates a hidden GameObject carrying
 * a CommonSDKHelper, which receives the platform's callbacks, and it fetches the current activity
 * from the Unity player class. Outgoing messages and the channel-info query are Java method calls
 * on that activity.
 */
using LitJson;
using UnityEngine;

public class CommonSDKComponent : MonoBehaviour
{

    GameObject m_PlatformObject;
    AndroidJavaObject m_GameHelperJavaClass;
    [HideInInspector]
    public CommonSDKHelper m_CommonSDKHelper;

    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        // The guard means a repeated Init reuses the existing helper object but still fetches the
        // activity again.
        if (m_PlatformObject == null)
        {
            m_PlatformObject = new GameObject("UnityGameObject4Platform");
            // HideAndDontSave keeps the object out of the hierarchy and out of saved scenes.
            m_PlatformObject.hideFlags = HideFlags.HideAndDontSave;
            m_CommonSDKHelper = (CommonSDKHelper)m_PlatformObject.AddComponent(typeof(CommonSDKHelper));
        }

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_GameHelperJavaClass = jc.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("Platform Init com.lorvalin.minigame.MessageMaster");
    }

    /// <summary>
    /// 发送消息到内置安卓工程
    /// </summary>
    public void SendUnityMessageToPlatform(int iMsgId, string strJson)
    {
        // With no activity reference the message is dropped without any log.
        if (m_GameHelperJavaClass != null)
        {

            Debug.Log("SendUnityMessageToPlatform in unity:"+ iMsgId);
            m_GameHelperJavaClass.Call("SendUnityMessageToPlatform", new object[] { iMsgId, strJson });//C#调用Java对象java的方法
        }
    }

    /// <summary>
    /// 唤起安卓接口，获取安装包所属渠道来区分配置接入的实现包厂商
    /// </summary>
    public string GetPlatformInfo()
    {
        if (m_GameHelperJavaClass != null)
        {
           return m_GameHelperJavaClass.Call<string>("getInfo");
        }
        else
        {
            Debug.Log("不存在安卓对象");
            // Callers get an empty string rather than null when there is no Android object.
            return "";
        }
    }

}
