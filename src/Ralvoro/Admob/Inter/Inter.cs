/*
 * Static wrapper over a Java interstitial plugin class through JNI, built the same way as Banner.
 * f_Init passes the current activity and the ad unit id. f_LoadAndShow, f_Load and f_Show forward
 * to the stored class, and they throw a null reference exception before f_Init. The instance On
 * methods print the response with a prefix, and OnInterInited also sets m_init.
 */
using UnityEngine;
using Ralvoro.Admob.Inter;

namespace Ralvoro.Admob.Inter
{
	public class Inter : MonoBehaviour {
		private static AndroidJavaClass interView = null;
		private static bool m_init = false;
		
		public static void f_Init(string _idInter)
		{

			AndroidJavaClass u_up_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject u_currentActivity = u_up_player.GetStatic<AndroidJavaObject>("currentActivity");
			interView = new AndroidJavaClass ("com.ralvoro.admob.Interstitial");
			interView.CallStatic ("init", u_currentActivity, _idInter);
		}
		
		public static void f_LoadAndShow()
		{
				interView.CallStatic ("loadAndShow");
		}
		
		public static void f_Load()
		{
				interView.CallStatic ("load");
		}
		
		public static void f_Show()
		{
				interView.CallStatic ("show");
		}




		public void OnInterInited(string _response)
		{
			print ("Inited-" + _response);
			m_init = true;
		}
		
		public void OnInterLoaded(string _response)
		{
			print ("Loaded-" + _response);
		}
		
		public void OnInterFailedToLoad(string _response)
		{
			print ("FailedToLoad-" + _response);
		}
		
		public void OnInterOpened(string _response)
		{
			print ("Opened-" + _response);
		}
		
		public void OnInterClosed(string _response)
		{
			print ("Closed-" + _response);
		}
		
		public void OnInterLeftApplication(string _response)
		{
			print ("LeftApplication-" + _response);
		}
	}
	
}
