using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The main view scene (03mainView) as the editor holds it: the hub and, as prefabs, the windows it
// opens. Chapters 1-3, four stages in chapter 1 (the first-run one first), two in chapter 2;
// signed in today.
public static class MainViewScene
{
    public static void Tables()
    {
        for (int level = 1; level <= 3; level++)
        {
            string id = level.ToString();
            Global.Levels[id] = new UiLevel { ID = id, Name = "chapter" + id, Level = level, AtlasName = "atlas" + id, SpriteName = "level" + id, Sdscene = "scene" + id };
        }
        for (int i = 1; i <= 6; i++)
        {
            int level = i <= 4 ? 1 : 2;
            string id = "1" + level + "10" + (level == 1 ? i : i - 4);
            Global.Customs[id] = new UiCustom { ID = id, Name = "stage" + id, Level = level, Customs = (i - 1).ToString(), SceneName = "run" + id };
        }
        Global.CurrentRole = new Role { _id = "r1", owner = "u1", money = 1250, DiamondNum = 30, power = 5 };
        PlayerPrefs.SetInt("date", System.DateTime.Now.DayOfYear);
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

    static GameObject[] Buttons(GameObject parent, params string[] names)
    {
        return names.Select(n => Scene.Child(parent, n)).ToArray();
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
        GameObject[] b = Buttons(ui.mainviewPanel, "start", "shop", "challenge", "system", "money", "ranking", "addPower", "addDiamond", "addGold");
        ui.btnMainViewStart = b[0];
        ui.btnMainviewShop = b[1];
        ui.btnMainviewChallenge = b[2];
        ui.btnMainSystem = b[3];
        ui.btnMoney = b[4];
        ui.btnRanking = b[5];
        ui.btnAddPower = b[6];
        ui.btnAddDiamond = b[7];
        ui.btnAddGold = b[8];
        ui.ExpectWindows = Scene.Child(root, "expect");
        ui.ExpectWindowsYesBtn = Scene.Child(ui.ExpectWindows, "yes");
        ui.NewGiftTip = Scene.Child(root, "newGift");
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
        picker.btnStartBack = Scene.Child(p, "back");
        picker.btnStartNext = Scene.Child(p, "next");
        picker.dragNor = Scene.Child(p, "drag");
        picker.ControlsGameObjects = Buttons(p, "left", "center", "right");
        picker.MUiSlider = Scene.Child<UISlider>(p, "slider");
        GameObject panel = Scene.Child(p, "panel");
        picker.startSpringPanelNor = panel.AddComponent<SpringPanel>();
        Scene.Child<UIGrid>(panel, "grids").cellWidth = 320;
        picker.GridTransform = panel.transform.Find("grids");
        picker.LevelPrefab = ChapterTile();
        return p;
    }

    // A chapter tile, locked as the editor leaves it.
    public static GameObject ChapterTile()
    {
        GameObject tile = Scene.Prefab("level");
        LevelsManager level = tile.AddComponent<LevelsManager>();
        level.MUiSprite = Scene.Child<UISprite>(tile, "001_image_background");
        level.MUiSprite.color = Color.gray;
        level.MUiSprite.atlas = Scene.Prefab("atlas").AddComponent<UIAtlas>();
        level.MUiLabel = Scene.Child<UILabel>(tile, "name");
        level.BlackGameObject = Scene.Child(tile, "black");
        level.LockUiSprite = Scene.Child<UISprite>(tile, "lock");
        return tile;
    }

    static GameObject StagePicker()
    {
        GameObject p = Scene.Prefab("mainView_004_panel_start_levels_new2");
        mainView_004_panel_start_levels_new2 picker = p.AddComponent<mainView_004_panel_start_levels_new2>();
        picker.nextBtnGameObject = Scene.Child(p, "next");
        picker.backBtnGameObject = Scene.Child(p, "back");
        picker.mUiDragPanelContents = Scene.Child(p, "drag");
        picker.LeftBtnGameObject = Scene.Child(p, "left");
        picker.RightGameObject = Scene.Child(p, "right");
        picker.CenterBtnGameObject = Scene.Child(p, "center");
        picker.levelUiLabel = Scene.Child<UILabel>(p, "chapter");
        GameObject panel = Scene.Child(p, "panel");
        panel.AddComponent<SpringPanel>();
        picker.level1UiGrid = Scene.Child<UIGrid>(panel, "grid");
        picker.level1UiGrid.cellWidth = 250;
        picker.CustomPrefab = Scene.Prefab("custom");
        picker.CustomPrefab.AddComponent<CustomManager>();
        picker.CustomTipPrefab = Scene.Prefab("customTip");
        return p;
    }

    static GameObject Shop()
    {
        GameObject p = Scene.Prefab("mainView_005_panel_shop");
        mainView_005_panel_shop shop = p.AddComponent<mainView_005_panel_shop>();
        shop.btnShopBack = Scene.Child(p, "back");
        shop.btnShopLeft = Scene.Child(p, "left");
        shop.btnShopRight = Scene.Child(p, "right");
        GameObject panel = Scene.Child(p, "panel");
        shop.shopSpringPanel = panel.AddComponent<SpringPanel>();
        ShopClick cards = Scene.Child<ShopClick>(p, "cards");
        cards.DraggablePanel = panel.AddComponent<UIDraggablePanel>();
        cards.GameObjects = Buttons(panel, "fashion", "scene", "tool");
        foreach (GameObject card in cards.GameObjects)
        {
            card.AddComponent<UISprite>();
        }
        cards.gameObjUiSprites = new UISprite[3];
        return p;
    }

    static UISprite[] Sprites(GameObject parent, string name)
    {
        UISprite[] sprites = new UISprite[7];
        for (int i = 0; i < 7; i++)
        {
            sprites[i] = Scene.Child<UISprite>(parent, name + i);
            sprites[i].enabled = false;
        }
        return sprites;
    }

    static GameObject DayWindow(GameObject award)
    {
        GameObject p = Scene.Prefab("mainView_010_day");
        p.AddComponent<GlobalMethod>();
        mainView_010_day day = p.AddComponent<mainView_010_day>();
        day.GetBtn = Scene.Child(p, "get");
        day.UiSprites = Sprites(p, "day");
        day.GetUiSprites = Sprites(p, "got");
        day.CurrentUiSprites = Sprites(p, "current");
        day.AwardGameObject = award;
        return p;
    }

    static GameObject AwardWindow(GameObject noti)
    {
        GameObject p = Scene.Prefab("mainView_012_award");
        p.AddComponent<GlobalMethod>();
        mainView_012_award award = p.AddComponent<mainView_012_award>();
        award.BtnBackGO = Scene.Child(p, "back");
        award.BtnOpenGO = Scene.Child(p, "open");
        award.BtnGetGO = Scene.Child(p, "get");
        award.giftboxGO = Scene.Child(p, "giftbox");
        award.AwardGO = Scene.Child(p, "award");
        award.AwardGO.SetActive(false);
        award.AwardUiLabel = Scene.Child<UILabel>(award.AwardGO, "label");
        award.NotiPanel = noti;
        return p;
    }

    static GameObject NotiWindow()
    {
        GameObject p = Scene.Prefab("mainView_011_noti");
        p.AddComponent<GlobalMethod>();
        mainView_011_noti noti = p.AddComponent<mainView_011_noti>();
        noti.updateBtn = Scene.Child(p, "update");
        noti.updateBtn.AddComponent<BoxCollider>();
        noti.cancelBtn = Scene.Child(p, "cancel");
        noti.cancelBtn.AddComponent<BoxCollider>();
        noti.MUiLabel = Scene.Child<UILabel>(p, "text");
        noti.MUiSlider = Scene.Child<UISlider>(p, "slider");
        return p;
    }
}
