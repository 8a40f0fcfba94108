/*
 * Sends Google Analytics Measurement Protocol hits as form posts to the collect endpoint.
 * f_GoogleAnalyticsBase must run first. It stores the tracking id, derives the app name and
 * version from the bundle identifier, reads the Android device id plus screen and language
 * details, and keeps the MonoBehaviour that will run the requests. Each f_Track_ method then
 * builds a fresh WWWForm, adds the shared fields through AddDefaultFields, adds its hit type and
 * fields, and hands the form to MakeRequest. All state is static and is set once per process,
 * guarded by m_isInit.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public static class GoogleAnalyticsBase
{
    /// <summary>
    /// PlayerPrefs key under which a generated client id is kept when the device supplies none.
    /// </summary>
    private const string key_ID_PLAYER_ANALITICKS = "ID_PLAYER_ANALITICKS";

    [HideInInspector]
    public static bool m_isInit = false;
    private static string m_idAppAnalitics = string.Empty;
    private static string m_versionApp = string.Empty;
    private static string m_bundleIdentifier = string.Empty;
    private static string m_appname = string.Empty;
    private static string m_mainScreen = string.Empty;

    static private MonoBehaviour m_mono;

    static private string m_deviceID;
    static private string m_deviceScreenResolution;
    static private string m_deviceViewportSize;
    static private string m_deviceUserLanguage;

    static private readonly string m_googleURL = "http://www.google-analytics.com/collect";

    /// <summary>
    /// The body runs only once; later calls, such as GAB's second call from Start, change nothing
    /// even when given different arguments.
    /// </summary>
    public static void f_GoogleAnalyticsBase(string _idAppAnalitics, string _bundleVersion, string _bundleIdentifier, MonoBehaviour _mono)
    {
        // Local Param for m_versionApp ------ Build Name

        if (!m_isInit)
        {
            m_idAppAnalitics = _idAppAnalitics;
            m_bundleIdentifier = _bundleIdentifier;
            // Needs at least three dot-separated parts, or the index below throws. For example
            // "com.RALVOROStudio.UPuzzle" gives appname "UPuzzle" and main screen
            // "RALVOROStudio.UPuzzle".
            string[] s_bundleParts = m_bundleIdentifier.Split('.');
            m_appname = s_bundleParts[2];
            m_mainScreen = s_bundleParts[1] + "." + s_bundleParts[2];
            // For example, bundle a.b.c with version Google_1.0.1 gives the app version
            // c_Google_1.0.1.
            m_versionApp = m_appname + "_" + _bundleVersion;
            m_mono = _mono;

            // Reads Settings.Secure's android_id through the current Unity activity's content
            // resolver; these JNI calls need an Android player.
            AndroidJavaClass u_up_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject u_currentActivity = u_up_player.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject u_contentResolver = u_currentActivity.Call<AndroidJavaObject>("getContentResolver");
            AndroidJavaClass u_secure = new AndroidJavaClass("android.provider.Settings$Secure");
            m_deviceID = u_secure.CallStatic<string>("getString", u_contentResolver, "android_id");

            // For correct running with Google...
            if (string.IsNullOrEmpty(m_deviceID))
            {
                if (!PlayerPrefs.HasKey(key_ID_PLAYER_ANALITICKS))
                {
                    // Fallback client id: the hash of the time in milliseconds joined with a
                    // random integer, prefixed rnd. and saved in PlayerPrefs so later launches
                    // reuse the same id.
                    string s = (Time.time * 1000).ToString() + new System.Random().Next();
                    m_deviceID = "rnd." + s.GetHashCode();
                    PlayerPrefs.SetString(key_ID_PLAYER_ANALITICKS, m_deviceID);
                }
                else
                {
                    m_deviceID = PlayerPrefs.GetString(key_ID_PLAYER_ANALITICKS);
                }
            }
            // Physical resolution and the app's current window size, each written as widthxheight,
            // for example 1920x1080.
            m_deviceScreenResolution = Screen.currentResolution.width + "x" + Screen.currentResolution.height;
            m_deviceViewportSize = Screen.width + "x" + Screen.height;
            m_deviceUserLanguage = Application.systemLanguage.ToString();

            m_isInit = true;
        }
    }

    /// <summary>
    /// Adds the fields every hit carries: protocol version 1, tracking id, client id, app name and
    /// version, screen resolution, viewport size and language.
    /// </summary>
    private static void AddDefaultFields(ref WWWForm _params)
    {
        _params.AddField("v", 1);
        _params.AddField("tid", m_idAppAnalitics);
        _params.AddField("cid", m_deviceID);
        _params.AddField("an", m_appname); // Имя приложения
        _params.AddField("av", m_versionApp);// Версия приложения ------ Build Name
        _params.AddField("sr", m_deviceScreenResolution);
        _params.AddField("vp", m_deviceViewportSize);
        _params.AddField("ul", m_deviceUserLanguage);
    }

    /// <summary>
    /// Sends the session-control field on an appview hit of the main screen.
    /// </summary>
    public static void f_Track_Session(bool _session)
    {
        WWWForm u_params = new WWWForm();
        AddDefaultFields(ref u_params);
        u_params.AddField("t", "appview");
        // Session hits use the second and third bundle parts as the screen name, not the app-name
        // prefix that the other screen hits use.
        u_params.AddField("cd", m_mainScreen);

        if (_session)
        {
            // sc=start opens a new session and sc=end closes it.
            u_params.AddField("sc", "start");
        }
        else
        {
            u_params.AddField("sc", "end");
        }

        MakeRequest(u_params);
    }

    public static void f_Track_ScreenMain()
    {
        WWWForm u_params = new WWWForm();
        AddDefaultFields(ref u_params);
        u_params.AddField("t", "appview");
        // The screen name is the app name plus .Default, for example c.Default for bundle a.b.c.
        u_params.AddField("cd", m_appname + "." + GAB.AppScreens.Default);
        MakeRequest(u_params);
    }

    public static void f_Track_ScreenCur(string _localScreen)
    {
        WWWForm u_params = new WWWForm();
        AddDefaultFields(ref u_params);
        u_params.AddField("t", "appview");
        u_params.AddField("cd", m_appname + "." + _localScreen);
        MakeRequest(u_params);
    }

    public static void f_Track_Event(string _category, string _action, string _label, int _value)
    {
        WWWForm u_params = new WWWForm();
        AddDefaultFields(ref u_params);
        u_params.AddField("t", "event");
        u_params.AddField("ec", _category);
        u_params.AddField("ea", _action);
        u_params.AddField("el", _label);
        u_params.AddField("ev", _value);
        MakeRequest(u_params);
    }

    public static void f_Track_Timing(string _category, string _userTimingVarName, int _timeInMS, string _timingLabel)
    {
        WWWForm u_params = new WWWForm();
        AddDefaultFields(ref u_params);
        u_params.AddField("t", "timing");
        u_params.AddField("utc", _category);
        u_params.AddField("utv", _userTimingVarName);
        u_params.AddField("utt", _timeInMS);
        u_params.AddField("utl", _timingLabel);
        MakeRequest(u_params);
    }

    public static void f_Track_Transaction(string _transactionId, string _affiliation, string _revenue, string _tax, string _shipping, string _currencyCode)
    {
        WWWForm u_params = new WWWForm();
        AddDefaultFields(ref u_params);
        // Transaction hit fields: id, affiliation, revenue, tax, shipping and currency code.
        u_params.AddField("t", "transaction");
        u_params.AddField("ti", _transactionId);
        u_params.AddField("ta", _affiliation);
        u_params.AddField("tr", _revenue);
        u_params.AddField("tt", _tax);
        u_params.AddField("ts", _shipping);
        u_params.AddField("cu", _currencyCode);
        MakeRequest(u_params);
    }

    public static void f_Track_Item(string _transactionId, string _name, string _sku, string _category, string _price, string _quantity, string _currencyCode)
    {
        WWWForm u_params = new WWWForm();
        AddDefaultFields(ref u_params);
        // Item hit fields: the id of the transaction it belongs to, then name, code (ic),
        // category, price, quantity and currency.
        u_params.AddField("t", "item");
        u_params.AddField("ti", _transactionId);
        u_params.AddField("in", _name);
        u_params.AddField("ic", _sku);
        u_params.AddField("iv", _category);
        u_params.AddField("ip", _price);
        u_params.AddField("iq", _quantity);
        u_params.AddField("cu", _currencyCode);
        MakeRequest(u_params);
    }

    /// <summary>
    /// Needs f_GoogleAnalyticsBase to have run, since the coroutine starts on the stored m_mono.
    /// Each hit is a separate POST with no retry.
    /// </summary>
    private static void MakeRequest(WWWForm _params)
    {
        WWW u_www = new WWW(m_googleURL, _params);
        m_mono.StartCoroutine(WaitForRequest(u_www));
    }

    private static IEnumerator WaitForRequest(WWW www)
    {
        // Yielding the WWW suspends until the request finishes. Failures are only logged, and the
        // object is disposed either way.
        yield return www;

        if (www.error != null)
        {
            Debug.Log("WWW Error: " + www.error);
        }
        www.Dispose();
    }
}
