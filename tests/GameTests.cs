/*
 * Drives the game through its input lines. Each test empties the scene, the prefs and the
 * collected hits through Fixture.Reset, runs Host.Start on the example's scene, then sends press,
 * tap, drag, wait and back lines through Host.Command. Results are read back from Contr_view's
 * status, sprite names, colours and scales, transforms, the CoreView atlas, PlayerPrefs strings,
 * printed lines and analytics hits. Colours are compared as text rounded to three decimals.
 */
using UnityEngine;
using static Fixture;

/// <summary>The game on the example's scene, driven by the example's input lines.</summary>
public class GameTests
{
    /// <summary>
    /// These are tap lines named for what they hit, as the assertions show: Part0 paints Part_0 of
    /// the open picture, Part3 paints Part_3, and OffPicture paints nothing.
    /// </summary>
    const string Part0 = "tap 140 600", Part3 = "tap 340 360", OffPicture = "tap 240 100";
    /// <summary>
    /// FirstBrush is what a tap paints before any colour is pressed. Eraser is the near-white that
    /// ClickBut_Clear selects and ClickBut_ClearAll fills with.
    /// </summary>
    static readonly Color White = Color.white, Eraser = new Color(0.996f, 0.996f, 0.996f, 1f), FirstBrush = new Color(0.996f, 0.639f, 0.659f, 1f);

    static GameObject Game => GameObject.Find("Game");
    static Enums.GameStatus Status => Game.GetComponent<Contr_view>().m_gameStatus;
    static Texture2D Atlas => Game.GetComponent<CoreView>().m_atlas_Children;
    static tk2dSprite Sprite(string name) => GameObject.Find(name).GetComponent<tk2dSprite>();
    /// <summary>
    /// Reads the sprite names of prefix1 up to prefix plus count. For example,
    /// Sprites("ColorCore_", 7) gives the names for ColorCore_1 to ColorCore_7.
    /// </summary>
    static string[] Sprites(string prefix, int count) => Enumerable.Range(1, count).Select(i => Sprite(prefix + i).spriteName).ToArray();
    /// <summary>
    /// Compares the text forms, which round to three decimals, so 0.99608 and 0.996 count as equal.
    /// </summary>
    static void AssertColor(Color expected, Color actual) => Assert.Equal(expected.ToString(), actual.ToString());
    static void AssertParts(params Color[] expected) => Assert.Equal(expected.Select(c => c.ToString()), Enumerable.Range(0, 4).Select(i => Sprite("Part_" + i).color.ToString()));

    static void Open(int picture)
    {
        Reset();
        Host.Start();
        Host.Command("press ClickRectPriView_" + picture);
    }

    [Fact]
    public void StartSendsHitsShowsAdsAndTheGridAndRestoresTheAtlas()
    {
        Reset();
        // The texture has the same size as the atlas that back saves, with one coloured pixel so a
        // restored atlas can be told apart from a fresh one.
        var saved = new Texture2D(2048, 256);
        saved.SetPixel(300, 100, new Color(0.2f, 0.4f, 0.6f, 1));
        PlayerPrefs.SetString("atlas_children", Convert.ToBase64String(saved.EncodeToPNG()));
        Assert.Equal(new[]
        {
            "[banner] init ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX at position 1, offset 0 0", "Inited-ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX",
            "[interstitial] init ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY", "Inited-ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY",
            "[service] registered id 11", "[banner] show", "Loaded-show",
            "[interstitial] load", "Loaded-load", "[interstitial] show", "Opened-show", "Closed-show", "[service] started with id 11",
        }, Output(Host.Start));
        // Start sends two hits, a session start and the default screen view. They may arrive in
        // either order, so each one is matched by its content.
        var hits = Hits(2);
        Assert.Single(hits, h => h.GetValueOrDefault("sc") == "start");
        Assert.Single(hits, h => h.GetValueOrDefault("t") == "appview" && h["cd"] == "UPuzzle.Default");
        Assert.Equal(Enums.GameStatus.priView, Status);
        Assert.Equal(Enumerable.Range(1, 12).Select(i => i.ToString()), Sprites("Thumbnail_", 12));
        AssertColor(new Color(0.2f, 0.4f, 0.6f, 1), Atlas.GetPixel(300, 100));
        AssertColor(new Color(), Atlas.GetPixel(301, 100));
    }

    [Fact]
    public void OpeningAPictureShowsItsOwnPartsInTheView()
    {
        Open(3);
        Assert.Equal(Enums.GameStatus.game, Status);
        Assert.Null(GameObject.Find("PriView"));
        GameObject picture = GameObject.Find("children_3");
        Assert.Equal("View", picture.transform.parent.name);
        Assert.All(picture.GetComponent<ItemFun>().ml_partItem, part => Assert.Same(picture.transform, part.transform.parent));
        // Nothing is painted yet, so undo starts switched off, while the zoom button offers to
        // zoom in.
        Assert.Equal("but_zoomOn", Sprite("Zoom").spriteName);
        Assert.Equal("but_cancel_off", Sprite("Cancel").spriteName);
    }

    [Fact]
    public void ChoosingAColourLightsThePaletteAndSetsTheBrush()
    {
        Open(1);
        Host.Command("press ClickColorCore_3");
        Host.Command("press ClickColorSmall_2");
        // Only the pressed core slot leaves cc_e. The shade row shows the five shades of core 3,
        // and the pressed shade 2 is scaled up to 1.13.
        Assert.Equal(new[] { "cc_e", "cc_e", "cc_2", "cc_e", "cc_e", "cc_e", "cc_e" }, Sprites("ColorCore_", 7));
        Assert.Equal(new[] { "cs_2_0", "cs_2_1", "cs_2_2", "cs_2_3", "cs_2_4" }, Sprites("ColorSmall_", 5));
        Assert.Equal(new[] { 1f, 1.13f, 1f, 1f, 1f }, Enumerable.Range(1, 5).Select(i => Sprite("ColorSmall_" + i).scale.x));
        Host.Command(Part0);
        // A new core colour keeps the chosen shade.
        Host.Command("press ClickColorCore_5");
        Assert.Equal(new[] { "cs_4_0", "cs_4_1", "cs_4_2", "cs_4_3", "cs_4_4" }, Sprites("ColorSmall_", 5));
        Host.Command(Part3);
        // Part_0 keeps the colour it got from core 3, while Part_3 takes core 5 in that shade.
        AssertParts(new Color(0.996f, 0.906f, 0.392f, 1f), White, White, new Color(0.412f, 0.572f, 0.996f, 1f));
    }

    [Fact]
    public void TapPaintsThePartUnderItAndATapOffThePictureNothing()
    {
        Open(2);
        Host.Command(Part0);
        Host.Command(OffPicture);
        AssertParts(FirstBrush, White, White, White);
        Assert.Equal("but_cancel", Sprite("Cancel").spriteName);
    }

    [Fact]
    public void UndoPutsTheColoursBackStepByStep()
    {
        Open(4);
        Host.Command(Part0);
        Host.Command("press ClickColorCore_7");
        Host.Command(Part0);
        Host.Command("press ClickBut_Cancel");
        // One undo takes back only the second paint, so Part_0 returns to FirstBrush and undo
        // stays on.
        AssertParts(FirstBrush, White, White, White);
        Assert.Equal("but_cancel", Sprite("Cancel").spriteName);
        Host.Command("press ClickBut_Cancel");
        Host.Command("press ClickBut_Cancel");
        AssertParts(White, White, White, White);
        Assert.Equal("but_cancel_off", Sprite("Cancel").spriteName);
    }

    [Fact]
    public void EraserPaintsWhiteAndClearAllWhitensEveryPart()
    {
        Open(5);
        Host.Command(Part0);
        Host.Command("press ClickBut_Clear");
        Assert.Equal("cc_6", Sprite("ColorCore_7").spriteName);
        Host.Command(Part3);
        AssertParts(FirstBrush, White, White, Eraser);
        Host.Command("press ClickBut_ClearAll");
        // ClearAll paints every part with the eraser colour, not pure white, and leaves undo off.
        AssertParts(Eraser, Eraser, Eraser, Eraser);
        Assert.Equal("but_cancel_off", Sprite("Cancel").spriteName);
    }

    [Fact]
    public void ZoomedPictureDragsAndUnzoomedDoesNot()
    {
        Open(6);
        Transform picture = GameObject.Find("children_6").transform;
        Host.Command("press ClickBut_Zoom");
        // Zoom scales the picture by 3.4 in x and y and lifts it from y 1 to y 2.8.
        Assert.Equal(("(3.40, 3.40, 1.00)", "(0.00, 2.80, 0.00)", "but_zoomOff"), (picture.localScale.ToString(), picture.localPosition.ToString(), Sprite("Zoom").spriteName));
        Host.Command("drag 240 400 360 480");
        // The drag runs (120, 80) in screen coordinates, moves the zoomed picture by (0.25, 0.10),
        // and paints nothing.
        Assert.Equal("(0.25, 2.90, 0.00)", picture.localPosition.ToString());
        AssertParts(White, White, White, White);
        Host.Command("press ClickBut_Zoom");
        Host.Command("drag 240 400 360 480");
        Assert.Equal(("(1.00, 1.00, 1.00)", "(0.00, 1.00, 0.00)"), (picture.localScale.ToString(), picture.localPosition.ToString()));
    }

    [Fact]
    public void SaveKeepsColoursAndTheThumbnailAlsoAfterARestart()
    {
        Open(9);
        Host.Command(Part0);
        Host.Command("press ClickBut_Save");
        Assert.Equal(Enums.GameStatus.priView, Status);
        // Each part's colour is stored under children_<picture>_<part> as r_g_b in short form,
        // with white as 1_1_1. Saving also returns to the grid.
        Assert.Equal(new[] { "0.996_0.639_0.659", "1_1_1", "1_1_1", "1_1_1" }, Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetString("children_9_" + i)));
        // Picture 9's slot is x 149..291, y 2..175; the photo camera sees white.
        Assert.Equal(new[] { White, White, new Color(), new Color() }, new[] { Atlas.GetPixel(149, 2), Atlas.GetPixel(291, 175), Atlas.GetPixel(148, 2), Atlas.GetPixel(149, 176) });
        Host.Command("press ClickRectPriView_9");
        AssertParts(FirstBrush, White, White, White);
        // Player.Reset empties the scene but keeps the prefs file, so the second Start must read
        // the colours back from that file.
        Player.Reset();
        Host.Start();
        Host.Command("press ClickRectPriView_9");
        AssertParts(FirstBrush, White, White, White);
    }

    [Fact]
    public void BackSavesThePictureOrOnTheGridTheAtlasAndQuits()
    {
        Open(7);
        Host.Command(Part0);
        Assert.Contains("[interstitial] load", Output(() => Host.Command("back")));
        Assert.Equal("0.996_0.639_0.659", PlayerPrefs.GetString("children_7_0"));
        Assert.Equal(Enums.GameStatus.priView, Status);
        Hits(2);
        Assert.Contains("Opened-show", Output(() => Host.Command("back")));
        var atlas = new Texture2D(2, 2);
        Assert.True(atlas.LoadImage(Convert.FromBase64String(PlayerPrefs.GetString("atlas_children"))));
        Assert.Equal((2048, 256, White), (atlas.width, atlas.height, atlas.GetPixel(737, 2)));
        // The game quits between 0.8 and 1.2 seconds after the second back, and only then sends
        // the session end hit.
        Host.Command("wait 0.8");
        Assert.False(Player.quit);
        Host.Command("wait 0.4");
        Assert.True(Player.quit);
        Assert.Equal("end", Hits(1)[0]["sc"]);
    }

    [Fact]
    public void RateAndMakerPageOpenTheirAddresses()
    {
        Reset();
        Host.Start();
        Assert.Equal(new[] { "OpenURL market://details?id=com.DalmeVo.DrawFish", "OpenURL http://www.maker.example/" },
            Output(() => { Host.Command("press ClickRate"); Host.Command("press ClickRalvoroApp"); }));
    }

    [Fact]
    public void BorderMarkersStandOnTheirScreenEdges()
    {
        Reset();
        Host.Start();
        // Each marker sits on its screen edge: top and bottom at y 5 and -5, left and right at x
        // -3 and 3.
        Assert.Equal(new[] { "(0.00, 5.00, 0.00)", "(0.00, -5.00, 0.00)", "(-3.00, 0.00, 0.00)", "(3.00, 0.00, 0.00)" },
            new[] { "BorderTop", "BorderDown", "BorderLeft", "BorderRight" }.Select(name => GameObject.Find(name).transform.position.ToString()));
        GameObject top = GameObject.Find("BorderTop");
        top.transform.position = new Vector3(1, 2, 0);
        // With m_autoMovePosition set, the next update puts BorderTop back at y 5 while it keeps
        // its x of 1. The flag then clears, so the move happens only once.
        top.GetComponent<AutoPadding>().m_autoMovePosition = true;
        Host.Command("wait 0.1");
        Assert.Equal(("(1.00, 5.00, 0.00)", false), (top.transform.position.ToString(), top.GetComponent<AutoPadding>().m_autoMovePosition));
    }
}
