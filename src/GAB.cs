/*
 * Scene component that starts the analytics sender and gives static shortcuts to it. Awake and
 * Start both pass the same tracking id, version label and bundle identifier to
 * GoogleAnalyticsBase, whose init flag makes the second call do nothing. The static methods unpack
 * the GAB_ data objects into the sender's parameters. They need this component to have initialised
 * the sender first, because the sender posts through the MonoBehaviour it was handed.
 */
using UnityEngine;

public class GAB : MonoBehaviour
{
    public enum AppScreens
    {
        Default, Game
    }

    public enum FromInstalled
    {
        Google, Other
    }

    public FromInstalled me_fromInstalled;

    public string m_idAppAnalitics = "UA-XXXXXXXX-X";
    public string m_version = "1.0.1";
    public string m_bundleIdentifier = "com.RALVOROStudio.UPuzzle";

    private void Awake()
    {
        // The version label is the install source name, an underscore, then m_version, for example
        // Google_1.0.1.
        GoogleAnalyticsBase.f_GoogleAnalyticsBase(m_idAppAnalitics, me_fromInstalled + "_" + m_version, m_bundleIdentifier, this);
    }

    private void Start()
    {
        GoogleAnalyticsBase.f_GoogleAnalyticsBase(m_idAppAnalitics, me_fromInstalled + "_" + m_version, m_bundleIdentifier, this);
    }

    public static void f_Track_Session(bool _session)
    {
        GoogleAnalyticsBase.f_Track_Session(_session);
    }

    public static void f_Track_ScreenMain()
    {
        GoogleAnalyticsBase.f_Track_ScreenMain();
    }

    public static void f_Track_ScreenCur(string _appScreen)
    {
        GoogleAnalyticsBase.f_Track_ScreenCur(_appScreen);
    }

    /// <summary>
    /// This overload sends the enum member's name, for example Game.
    /// </summary>
    public static void f_Track_ScreenCur(AppScreens _appScreen)
    {
        GoogleAnalyticsBase.f_Track_ScreenCur(_appScreen.ToString());
    }

    public static void f_Track_Event(GAB_Event _gabEvent)
    {
        GoogleAnalyticsBase.f_Track_Event(_gabEvent.m_category, _gabEvent.m_action, _gabEvent.m_label, _gabEvent.m_value);
    }

    public static void f_Track_Timing(GAB_Timing _gabTiming)
    {
        GoogleAnalyticsBase.f_Track_Timing(_gabTiming.m_category, _gabTiming.m_userTimingVarName, _gabTiming.m_timeInMS, _gabTiming.m_timingLabel);
    }

    /// <summary>
    /// A purchase is sent as two separate hits, the transaction first and then its single item.
    /// </summary>
    public static void f_Track_Purchase(GAB_Purchase _gabPurchase)
    {
        f_Track_Transaction(_gabPurchase.m_transaction);
        f_Track_Item(_gabPurchase.m_item);
    }

    public static void f_Track_Transaction(GAB_Transaction _gabTransaction)
    {
        GoogleAnalyticsBase.f_Track_Transaction(_gabTransaction.m_transactionId, _gabTransaction.m_affiliation, _gabTransaction.m_revenue, _gabTransaction.m_tax, _gabTransaction.m_shipping, _gabTransaction.m_currencyCode);
    }

    public static void f_Track_Item(GAB_Item _gabItem)
    {
        GoogleAnalyticsBase.f_Track_Item(_gabItem.m_transactionId, _gabItem.m_name, _gabItem.m_sku, _gabItem.m_category, _gabItem.m_price, _gabItem.m_quantity, _gabItem.m_currencyCode);
    }
}
