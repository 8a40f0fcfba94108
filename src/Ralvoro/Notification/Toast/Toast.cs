/*
 * Shows an Android toast through a Java notifications class, passing the current activity, the
 * message and the duration as its int: 0 for short and 1 for long. The one-argument overload uses
 * short.
 */
using UnityEngine;
using Ralvoro.Notification.Toast;

namespace Ralvoro.Notification.Toast {
	public class Toast
	{
		public enum DurationShow{
			LENGTH_SHORT, LENGTH_LONG,
		}
		
		public static void f_ToastShow(string _message)
		{
			f_ToastShow(_message, DurationShow.LENGTH_SHORT);
		}
		
		public static void f_ToastShow(string _message, DurationShow _duration)
		{
			AndroidJavaClass u_up_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject u_currentActivity = u_up_player.GetStatic<AndroidJavaObject>("currentActivity");

			AndroidJavaClass u_notifications = new AndroidJavaClass("com.ralvoro.notifications.Notifications");
			MonoBehaviour.print("toast start");
			u_notifications.CallStatic("show", u_currentActivity, _message, (int)_duration);
			MonoBehaviour.print("toast end");
			// The Java references made for this call are released right after it.
			u_notifications.Dispose();
			u_currentActivity.Dispose();
			u_up_player.Dispose();
		}
	}
}
