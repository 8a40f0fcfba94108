// Plain stand-ins for the Java plug-ins: the ad views (which always have an ad, print what they do
// and answer the scripts' callbacks through UnitySendMessage), the toast and the background service.
using UnityEngine;
using android.app;
using com.unity3d.player;

namespace com.ralvoro.admob
{
    public class Banner
    {
        public static void init(int where, float offsetX, float offsetY, Activity activity, string id)
        {
            Debug.Log("[banner] init " + id + " at position " + where + ", offset " + offsetX + " " + offsetY);
            UnityPlayer.UnitySendMessage("Banner", "OnBannerInited", id);
        }

        public static void position(int where, float offsetX, float offsetY) =>
            Debug.Log("[banner] position " + where + ", offset " + offsetX + " " + offsetY);

        public static void show()
        {
            Debug.Log("[banner] show");
            UnityPlayer.UnitySendMessage("Banner", "OnBannerLoaded", "show");
        }

        public static void refresh()
        {
            Debug.Log("[banner] refresh");
            UnityPlayer.UnitySendMessage("Banner", "OnBannerLoaded", "refresh");
        }

        public static void hide() => Debug.Log("[banner] hide");
    }

    public class Interstitial
    {
        public static void init(Activity activity, string id)
        {
            Debug.Log("[interstitial] init " + id);
            UnityPlayer.UnitySendMessage("Inter", "OnInterInited", id);
        }

        public static void load()
        {
            Debug.Log("[interstitial] load");
            UnityPlayer.UnitySendMessage("Inter", "OnInterLoaded", "load");
        }

        public static void show()
        {
            Debug.Log("[interstitial] show");
            UnityPlayer.UnitySendMessage("Inter", "OnInterOpened", "show");
            UnityPlayer.UnitySendMessage("Inter", "OnInterClosed", "show");
        }

        public static void loadAndShow()
        {
            load();
            show();
        }
    }
}

namespace com.ralvoro.notifications
{
    public class Notifications
    {
        public static void show(Activity activity, string message, int duration) =>
            Debug.Log("[toast " + (duration == 1 ? "long" : "short") + "] " + message);
    }
}

namespace com.ralvoro.service
{
    public class StartService
    {
        static string registeredId;

        public static void registrationServ(Activity activity, string id)
        {
            registeredId = id;
            Debug.Log("[service] registered id " + id);
        }

        public static void startServ(Activity activity) => Debug.Log("[service] started with id " + registeredId);
    }
}
