/*
 * Starts a Java background service class through JNI in two calls: f_ServiceInit registers the
 * current activity with the given id, then f_ServiceStart starts the service. Each call looks up
 * the activity and the class again and keeps nothing between calls.
 */
using UnityEngine;
using Ralvoro.Service;

namespace Ralvoro.Service {

	public class Service
	{
		public static void f_ServiceInit(string _ServiceGameID)
		{
			AndroidJavaClass u_up_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject u_currentActivity = u_up_player.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaClass u_startService = new AndroidJavaClass("com.ralvoro.service.StartService");
			u_startService.CallStatic("registrationServ", u_currentActivity, _ServiceGameID);
		}
		
		
		public static void f_ServiceStart()
		{
			AndroidJavaClass u_up_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject u_currentActivity = u_up_player.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaClass u_startService = new AndroidJavaClass("com.ralvoro.service.StartService");
			u_startService.CallStatic("startServ", u_currentActivity);
		}
	}
}
