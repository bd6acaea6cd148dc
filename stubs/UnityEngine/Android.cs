// Stand-in for the Unity engine's Android bridge. UnityPlayer's currentActivity is the activity's
// stand-in: getInfo answers the PLATFORM_INFO setting (empty when unset), SendUnityMessageToPlatform
// prints "to platform: ID JSON". It never answers on its own: its answers are the host's typed
// `platform JSON`, which reaches the game through Engine.UnitySendMessage.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            if (methodName != "SendUnityMessageToPlatform") throw new MissingMethodException("activity", methodName);
            Console.WriteLine("to platform: " + args[0] + " " + args[1]);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            if (methodName != "getInfo") throw new MissingMethodException("activity", methodName);
            return (ReturnType)(object)(Environment.GetEnvironmentVariable("PLATFORM_INFO") ?? "");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
                throw new MissingFieldException(className, fieldName);
            return (FieldType)(object)new AndroidJavaObject();
        }
    }
}
