/*
 * Parses JSON strings pushed from the Android side and queues them, then drains the queue in
 * Update on the main thread. Each message is routed by its iMsgId: the hundreds part picks the
 * channel handler and the remainder is the code passed to it.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class CommonSDKHelper : MonoBehaviour {

    Queue<JsonData> msgQueue = new Queue<JsonData>();

    /// <summary>
    /// 安卓SDK消息回调
    /// </summary>
    protected void OnMessageFromPlatform2Unity(string strJson)
    {
        JsonData spJsonData = JsonMapper.ToObject(strJson);//解析json
        msgQueue.Enqueue(spJsonData);//队列，消息回调中不允许调用GUI
    }

    private void Update()
    {
        while (msgQueue.Count > 0)
        {
            JsonData spJsonData = msgQueue.Dequeue();
            int protocol = (int)spJsonData["iMsgId"];
            // For example, iMsgId 305 gives channel 3 and code 5. Channels other than 1, 2 and 3
            // are dequeued and dropped.
            int channel = protocol / 100;
            int code = protocol % 100;

            if (channel == 3)
            {
                LORVILOR.GameEntry.HUAWEISDK.HandlerCallBack(code,spJsonData);
            }
            else if (channel == 2)
            {
                LORVILOR.GameEntry.VIVOSDK.HandlerCallBack(code, spJsonData);
            }
            else if (channel == 1)
            {
                LORVILOR.GameEntry.OPPOSDK.HandlerCallBack(code, spJsonData);

            }
        }

    }
}
