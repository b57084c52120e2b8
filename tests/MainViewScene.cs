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
            string id = level.ToString();
            Global.Levels[id] = new UiLevel { ID = id, Name = "chapter" + id, Level = level, SpriteName = "level" + id, Sdscene = "Scene" + id + ".u32" };
        }
        for (int i = 1; i <= 6; i++)
        {
            int level = i <= 4 ? 1 : 2;
            string id = "1" + level + "10" + (level == 1 ? i : i - 4);
            Global.Customs[id] = new UiCustom { ID = id, Name = "stage" + id, Level = level, Customs = (i - 1).ToString(), SceneName = "run" + id };
        }
        Global.Fashions["1001"] = new UiFashion { ID = "1001", Type = "0", Gold = "2", Life = "1", Slow = "0", Speed = "3", AssetBundleName = "Hat1001.u32" };
        Global.CurrentRole = new Role { _id = "me", owner = "u1", money = 1250, DiamondNum = 30, power = 5, Score = 40 };
        PlayerPrefs.SetInt("date", System.DateTime.Now.DayOfYear);
    }

    // The server stand-in holding the current role and a rival.
    public static void Serve()
    {
        Scene.StartServer();
        GameServer.Roles["me"] = JObject.FromObject(Global.CurrentRole);
        GameServer.Roles["rival"] = JObject.FromObject(new Role { _id = "rival", owner = "u2", Score = 50 });
    }

    // Gives each unset GameObject field a child of parent named after the field, as the editor wires it.
    public static T Wire<T>(T c, GameObject parent) where T : Component
    {
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.FieldType == typeof(GameObject) && f.GetValue(c) == null)
            {
                f.SetValue(c, Scene.Child(parent, f.Name));
            }
        }
        return c;
    }

    public static StringToNumimage Number(GameObject go)
    {
        GameObject digit = Scene.Prefab("num");
        digit.AddComponent<UISprite>();
        digit.transform.localScale = new Vector3(20, 30, 1);
        StringToNumimage number = go.AddComponent<StringToNumimage>();
        number.PrefabGameObject = digit;
        number.TargeTransform = Scene.Child(go, "digits").transform;
        return number;
    }

    // The number drawn, read back from the digit sprites.
    public static string Digits(StringToNumimage number)
    {
        return string.Concat(number.TargeTransform.Cast<Transform>().Select(t => t.GetComponent<UISprite>().spriteName.Replace("point", ".")));
    }

    public static mainviewUI Build()
    {
        GameObject camera = new GameObject("Main Camera2");
        camera.AddComponent<GlobalMethod>();
        camera.AddComponent<gunshiTest>();
        new GameObject("DownloadUpdatePanel").AddComponent<DownloadUpdatePanelScript>();

        GameObject root = Scene.Root("UI_Script_Control");
        Number(root);
        mainviewUI ui = root.AddComponent<mainviewUI>();
        ui.myGlobalMethod = root.AddComponent<GlobalMethod>();
        ui.anchorTransform = Scene.Child(root, "Anchor").transform;
        ui.contectsTransform = Scene.Child(ui.anchorTransform.gameObject, "Contents").transform;
        ui.mainBGPanel = Scene.Child(root, "BG");
        ui.mainviewPanel = Scene.Child(root, "panel_mainview");
        panel_mainview panel = ui.mainviewPanel.AddComponent<panel_mainview>();
        panel.TipGameObject = Scene.Child(ui.mainviewPanel, "tip");
        panel.TipGameObject.SetActive(false);
        ui.CountdownLabel = Scene.Child<UILabel>(ui.mainviewPanel, "countdown");
        ui.DiamondStringToNumimage = Number(Scene.Child(ui.mainviewPanel, "diamond"));
        ui.DiamondStringToNumimage_PK = Number(Scene.Child(ui.mainviewPanel, "pk"));
        ui.PowerStringToNumimage = Number(Scene.Child(ui.mainviewPanel, "power"));

        ui.mainViewQuitWindows = Scene.Prefab("mainView_004_quitwindows");
        ui.mainViewFashionWindows = Scene.Prefab("mainView_006_panel_fashion_new");
        ui.mainViewSceneWindows = Scene.Prefab("mainView_007_panel_scene_new2");
        ui.mainViewToolWindows = Scene.Prefab("mainView_008_panel_gold");
        ui.rechargeViewWindows = Scene.Prefab("mainView_009_recharge");
        ui.NotiGameObject = NotiWindow();
        ui.awardViewWindows = AwardWindow(ui.NotiGameObject);
        ui.dayViewWindows = DayWindow(ui.awardViewWindows);
        ui.mainViewStartWindows = ChapterPicker();
        ui.mainViewStartLevelsWindows = StagePicker();
        ui.mainViewShopWindows = Shop();
        Wire(ui, ui.mainviewPanel);
        Scene.Start(root);
        return ui;
    }

    // The window of that prefab open under Contents, or null.
    public static GameObject Window(string prefab)
    {
        Transform t = mainviewUI.Init.contectsTransform.FindChild(prefab + "(Clone)");
        return t == null ? null : t.gameObject;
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
        picker.MUiSlider = Scene.Child<UISlider>(p, "slider");
        GameObject panel = Scene.Child(p, "panel");
        picker.startSpringPanelNor = panel.AddComponent<SpringPanel>();
        picker.GridTransform = Scene.Child<UIGrid>(panel, "grids").transform;
        picker.GridTransform.GetComponent<UIGrid>().cellWidth = 320;
        picker.LevelPrefab = ChapterTile();
        Wire(picker, p);
        return p;
    }

    // A chapter tile, locked as the editor leaves it.
    public static GameObject ChapterTile()
    {
        GameObject tile = Scene.Prefab("level");
        LevelsManager level = Wire(tile.AddComponent<LevelsManager>(), tile);
        level.MUiSprite = Scene.Child<UISprite>(tile, "001_image_background");
        level.MUiSprite.color = Color.gray;
        level.MUiSprite.atlas = Scene.Prefab("atlas").AddComponent<UIAtlas>();
        level.MUiLabel = Scene.Child<UILabel>(tile, "name");
        level.LockUiSprite = Scene.Child<UISprite>(tile, "lock");
        return tile;
    }

    static GameObject StagePicker()
    {
        GameObject p = Scene.Prefab("mainView_004_panel_start_levels_new2");
        mainView_004_panel_start_levels_new2 picker = p.AddComponent<mainView_004_panel_start_levels_new2>();
        picker.levelUiLabel = Scene.Child<UILabel>(p, "chapter");
        GameObject panel = Scene.Child(p, "panel");
        panel.AddComponent<SpringPanel>();
        picker.level1UiGrid = Scene.Child<UIGrid>(panel, "grid");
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
        mainView_005_panel_shop shop = Wire(p.AddComponent<mainView_005_panel_shop>(), p);
        GameObject panel = Scene.Child(p, "panel");
        shop.shopSpringPanel = panel.AddComponent<SpringPanel>();
        ShopClick cards = Scene.Child<ShopClick>(p, "cards");
        cards.DraggablePanel = panel.AddComponent<UIDraggablePanel>();
        cards.GameObjects = new[] { "fashion", "scene", "tool" }.Select(n => Scene.Child<UISprite>(panel, n).gameObject).ToArray();
        cards.gameObjUiSprites = new UISprite[3];
        return p;
    }

    static UISprite[] Sprites(GameObject parent, string name)
    {
        UISprite[] sprites = Enumerable.Range(0, 7).Select(i => Scene.Child<UISprite>(parent, name + i)).ToArray();
        foreach (UISprite sprite in sprites)
        {
            sprite.enabled = false;
        }
        return sprites;
    }

    static GameObject DayWindow(GameObject award)
    {
        GameObject p = Scene.Prefab("mainView_010_day");
        p.AddComponent<GlobalMethod>();
        mainView_010_day day = p.AddComponent<mainView_010_day>();
        day.AwardGameObject = award;
        day.UiSprites = Sprites(p, "day");
        day.GetUiSprites = Sprites(p, "got");
        day.CurrentUiSprites = Sprites(p, "current");
        Wire(day, p);
        return p;
    }

    static GameObject AwardWindow(GameObject noti)
    {
        GameObject p = Scene.Prefab("mainView_012_award");
        p.AddComponent<GlobalMethod>();
        mainView_012_award award = p.AddComponent<mainView_012_award>();
        award.NotiPanel = noti;
        Wire(award, p);
        award.AwardGO.SetActive(false);
        award.AwardUiLabel = Scene.Child<UILabel>(award.AwardGO, "label");
        return p;
    }

    static GameObject NotiWindow()
    {
        GameObject p = Scene.Prefab("mainView_011_noti");
        p.AddComponent<GlobalMethod>();
        mainView_011_noti noti = Wire(p.AddComponent<mainView_011_noti>(), p);
        noti.updateBtn.AddComponent<BoxCollider>();
        noti.cancelBtn.AddComponent<BoxCollider>();
        noti.MUiLabel = Scene.Child<UILabel>(p, "text");
        noti.MUiSlider = Scene.Child<UISlider>(p, "slider");
        return p;
    }
}
