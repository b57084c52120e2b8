/*
 * Builds in code the main view scene that the tests drive. Tables fills Global's chapter, stage
 * and fashion tables and a current role signed in today. Serve puts that role and a rival on the
 * test server, and Build assembles the hub, its number displays and the window prefabs it opens.
 * Wire gives every still-null public GameObject, UILabel, UISlider or UISprite field a child named
 * after the field, so tests reach buttons and labels by those names. Open windows are found under
 * Contents by prefab name plus (Clone).
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

// The main view scene (03mainView) as the editor holds it: the hub and, as prefabs, the windows it
// opens. Chapters 1-3; four stages in chapter 1 (the first-run one first), two in chapter 2.
public static class MainViewScene
{
    // The tables and a role signed in today.
    public static void Tables()
    {
        for (int level = 1; level <= 3; level++)
        {
            // Chapters are keyed by their number as a string, and each carries the bundle name
            // Scene<n>.u32.
            Global.Levels[level + ""] = new UiLevel { Name = "chapter" + level, Level = level, SpriteName = "level" + level, Sdscene = "Scene" + level + ".u32" };
        }
        foreach (string id in new[] { "11101", "11102", "11103", "11104", "12101", "12102" })
        {
            // The chapter is taken from the id's second digit, so 11101 is chapter 1 and 12101 is
            // chapter 2. Customs is the table count before insertion, so the six stages get 0 to 5
            // in order, for example 11103 gets 2.
            Global.Customs[id] = new UiCustom { ID = id, Name = "stage" + id, Level = id[1] - '0', Customs = Global.Customs.Count + "", SceneName = "run" + id };
        }
        // Fashion 1001's Gold, Life and Speed strings are the values the main view test expects as
        // goldBuff 2, lifeBuff 1 and speedBuff 3 once the role holds it.
        Global.Fashions["1001"] = new UiFashion { Type = "0", Gold = "2", Life = "1", Speed = "3", AssetBundleName = "Hat1001.u32" };
        Global.CurrentRole = new Role { _id = "me", owner = "u1", money = 1250, DiamondNum = 30, power = 5, Score = 40 };
        // The stored date is today's day count from DateTime.MinValue, the same form LastSignIn
        // shifts back to fake earlier sign-ins.
        PlayerPrefs.SetInt("date", (DateTime.Today - DateTime.MinValue).Days);
    }

    // The server stand-in holding the current role and a rival.
    public static void Serve()
    {
        Scene.StartServer();
        // The server keeps JSON snapshots of the roles, so tests read saved changes through
        // GameServer.Roles rather than Global.CurrentRole.
        GameServer.Roles["me"] = JObject.FromObject(Global.CurrentRole);
        GameServer.Roles["rival"] = JObject.FromObject(new Role { _id = "rival", owner = "u2", Score = 50 });
    }

    // Gives each unset GameObject, label, slider or sprite field a child of parent named after the
    // field, as the editor wires it.
    public static T Wire<T>(T c, GameObject parent) where T : Component
    {
        // Only public instance fields of T that are still null are touched, so fields set before
        // the call keep their objects. A null field of any other type stays null.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(c) == null))
        {
            if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(c, Scene.Child(parent, f.Name));
            }
            else if (new[] { typeof(UILabel), typeof(UISlider), typeof(UISprite) }.Contains(f.FieldType))
            {
                // For component fields the new child gets a component of exactly the field's type,
                // and that component, not the child, is stored.
                f.SetValue(c, Scene.Child(parent, f.Name).AddComponent(f.FieldType));
            }
        }
        return c;
    }

    public static GameObject Camera()
    {
        GameObject camera = new GameObject("Main Camera2");
        camera.AddComponent<GlobalMethod>();
        camera.AddComponent<gunshiTest>();
        return camera;
    }

    public static StringToNumimage Number(GameObject go)
    {
        StringToNumimage number = go.AddComponent<StringToNumimage>();
        // The digit prefab's x scale of 20 matches the 20-unit step between digits that the
        // placement test expects. The digits are created under a child named digits.
        number.PrefabGameObject = Scene.Prefab("num");
        number.PrefabGameObject.AddComponent<UISprite>();
        number.PrefabGameObject.transform.localScale = new Vector3(20, 30, 1);
        number.TargeTransform = Scene.Child(go, "digits").transform;
        return number;
    }

    // The number drawn, read back from the digit sprites.
    public static string Digits(StringToNumimage number)
    {
        // Children are read in transform order and each point sprite becomes '.', so a drawn 12.5
        // reads back as 12.5.
        return string.Concat(number.TargeTransform.Cast<Transform>().Select(t => t.GetComponent<UISprite>().spriteName.Replace("point", ".")));
    }

    public static mainviewUI Build()
    {
        Camera();
        new GameObject("DownloadUpdatePanel").AddComponent<DownloadUpdatePanelScript>();
        GameObject root = Scene.Root("UI_Script_Control");
        // The root's own StringToNumimage is the gold display that tests fetch with GetComponent
        // on the hub.
        Number(root);
        mainviewUI ui = root.AddComponent<mainviewUI>();
        ui.myGlobalMethod = root.AddComponent<GlobalMethod>();
        ui.anchorTransform = Scene.Child(root, "Anchor").transform;
        ui.contectsTransform = Scene.Child(ui.anchorTransform.gameObject, "Contents").transform;
        ui.mainBGPanel = Scene.Child(root, "BG");
        GameObject panel = ui.mainviewPanel = Scene.Child(root, "panel_mainview");
        panel.AddComponent<panel_mainview>().TipGameObject = Scene.Child(panel, "tip");
        // The tip starts hidden, so a test can see the hub switch it on.
        panel.transform.Find("tip").gameObject.SetActive(false);
        ui.DiamondStringToNumimage = Number(Scene.Child(panel, "diamond"));
        ui.DiamondStringToNumimage_PK = Number(Scene.Child(panel, "pk"));
        ui.PowerStringToNumimage = Number(Scene.Child(panel, "power"));
        ui.mainViewFashionWindows = Scene.Prefab("mainView_006_panel_fashion_new");
        ui.mainViewSceneWindows = Scene.Prefab("mainView_007_panel_scene_new2");
        ui.mainViewToolWindows = Scene.Prefab("mainView_008_panel_gold");
        ui.rechargeViewWindows = Scene.Prefab("mainView_009_recharge");
        ui.NotiGameObject = Window<mainView_011_noti>();
        ui.NotiGameObject.transform.Find("updateBtn").gameObject.AddComponent<BoxCollider>();
        ui.NotiGameObject.transform.Find("cancelBtn").gameObject.AddComponent<BoxCollider>();
        ui.awardViewWindows = Window<mainView_012_award>(a => a.NotiPanel = ui.NotiGameObject);
        // The award panel starts hidden; the lucky draw test expects opening the draw to show it.
        ui.awardViewWindows.transform.Find("AwardGO").gameObject.SetActive(false);
        ui.dayViewWindows = DayWindow(ui.awardViewWindows);
        ui.mainViewStartWindows = ChapterPicker();
        ui.mainViewStartLevelsWindows = StagePicker();
        ui.mainViewShopWindows = Shop();
        // Wire runs after the fields above are set, so only the remaining buttons and labels, such
        // as btnMainViewStart and CountdownLabel, become children of panel_mainview. The hub is
        // started after that.
        Scene.Start(Wire(ui, panel).gameObject);
        return ui;
    }

    // A window prefab named after its script, with its own GlobalMethod, wired.
    public static GameObject Window<T>(Action<T> set = null) where T : MonoBehaviour, new()
    {
        // The prefab takes its script's type name because windows are later found by that name
        // plus (Clone). set runs before Wire, so fields it fills are not replaced.
        GameObject p = Scene.Prefab(typeof(T).Name);
        p.AddComponent<GlobalMethod>();
        T c = p.AddComponent<T>();
        set?.Invoke(c);
        Wire(c, p);
        return p;
    }

    // The window of that prefab open under Contents, or null.
    public static GameObject Window(string prefab)
    {
        // Instantiated windows carry the prefab name with Unity's (Clone) suffix. The
        // null-conditional gives null when no such window is open.
        return mainviewUI.Init.contectsTransform.FindChild(prefab + "(Clone)")?.gameObject;
    }

    public static GameObject Button(GameObject window, string name)
    {
        return window.transform.Find(name).gameObject;
    }

    static GameObject ChapterPicker()
    {
        GameObject p = Scene.Prefab("mainView_003_panel_start_new");
        mainView_003_panel_start_new picker = p.AddComponent<mainView_003_panel_start_new>();
        picker.ControlsGameObjects = new[] { "left", "center", "right" }.Select(n => Scene.Child(p, n)).ToArray();
        GameObject panel = Scene.Child(p, "panel");
        picker.startSpringPanelNor = panel.AddComponent<SpringPanel>();
        picker.GridTransform = Scene.Child<UIGrid>(panel, "grids").transform;
        // The 320 cell width is the page step: the panel sits at -320 on the second chapter and at
        // -640 on the third.
        picker.GridTransform.GetComponent<UIGrid>().cellWidth = 320;
        picker.LevelPrefab = ChapterTile();
        Wire(picker, p);
        return p;
    }

    // A chapter tile, locked as the editor leaves it.
    public static GameObject ChapterTile()
    {
        GameObject tile = Scene.Prefab("level");
        LevelsManager level = tile.AddComponent<LevelsManager>();
        level.MUiSprite = Scene.Child<UISprite>(tile, "001_image_background");
        // Gray marks a locked tile; the picker tests read white as open.
        level.MUiSprite.color = Color.gray;
        level.MUiSprite.atlas = Scene.Prefab("atlas").AddComponent<UIAtlas>();
        Wire(level, tile);
        return tile;
    }

    static GameObject StagePicker()
    {
        GameObject p = Scene.Prefab("mainView_004_panel_start_levels_new2");
        mainView_004_panel_start_levels_new2 picker = p.AddComponent<mainView_004_panel_start_levels_new2>();
        GameObject panel = Scene.Child(p, "panel");
        panel.AddComponent<SpringPanel>();
        picker.level1UiGrid = Scene.Child<UIGrid>(panel, "grid");
        // With 250-wide cells, centring the third stage puts the panel at -500.
        picker.level1UiGrid.cellWidth = 250;
        picker.CustomPrefab = Scene.Prefab("custom");
        picker.CustomPrefab.AddComponent<CustomManager>();
        picker.CustomTipPrefab = Scene.Prefab("customTip");
        Wire(picker, p);
        return p;
    }

    static GameObject Shop()
    {
        GameObject p = Scene.Prefab("mainView_005_panel_shop");
        // Wire runs here before the panel exists, so the shop's button fields become children of
        // the window root, which is where tests press them.
        mainView_005_panel_shop shop = Wire(p.AddComponent<mainView_005_panel_shop>(), p);
        GameObject panel = Scene.Child(p, "panel");
        shop.shopSpringPanel = panel.AddComponent<SpringPanel>();
        ShopClick cards = Scene.Child<ShopClick>(p, "cards");
        cards.DraggablePanel = panel.AddComponent<UIDraggablePanel>();
        // The three cards are sprites named fashion, scene and tool under panel, so tests press
        // them by the paths panel/fashion and so on.
        cards.GameObjects = new[] { "fashion", "scene", "tool" }.Select(n => Scene.Child<UISprite>(panel, n).gameObject).ToArray();
        cards.gameObjUiSprites = new UISprite[3];
        return p;
    }

    static GameObject DayWindow(GameObject award)
    {
        return Window<mainView_010_day>(day =>
        {
            day.AwardGameObject = award;
            // For each of day, got and current, seven sprites suffixed 0 to 6 are made. All start
            // disabled, so any enabled mark is one the window set itself.
            UISprite[][] marks = new[] { "day", "got", "current" }.Select(n => Enumerable.Range(0, 7).Select(i => Scene.Child<UISprite>(day.gameObject, n + i)).ToArray()).ToArray();
            foreach (UISprite sprite in marks.SelectMany(m => m))
            {
                sprite.enabled = false;
            }
            day.UiSprites = marks[0];
            day.GetUiSprites = marks[1];
            day.CurrentUiSprites = marks[2];
        });
    }
}
