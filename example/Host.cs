// The host's part, what the Unity player and the scene file do on the device: builds the scene that
// the scripts expect (placeholder art is blank: sprites are names only), runs frames of 1/30 s and
// turns input lines into input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// One frame lasts 1/30 s. The wait command turns seconds into whole frames with this value, so
    /// wait 1.5 runs 45 frames and wait 0.01 rounds to none.
    /// </summary>
    const float FrameTime = 1f / 30;

    /// <summary>Builds and loads the scene, then runs its first frame.</summary>
    public static void Start()
    {
        // Build runs while Player.running is false, so adding components wakes nothing. Load then
        // sends Awake down from every root, and the single frame sends Start and the first Update.
        Build();
        Player.Load();
        Frames(1);
    }

    public static void Build()
    {
        // With orthographic size 5, this 480 x 800 screen maps to a 6 x 10 unit view around the
        // camera, so a tap at 240 400 lands at world 0 0.
        Screen.width = 480;
        Screen.height = 800;
        Screen.currentResolution = new Resolution { width = 480, height = 800 };
        var mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        mainCamera.AddComponent<Camera>();
        mainCamera.transform.position = new Vector3(0, 0, -10);
        Camera photoCamera = new GameObject("Photo Camera").AddComponent<Camera>();
        photoCamera.transform.position = mainCamera.transform.position;
        photoCamera.backgroundColor = Color.white;

        var game = new GameObject("Game");
        Contr_view contrView = game.AddComponent<Contr_view>();
        PriView priView = game.AddComponent<PriView>();
        CoreView coreView = game.AddComponent<CoreView>();
        contrView._obj_folder = new GameObject("Folder");

        priView._obj_priView = new GameObject("PriView");
        priView.m_priViewCol_Children = new tk2dSpriteCollection { spriteCollection = Collection(Enumerable.Range(1, 12).Select(i => i.ToString())) };
        for (int i = 0; i < 12; i++)
            priView._ml_priView.Add(Sprite("Thumbnail_" + (i + 1), priView._obj_priView, new Vector3(-2 + 2 * (i % 3), 3.3f - 2.2f * (i / 3), 0), null));
        // It stays off until the scripts show it, so Load's Awake, Find and FindObjectsOfType all
        // skip its objects.
        priView._obj_priView.SetActive(false);

        var view = coreView._obj_view = new GameObject("View");
        coreView.m_cameraFoto = photoCamera;
        coreView.m_atlas_Children = new Texture2D(2048, 256);
        // The UI names are cs_CORE_SHADE for seven cores with five shades each (35 names), then
        // cc_CORE for the seven cores, then five more: 47 in all.
        var ui = Collection(Enumerable.Range(0, 7).SelectMany(core => Enumerable.Range(0, 5).Select(shade => "cs_" + core + "_" + shade))
            .Concat(Enumerable.Range(0, 7).Select(core => "cc_" + core))
            .Concat(new[] { "cc_e", "but_cancel", "but_cancel_off", "but_zoomOn", "but_zoomOff" }));
        // Seven colour cores sit 0.9 apart from x -2.7 to 2.7, and below them five small swatches
        // sit 1 unit apart from -2 to 2.
        for (int i = 0; i < 7; i++) coreView.ml_colorCore.Add(Sprite("ColorCore_" + (i + 1), view, new Vector3(-2.7f + 0.9f * i, -3.4f, 0), ui));
        for (int i = 0; i < 5; i++) coreView.ml_colorSmall.Add(Sprite("ColorSmall_" + (i + 1), view, new Vector3(-2 + i, -4.3f, 0), ui));
        coreView._but_Save = Sprite("Save", view, new Vector3(-2.4f, 4.4f, 0), ui, "but_save");
        coreView._but_ClearAll = Sprite("ClearAll", view, new Vector3(-1.2f, 4.4f, 0), ui, "but_clearAll");
        coreView._but_Clear = Sprite("Clear", view, new Vector3(0, 4.4f, 0), ui, "but_clear");
        coreView._but_Cancel = Sprite("Cancel", view, new Vector3(1.2f, 4.4f, 0), ui, "but_cancel_off");
        coreView._but_Zoom = Sprite("Zoom", view, new Vector3(2.4f, 4.4f, 0), ui, "but_zoomOn");
        view.SetActive(false);
        // The borders are roots of their own, not children of View, so they stay active while View
        // is off.
        coreView._borderTop = Border("BorderTop", AutoPadding.Position.top);
        coreView._borderDown = Border("BorderDown", AutoPadding.Position.down);
        coreView._borderLeft = Border("BorderLeft", AutoPadding.Position.left);
        coreView._borderRight = Border("BorderRight", AutoPadding.Position.right);

        // The pictures: four parts each, 2.5 x 3 units, around the picture's centre.
        var prefabs = new GameObject("Prefabs");
        for (int picture = 1; picture <= 12; picture++)
        {
            var item = new GameObject("Picture_" + picture);
            item.transform.parent = prefabs.transform;
            ItemFun itemFun = item.AddComponent<ItemFun>();
            for (int part = 0; part < 4; part++)
            {
                // Part 0 is top left, 1 top right, 2 bottom left and 3 bottom right. Each is named
                // PICTURE_PART, so 3_2 is the bottom-left part of picture 3.
                tk2dSprite sprite = Sprite("Part_" + part, item, new Vector3(part % 2 == 0 ? -1.25f : 1.25f, part < 2 ? 1.5f : -1.5f, 0), null, picture + "_" + part);
                sprite.gameObject.tag = "item";
                sprite.gameObject.AddComponent<ItemPart>();
                // Each box covers its part's 2.5 x 3 quarter, so the four boxes tile x -2.5 to 2.5
                // and y -3 to 3 without gaps, and a ray anywhere on the picture hits one part.
                sprite.gameObject.AddComponent<BoxCollider>().size = new Vector3(2.5f, 3, 0.2f);
                itemFun.ml_partItem.Add(sprite.gameObject);
            }
            coreView._ml_ItemsChildren.Add(item);
        }
        // Inactive pictures are not woken and rays miss them. A clone made by Instantiate has no
        // parent, so it is active.
        prefabs.SetActive(false);

        // These names matter: UnitySendMessage finds the receivers of the ad callbacks by the
        // names Banner and Inter.
        new GameObject("GAB").AddComponent<GAB>();
        new GameObject("ManagerGoogle").AddComponent<ManagerGoogle>();
        new GameObject("Banner").AddComponent<Ralvoro.Admob.Banner.Banner>();
        new GameObject("Inter").AddComponent<Ralvoro.Admob.Inter.Inter>();
    }

    static tk2dSpriteCollectionData Collection(System.Collections.Generic.IEnumerable<string> names) =>
        new tk2dSpriteCollectionData { spriteNames = names.ToList() };

    static tk2dSprite Sprite(string name, GameObject parent, Vector3 position, tk2dSpriteCollectionData collection, string spriteName = "")
    {
        var gameObject = new GameObject(name);
        // The parent is set before the local position because setting a parent keeps the world
        // position. The local position set afterwards then counts from the parent.
        gameObject.transform.parent = parent.transform;
        gameObject.transform.localPosition = position;
        tk2dSprite sprite = gameObject.AddComponent<tk2dSprite>();
        sprite.collection = collection;
        sprite.spriteName = spriteName;
        return sprite;
    }

    static GameObject Border(string name, AutoPadding.Position position)
    {
        var border = new GameObject(name);
        border.AddComponent<AutoPadding>().m_position = position;
        return border;
    }

    /// <summary>One input line: tap X Y, drag X1 Y1 X2 Y2, press NAME, back, wait S or screen.</summary>
    public static void Command(string line)
    {
        // Runs of spaces are skipped. An empty line gives no words, so FirstOrDefault returns null
        // and nothing happens.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        // A missing or malformed number throws inside the try, and the error is printed. The rest
        // of that command is dropped, but touches already sent stay sent.
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "tap":
                    // A tap holds for one frame and releases on the next, which Input turns into a
                    // button-down frame and then a button-up frame.
                    Touch(Number(1), Number(2), true);
                    Touch(Number(1), Number(2), false);
                    break;
                case "drag":
                    // A drag holds for eleven frames at evenly spaced points, starting with the
                    // button-down frame, then releases at the end point. For drag 0 0 100 200,
                    // step 5 is at 50 100.
                    for (int step = 0; step <= 10; step++)
                        Touch(Number(1) + (Number(3) - Number(1)) * step / 10, Number(2) + (Number(4) - Number(2)) * step / 10, true);
                    Touch(Number(3), Number(4), false);
                    break;
                case "press":
                    GameObject.Find("Game").SendMessage(words[1]);
                    Frames(3);
                    break;
                case "back":
                    // Only the first of the three frames sees Escape, because every frame clears
                    // the key when it ends.
                    Input.key = KeyCode.Escape;
                    Frames(3);
                    break;
                case "wait":
                    Frames((int)Math.Round(Number(1) / FrameTime));
                    break;
                case "screen":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown input: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }

    static void Touch(float x, float y, bool held)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.touching = held;
        Frames(1);
    }

    static void Frames(int count)
    {
        // This stops as soon as the game quits, so the remaining frames of a wait or a press are
        // not run.
        for (int i = 0; i < count && !Player.quit; i++) Player.Frame(FrameTime);
    }

    /// <summary>Prints the game status and each active sprite: object, sprite, colour, position, scale.</summary>
    static void Show()
    {
        Console.WriteLine("status " + GameObject.Find("Game").GetComponent<Contr_view>().m_gameStatus);
        // Only sprites on active objects are listed.
        foreach (tk2dSprite sprite in GameObject.FindObjectsOfType<tk2dSprite>())
            Console.WriteLine("  " + sprite.name + " " + sprite.spriteName + " " + sprite.color + " " + sprite.transform.position + " " + Vector3.Scale(sprite.transform.lossyScale, sprite.scale));
    }
}
