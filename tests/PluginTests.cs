/*
 * Calls the analytics, ad, toast and service wrappers directly, with no game scene. The tests
 * check the hits that reach Fixture's collect server and the lines printed to the console.
 * StartAnalytics fixes the screen size and resolution before adding the GAB component and loading
 * the player, because every hit reports them. Hits come back in field order, so the eight fields
 * every hit opens with are checked by position and the rest by name.
 */
using Ralvoro.Admob.Banner;
using Ralvoro.Admob.Inter;
using Ralvoro.Notification.Toast;
using UnityEngine;
using static Fixture;

public class PluginTests
{
    static void StartAnalytics()
    {
        Reset();
        Screen.width = 480;
        Screen.height = 800;
        // vp below comes from Screen's size, 480x800, and sr from this resolution, 1080x1920.
        Screen.currentResolution = new Resolution { width = 1080, height = 1920 };
        new GameObject("GAB").AddComponent<GAB>();
        Player.Load();
    }

    [Fact]
    public void SessionAndScreenHitsCarryTheDefaultFields()
    {
        StartAnalytics();
        GAB.f_Track_Session(true);
        GAB.f_Track_ScreenMain();
        GAB.f_Track_ScreenCur(GAB.AppScreens.Game);
        GAB.f_Track_Session(false);
        var hits = Hits(4);
        // Session hits are told apart by sc and screen views by t=appview, and the two kinds carry
        // different cd values.
        Assert.Single(hits, h => h.GetValueOrDefault("sc") == "start" && h["cd"] == "RALVOROStudio.UPuzzle");
        Assert.Single(hits, h => h.GetValueOrDefault("sc") == "end" && h["cd"] == "RALVOROStudio.UPuzzle");
        Assert.Single(hits, h => h.GetValueOrDefault("t") == "appview" && h["cd"] == "UPuzzle.Default");
        Assert.Single(hits, h => h.GetValueOrDefault("t") == "appview" && h["cd"] == "UPuzzle.Game");
        // cid is copied from the hit itself because it is the device id, which is checked in its
        // own test.
        Assert.All(hits, h => Assert.Equal(
            new[] { "v=1", "tid=UA-XXXXXXXX-X", "cid=" + h["cid"], "an=UPuzzle", "av=UPuzzle_Google_1.0.1", "sr=1080x1920", "vp=480x800", "ul=English" },
            h.Take(8).Select(f => f.Key + "=" + f.Value)));
    }

    [Fact]
    public void EventsSendWholeSecondsAtLeastOneAndTimingsMilliseconds()
    {
        StartAnalytics();
        // Zeroing these starting times makes the first event and the first timing measure from 0.
        GAB_Event.m_timeInput = 0;
        GAB_Timing.m_timeInput = 0;
        GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.GoTo, GAB_Event.ActionGoTo.AssessGoogle, "first", 10.2f));
        GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.GameScena, GAB_Event.ActionGS.Fruits, "same second", 10.5f));
        GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.Buy, "pack", "same second again", 10.9f));
        GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.GoTo, GAB_Event.ActionGoTo.CrossProm, "backwards", 2f));
        GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.Buy, "pack", "later", 5.6f));
        GAB.f_Track_Timing(new GAB_Timing(GAB_Timing.Category.GoTo, "load", 2.5f, "first"));
        GAB.f_Track_Timing(new GAB_Timing(GAB_Timing.Category.GoTo, "load", 4.25f, "second"));
        // Events are keyed by their label and timings by their utl plus " timing", since hits can
        // arrive in any order.
        var hits = Hits(7).ToDictionary(h => h.GetValueOrDefault("el") ?? h["utl"] + " timing");
        // Each event sends the whole seconds since the previous event's time, at least 1. So 10.2
        // gives 10, while 10.5 and 10.9 are only 0.3 and 0.4 later, which gives 1.
        Assert.Equal(("GoTo", "AssessGoogle", "10"), (hits["first"]["ec"], hits["first"]["ea"], hits["first"]["ev"]));
        Assert.Equal(("GameScena", "Fruits", "1"), (hits["same second"]["ec"], hits["same second"]["ea"], hits["same second"]["ev"]));
        Assert.Equal(("Buy", "pack", "1"), (hits["same second again"]["ec"], hits["same second again"]["ea"], hits["same second again"]["ev"]));
        // Going back in time, 2 after 10.9, also gives 1. Then 5.6 after 2 is 3.6 later, which
        // gives 3.
        Assert.Equal("1", hits["backwards"]["ev"]);
        Assert.Equal("3", hits["later"]["ev"]);
        // Timings send the milliseconds since the previous timing: 2.5 from 0 gives 2500, and 4.25
        // after 2.5 gives 1750.
        Assert.Equal(("timing", "GoTo", "load", "2500"), (hits["first timing"]["t"], hits["first timing"]["utc"], hits["first timing"]["utv"], hits["first timing"]["utt"]));
        Assert.Equal("1750", hits["second timing"]["utt"]);
    }

    [Fact]
    public void PurchaseSendsTransactionAndItem()
    {
        StartAnalytics();
        GAB.f_Track_Purchase(new GAB_Purchase(new GAB_Transaction("T1", "store", "1.99", "0.10", "0", "USD"),
            new GAB_Item("T1", "Colours", "sku.colours", "packs", "1.99", "1", "USD")));
        // Skipping the first nine fields, the eight shared ones and one more, leaves just the
        // purchase's own fields in their sent order.
        var hits = Hits(2).ToDictionary(h => h["t"], h => string.Join(" ", h.Skip(9).Select(f => f.Key + "=" + f.Value)));
        Assert.Equal("ti=T1 ta=store tr=1.99 tt=0.10 ts=0 cu=USD", hits["transaction"]);
        Assert.Equal("ti=T1 in=Colours ic=sku.colours iv=packs ip=1.99 iq=1 cu=USD", hits["item"]);
    }

    [Fact]
    public void DeviceIdComesFromAndroidElseARandomIdIsKept()
    {
        // While ANDROID_ID is set it becomes cid. The finally block clears it, so the rest of this
        // test and other tests see none.
        Environment.SetEnvironmentVariable("ANDROID_ID", "9774d56d682e549c");
        try
        {
            StartAnalytics();
            GAB.f_Track_Session(true);
            Assert.Equal("9774d56d682e549c", Hits(1)[0]["cid"]);
        }
        finally { Environment.SetEnvironmentVariable("ANDROID_ID", null); }
        StartAnalytics();
        GAB.f_Track_Session(true);
        string id = Hits(1)[0]["cid"];
        Assert.StartsWith("rnd.", id);
        // Initialising again without Reset keeps the prefs, and the same rnd. id comes back, so
        // the random id is kept rather than drawn anew.
        GoogleAnalyticsBase.m_isInit = false;
        new GameObject("GAB").AddComponent<GAB>();
        GAB.f_Track_Session(true);
        Assert.Equal(id, Hits(1)[0]["cid"]);
    }

    [Fact]
    public void AdCallsReachTheAdViewsAndTheirCallbacksRun()
    {
        Reset();
        // The ad views are added before Player.Load so that the ManagerGoogle calls below reach
        // them.
        new GameObject("Banner").AddComponent<Banner>();
        new GameObject("Inter").AddComponent<Inter>();
        Player.Load();
        var output = Output(() =>
        {
            ManagerGoogle.f_BannerInit();
            ManagerGoogle.f_BannerPosition();
            // RightDown prints as position 5, and the offset is printed as given, 5 and 12.5.
            ManagerGoogle.f_BannerPosition(BannerPosition.PositionType.RightDown, 5, 12.5f);
            ManagerGoogle.f_BannerShow();
            ManagerGoogle.f_BannerHide();
            ManagerGoogle.f_BannerRefresh();
            ManagerGoogle.f_InterInit();
            ManagerGoogle.f_InterLoad();
            ManagerGoogle.f_InterShow();
            // LoadAndShow prints the same five lines as Load followed by Show.
            ManagerGoogle.f_InterLoadAndShow();
        });
        Assert.Equal(new[]
        {
            "[banner] init ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX at position 1, offset 0 0", "Inited-ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX",
            "[banner] position 1, offset 0 0", "[banner] position 5, offset 5 12.5",
            "[banner] show", "Loaded-show", "[banner] hide", "[banner] refresh", "Loaded-refresh",
            "[interstitial] init ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY", "Inited-ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY",
            "[interstitial] load", "Loaded-load", "[interstitial] show", "Opened-show", "Closed-show",
            "[interstitial] load", "Loaded-load", "[interstitial] show", "Opened-show", "Closed-show",
        }, output);
    }

    [Fact]
    public void ToastShowsShortOrLongAndTheServiceStartsWithItsId()
    {
        // Each toast is framed by start and end lines, and the call with no duration shows a short
        // toast.
        var output = Output(() =>
        {
            ManagerGoogle.f_ToastShow("Saved");
            ManagerGoogle.f_ToastShow("Picture saved", Toast.DurationShow.LENGTH_LONG);
            ManagerGoogle.f_ServiceInit();
            ManagerGoogle.f_ServiceStart();
        });
        Assert.Equal(new[]
        {
            "toast start", "[toast short] Saved", "toast end", "toast start", "[toast long] Picture saved", "toast end",
            "[service] registered id 11", "[service] started with id 11",
        }, output);
    }
}
