/*
 * Static entry point for the app's ads, toasts, store links and background service. Each method
 * forwards to the matching wrapper, supplying the fixed ad unit ids, the service id and the
 * default banner placement of top centre with zero offsets. The Init methods must be called before
 * the other banner and interstitial calls, because those wrappers hold no Java class until they
 * are initialised.
 */
using UnityEngine;
using Ralvoro.Admob.Banner;
using Ralvoro.Admob.Inter;
using Ralvoro.Notification.Toast;
using Ralvoro.Service;

public class ManagerGoogle : MonoBehaviour
{
	
	private const string M_PUBLIC_KEY = "";
	private const string M_BANNER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private const string M_INTER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
	private const string M_SERVICE_ID = "11";
	private const string M_GOOGLE_URL_PACKAGE = "market://details?id=com.DalmeVo.DrawFish";
	
	private static float M_OFFSET_WIDTH = 0;
	private static float M_OFFSET_HEIGHT = 0;
	private static BannerPosition.PositionType M_BANNER_POSITION = BannerPosition.PositionType.TopCenter;
	
	// Use this for initialization
	void Start () {
	}
	
	public static void f_BannerInit()
	{
		Banner.f_Init(M_BANNER_ID, M_BANNER_POSITION, M_OFFSET_WIDTH, M_OFFSET_HEIGHT);
	}
	
	/// <summary>
	/// Moves the banner back to the default placement; the overload below takes any placement and
	/// offsets.
	/// </summary>
	public static void f_BannerPosition()
	{
		Banner.f_Position(M_BANNER_POSITION, M_OFFSET_WIDTH, M_OFFSET_HEIGHT);
	}
	
	public static void f_BannerPosition(BannerPosition.PositionType _bPos, float _offsetX, float _offsetY)
	{
		Banner.f_Position(_bPos, _offsetX, _offsetY);
	}
	
	public static void f_BannerShow()
	{
		Banner.f_Show();
	}
	
	public static void f_BannerHide()
	{
		Banner.f_Hide();
	}
	
	public static void f_BannerRefresh()
	{
		Banner.f_Refresh();
	}

	
	public static void f_InterInit()
	{
		Inter.f_Init(M_INTER_ID);
	}
	
	/// <summary>
	/// Forwards to the wrapper's combined load-and-show call; f_InterLoad and f_InterShow issue the
	/// two steps separately.
	/// </summary>
	public static void f_InterLoadAndShow()
	{
		Inter.f_LoadAndShow();
	}
	
	public static void f_InterLoad()
	{
		Inter.f_Load();
	}
	
	public static void f_InterShow()
	{
		Inter.f_Show();
	}
	
	
	public static void f_ToastShow(string _message)
	{
		Toast.f_ToastShow(_message);
	}
	
	public static void f_ToastShow(string _message, Toast.DurationShow _duration)
	{
		Toast.f_ToastShow(_message, _duration);
	}
	
	
	public static void f_AssessRalvoro()
	{
		Application.OpenURL("http://www.maker.example/");
	}
	
	/// <summary>
	/// Opens the fixed market: address held in M_GOOGLE_URL_PACKAGE; f_AssessRalvoro opens a fixed
	/// web address instead.
	/// </summary>
	public static void f_AssessGoogle()
	{
		Application.OpenURL(M_GOOGLE_URL_PACKAGE);
	}
	
	public static void f_ServiceInit()
	{
		Service.f_ServiceInit(M_SERVICE_ID);
	}
	
	public static void f_ServiceStart()
	{
		Service.f_ServiceStart();
	}
	
}
