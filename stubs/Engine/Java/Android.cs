// Plain stand-ins for the Android side that the scripts reach through AndroidJavaClass: the Unity
// player with its activity and UnitySendMessage, the content resolver and the secure settings,
// whose android_id comes from the environment variable ANDROID_ID (null when unset).
using UnityEngine;

namespace android.app
{
    public class Activity
    {
        readonly android.content.ContentResolver resolver = new android.content.ContentResolver();
        public android.content.ContentResolver getContentResolver() => resolver;
    }
}

namespace android.content
{
    public class ContentResolver { }
}

namespace android.provider
{
    public class Settings
    {
        public static class Secure
        {
            public static string getString(android.content.ContentResolver resolver, string name) =>
                name == "android_id" ? Environment.GetEnvironmentVariable("ANDROID_ID") : null;
        }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null) Debug.Log("SendMessage: object " + objectName + " not found!");
            else target.SendMessage(methodName, message);
        }
    }
}
