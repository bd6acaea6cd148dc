using LitJson;

namespace LORVILOR
{
    /// <summary>
    /// 平台信息, read from the activity's info, e.g. {"channel":1,"servertype":"public_server","qq":"12345"}.
    /// Channel 1 is OPPO, 2 VIVO, 3 华为.
    /// </summary>
    public static class PlatformMessage
    {
        public static int mChannel;
        public static string mServertype;
        public static string mQQ;

        public static void Init(string info)
        {
            // An empty info leaves channel 0 on the dev server.
            mChannel = 0;
            mServertype = "dev_server";
            mQQ = "";
            if (string.IsNullOrEmpty(info))
            {
                return;
            }
            JsonData data = JsonMapper.ToObject(info);
            mChannel = (int)data["channel"];
            mServertype = (string)data["servertype"];
            mQQ = data["qq"].ToString();
        }
    }
}
