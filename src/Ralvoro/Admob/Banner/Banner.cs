/*
 * Static wrapper over a Java banner plugin class reached through JNI. f_Init looks up the current
 * Unity activity and calls the plugin's init with the placement, offsets, activity and ad unit id.
 * The later static calls reuse the stored class, so calling them before f_Init throws a null
 * reference exception. The instance methods only print the response with a prefix, and
 * OnBannerInited also sets m_init.
 */
using UnityEngine;
using Ralvoro.Admob.Banner;

namespace Ralvoro.Admob.Banner
{
	public class Banner : MonoBehaviour {
		private static AndroidJavaClass bannerView = null;
		private static bool m_init = false;
		
		public static void f_Init(string _idBanner, BannerPosition.PositionType _bPos, float _offsetX, float _offsetY)
		{
			AndroidJavaClass u_up_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject u_currentActivity = u_up_player.GetStatic<AndroidJavaObject>("currentActivity");
			bannerView = new AndroidJavaClass ("com.ralvoro.admob.Banner");
			
			// The placement enum crosses to Java as its int value, so LeftTop is 0 and RightDown
			// is 5.
			bannerView.CallStatic ("init", (int)_bPos, _offsetX, _offsetY, u_currentActivity, _idBanner);
		}
		
		public static void f_Position(BannerPosition.PositionType _bPos, float _offsetX, float offsetY)
		{
				bannerView.CallStatic ("position", (int)_bPos, _offsetX, offsetY);
		}
		
		public static void f_Show()
		{
				bannerView.CallStatic ("show");
		}
		
		public static void f_Refresh()
		{
				bannerView.CallStatic ("refresh");
		}
		
		public static void f_Hide()
		{
				bannerView.CallStatic ("hide");
		}

		
		public void OnBannerInited(string _response)
		{
			print ("Inited-" + _response);
			m_init = true;
		}
		
		public void OnBannerLoaded(string _response)
		{
			print ("Loaded-" + _response);
		}
		
		public void OnBannerFailedToLoad(string _response)
		{
			print ("FailedToLoad-" + _response);
		}
		
		public void OnBannerOpened(string _response)
		{
			print ("Opened-" + _response);
		}
		
		public void OnBannerLeftApplication(string _response)
		{
			print ("LeftApplication-" + _response);
		}
		
		
		public void OnBannerClosed(string _response)
		{
			print ("Closed-" + _response);
		}

	}

}
