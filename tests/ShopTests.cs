/*
 * Tests for the outfit shop, the scene shop, the gift and item shop, and the answers that billing
 * and sharing send back. Each test starts a server and seeds four outfits. NewRole then puts a
 * role on the server as JSON and makes the same object the client's role. MainView builds the main
 * view, whose digit displays follow the client's gold and diamonds. Tests click shop parts or send
 * answers to "Main Camera2" with SendMessage. They then compare the server's saved JSON, the
 * client's role and the displayed digits.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Outfit shop, scene shop, item and gift shop, billing and share answers, and the rules
// they rest on.
public class ShopTests
{
    /// <summary>
    /// The pay code of gift "41". The gift row is named by it, so tests also use it to find that
    /// row.
    /// </summary>
    const string GiftCode = "30000824934006";
    /// <summary>
    /// Counter shared by all instances, giving each role a distinct id, name and owner: shop1,
    /// shop2, and so on.
    /// </summary>
    static int sRoles;

    mainviewUI mMain;

    public ShopTests()
    {
        Scene.Reset();
        Scene.StartServer();
        // Stores today as a day count since DateTime.MinValue under "date".
        PlayerPrefs.SetInt("date", (DateTime.Today - DateTime.MinValue).Days);
        // Two hats and one each of the other kinds. 1001 costs 1000 gold and carries a gold buff
        // of 1, 1002 costs 10 diamonds; only the two hats appear on the hat page.
        Fashion("1001", "Hat", "1000", "0", "1");
        Fashion("1002", "Hat", "0", "10", "1");
        Fashion("1003", "Tie", "2000", "0", "0");
        Fashion("1005", "Clothes", "3000", "0", "0");
    }

    // As the server's tables.xml has them.
    static void Fashion(string id, string kind, string price, string diamond, string gold)
    {
        // Type is the kind's index in the list, so "Hat" gives "0", "Tie" gives "1" and "Clothes"
        // gives "2". Sprite and bundle names follow kind plus id, for example "Hat1001" and
        // "Hat1001.u32".
        Global.Fashions[id] = new UiFashion { ID = id, Type = Array.IndexOf(new[] { "Hat", "Tie", "Clothes" }, kind).ToString(), Price = price,
            Diamond = diamond, SpriteName = kind + id, Description = "d" + id, AssetBundleName = kind + id + ".u32",
            Gold = gold, Life = "0", Slow = "0", Speed = "0" };
    }

    static StringToNumimage Digits(GameObject go)
    {
        return MainViewScene.Number(go);
    }

    static string Num(StringToNumimage s)
    {
        return MainViewScene.Digits(s);
    }

    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    // A role the server holds; the client's copy is Global.CurrentRole.
    static Role NewRole(int money, int diamonds, params string[] owned)
    {
        // Pre-increment, so the first role of a run is "shop1" with owner "o1".
        Role role = new Role { _id = "shop" + ++sRoles, name = "shop" + sRoles, owner = "o" + sRoles, money = money, DiamondNum = diamonds };
        foreach (string id in owned)
        {
            // Owned outfits go in Entitys with the id as both key and value.
            role.Entitys[id] = id;
        }
        // JObject.FromObject builds a separate JSON copy. Client changes therefore show in Saved
        // only once shop code saves them, which is why tests that change gold set both copies.
        GameServer.Roles[role._id] = JObject.FromObject(role);
        Global.CurrentRole = role;
        return role;
    }

    static JObject Saved(Role role)
    {
        return GameServer.Roles[role._id];
    }

    void MainView()
    {
        mMain = MainViewScene.Build();
        // Gives the main view's start-up code time to run before the shop is opened.
        Host.Run(0.2f);
    }

    string Gold()
    {
        return Num(mMain.GetComponent<StringToNumimage>());
    }

    string Diamonds()
    {
        return Num(mMain.DiamondStringToNumimage);
    }

    #region Outfit shop

    // The outfit category window as the shop opens it; its prefab holds the outfit window's.
    GameObject OpenFashionCategories()
    {
        GameObject item = Scene.Prefab("FashionItem");
        FashionManager fm = item.AddComponent<FashionManager>();
        Digits(item);
        item.AddComponent<GlobalMethod>();
        foreach (string f in new[] { "itemUiSprite", "chooseUiSprite", "mSkeletonAnimation", "redLineUiSprite" })
        {
            // These fields are set by name through reflection, so each must be a public field of
            // FashionManager; each one gets a UISprite child named after it.
            typeof(FashionManager).GetField(f).SetValue(fm, Scene.Child<UISprite>(item, f));
        }
        // Outfit sprites need an atlas to draw from.
        fm.itemUiSprite.atlas = Scene.Prefab("atlas").AddComponent<UIAtlas>();
        fm.DiamondStringToNumimage = Digits(Scene.Child(item, "diamond"));
        fm.mUiCheckbox = Scene.Child<UICheckbox>(item, "wear");
        fm.buyBtnGameObject = Scene.Child(item, "buy");
        fm.EffectGO = Scene.Child(item, "effect");
        fm.gos = new[] { Scene.Child(item, "goldIcon"), Scene.Child(item, "diamondIcon") };

        GameObject items = Scene.Prefab("mainView_006_panel_fashion_new");
        mainView_006_panel_fashion_new shop = items.AddComponent<mainView_006_panel_fashion_new>();
        shop.FashionPrefab = item;
        shop.FashionGrid = Scene.Child<UIGrid>(Scene.Child(items, "panel"), "grid");
        shop.AnimationTransform = Scene.Child(items, "preview").transform;
        shop.BuffLabels = Array.ConvertAll(new[] { "gold", "life", "slow", "speed" }, n => Scene.Child<UILabel>(items, n));
        shop.DescriptionLabel = Scene.Child<UILabel>(items, "text");

        GameObject picker = Scene.Prefab("mainView_006_panel_fashion");
        picker.AddComponent<mainView_006_panel_fashion>().mainViewFashionNewWindows = items;
        GameObject hats = Scene.Child(picker, "hats");
        HatClick hat = hats.AddComponent<HatClick>();
        GameObject panel = Scene.Child(picker, "panel");
        // The panel rests at x 280 and the spring target is that same spot, so the first category
        // starts centred.
        panel.transform.localPosition = new Vector3(280, 0, 0);
        hat.DraggablePanel = panel.AddComponent<UIDraggablePanel>();
        panel.AddComponent<SpringPanel>().target = panel.transform.localPosition;
        GameObject grids = Scene.Child(panel, "grids");
        grids.AddComponent<UIGrid>();
        hat.GameObjects = new GameObject[7];
        hat.gameObjUiSprites = new UISprite[7];
        // Seven category tiles named c0 to c6; c0 is the hat category.
        for (int i = 0; i < 7; i++)
        {
            hat.GameObjects[i] = Scene.Child(grids, "c" + i);
            hat.GameObjects[i].AddComponent<UISprite>();
        }
        hats.AddComponent<fashionCenter>().NorGameUiDraggablePanel = hat.DraggablePanel;
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(picker);
        // The picker opens inside the main view's content transform, which is also where recharge
        // windows appear.
        go.transform.parent = mMain.contectsTransform;
        Host.Frame();
        return go;
    }

    static FashionManager Item(string id)
    {
        return Find<FashionManager>(id);
    }

    static GameObject Part(string id, string part)
    {
        return GameObject.Find(id).transform.FindChild(part).gameObject;
    }

    [Fact]
    public void OutfitShopOpensTheCentredCategoryBuysAndDresses()
    {
        Role role = NewRole(0, 15, "1001");
        MainView();
        GameObject hats = OpenFashionCategories().transform.FindChild("panel/grids/c0").gameObject;
        // Clicking c1, which is not centred, opens no outfit window even after 3 s.
        Scene.Click(GameObject.Find("c1"));
        Host.Run(3);
        Assert.Null(GameObject.Find("mainView_006_panel_fashion_new(Clone)"));
        // Hats are clicked once, given 3 s, then clicked again; after that the picker is destroyed
        // and only hats are listed, so tie 1003 is absent.
        Scene.Click(hats);
        Host.Run(3);
        Scene.Click(hats);
        Host.Frame();

        Assert.True(GameObject.Find("mainView_006_panel_fashion(Clone)") == null);
        Assert.Null(GameObject.Find("1003"));
        Assert.Equal("Hat1001", Part("1001", "itemUiSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("1000", Num(Item("1001").GetComponent<StringToNumimage>()));
        Assert.Equal("10", Num(Item("1002").DiamondStringToNumimage));
        // The red line marks outfits already owned: 1001 has one, 1002 not yet.
        Assert.True(Item("1001").redLineUiSprite.enabled);
        Assert.False(Item("1002").redLineUiSprite.enabled);

        // Buying 1002 with 15 diamonds leaves 5. The outfit is added to Entitys and achievements
        // on the server, its buy button hides, its red line shows and the main view's diamonds
        // read "5".
        Scene.Click(Part("1002", "buy"));
        Host.Run(1);
        Assert.Equal(5, role.DiamondNum);
        Assert.Equal(5, (int)Saved(role)["DiamondNum"]);
        Assert.NotNull(Saved(role)["Entitys"]["1002"]);
        Assert.NotNull(Saved(role)["achievements"]["1002"]);
        Assert.True(Item("1002").redLineUiSprite.enabled);
        Assert.True(Global.CurrentRole.Entitys.ContainsKey("1002"));
        Assert.False(Part("1002", "buy").activeSelf);
        Assert.Equal("5", Diamonds());

        // Checking wear on 1002 stores it under type "0", sets the gold buff 1 and the hat flag,
        // and adds the hat animation to the preview.
        Item("1002").mUiCheckbox.isChecked = true;
        Host.Run(1);
        Assert.Equal("1002", role.HoldEntitys["0"]);
        Assert.Equal(1, Global.goldBuff);
        Assert.True(Global.isHat);
        Assert.NotNull(mainView_006_panel_fashion_new.Init.AnimationTransform.FindChild("HatAnimation(Clone)"));
        Scene.NoErrors();
    }

    // Opens the hat category, centred at first.
    void OpenHats()
    {
        Scene.Click(OpenFashionCategories().transform.FindChild("panel/grids/c0").gameObject);
        Host.Frame();
    }

    [Fact]
    public void BuyingTakesGoldAndTooLittleGoldOrDiamondsOpensTheRecharge()
    {
        Role role = NewRole(500, 5);
        MainView();
        OpenHats();

        // With 500 gold and 5 diamonds, both 1001 (1000 gold) and 1002 (10 diamonds) are
        // unaffordable. Each click opens a recharge window, two in all, and nothing is saved.
        Scene.Click(Part("1001", "buy"));
        Scene.Click(Part("1002", "buy"));
        Host.Run(1);
        Assert.Equal(2, Array.FindAll(mMain.contectsTransform.GetComponentsInChildren<Transform>(), t => t.name == "mainView_009_recharge(Clone)").Length);
        Assert.Equal(500, (int)Saved(role)["money"]);
        Assert.Null(Saved(role)["Entitys"]["1002"]);

        // Gold is raised on both copies to 1500; buying 1001 then leaves 500 everywhere, and the
        // diamonds stay at 5.
        role.money = 1500;
        Saved(role)["money"] = 1500;
        Scene.Click(Part("1001", "buy"));
        Host.Run(1);
        Assert.Equal(500, role.money);
        Assert.Equal(500, (int)Saved(role)["money"]);
        Assert.Equal(5, (int)Saved(role)["DiamondNum"]);
        Assert.True(Item("1001").redLineUiSprite.enabled);
        Assert.Equal("500", Gold());
        Scene.NoErrors();
    }

    [Fact]
    public void WearingAnOutfitTakesOffTheOtherOfItsTypeAndUndressingClearsIt()
    {
        Role role = NewRole(0, 0, "1001", "1002");
        // 1001 is already worn as the hat, so the list opens with its box checked and the gold
        // buff at 1.
        role.HoldEntitys["0"] = "1001";
        MainView();
        OpenHats();
        Assert.True(Item("1001").mUiCheckbox.isChecked);
        Assert.Equal(1, Global.goldBuff);

        // Only one outfit per type may be worn, so wearing 1002 unchecks 1001 and replaces the
        // type "0" entry.
        Item("1002").mUiCheckbox.isChecked = true;
        Assert.False(Item("1001").mUiCheckbox.isChecked);
        Assert.Equal("1002", role.HoldEntitys["0"]);
        Assert.Equal("1002", Global.HaveFashions["0"].ID);

        // Unchecking the worn hat removes type "0" from both maps, resets the gold buff to 0 and
        // clears the hat flag.
        Item("1002").mUiCheckbox.isChecked = false;
        Host.Run(1);
        Assert.False(role.HoldEntitys.ContainsKey("0"));
        Assert.False(Global.HaveFashions.ContainsKey("0"));
        Assert.Equal(0, Global.goldBuff);
        Assert.False(Global.isHat);
        Scene.NoErrors();
    }

    [Fact]
    public void ClickingAnItemPreviewsItsLookAndBuffsAndDraggingPagesTheList()
    {
        NewRole(0, 0);
        MainView();
        OpenHats();
        mainView_006_panel_fashion_new shop = mainView_006_panel_fashion_new.Init;

        // Clicking an item only previews it: the description and buff labels show 1002's values,
        // the global gold buff stays 0, and one preview animation is added.
        Scene.Click(Part("1002", "itemUiSprite"));
        Assert.Equal("d1002", shop.DescriptionLabel.text);
        Assert.Equal("1", shop.BuffLabels[0].text);
        Assert.Equal(0, Global.goldBuff);
        Assert.True(Part("1002", "mSkeletonAnimation").activeSelf);
        Assert.Equal(1, shop.AnimationTransform.childCount);

        // Switching items keeps a single preview, and clicking the previewed item again removes
        // it.
        Scene.Click(Part("1001", "itemUiSprite"));
        Assert.False(Part("1002", "mSkeletonAnimation").activeSelf);
        Assert.Equal(1, shop.AnimationTransform.childCount);
        Scene.Click(Part("1001", "itemUiSprite"));
        Assert.Equal(0, shop.AnimationTransform.childCount);

        // Drags page the list one item at a time.
        Transform panel = shop.FashionGrid.transform.parent;
        float[] seen = new float[4];
        // Trace with two hats and a step of 200: a full drag left moves to -200; a small drag of
        // -0.1 leaves it there; another drag left stays at -200, the last page; a drag right
        // returns to 0.
        Vector2[] drags = { new Vector2(-1, 0), new Vector2(-0.1f, 0), new Vector2(-1, 0), new Vector2(1, 0) };
        for (int i = 0; i < drags.Length; i++)
        {
            UIEventListener.Get(Part("1001", "itemUiSprite")).onDrag(null, drags[i]);
            Host.Run(3);
            seen[i] = panel.localPosition.x;
        }
        Assert.Equal(new float[] { -200, -200, -200, 0 }, seen);
        Scene.NoErrors();
    }

    #endregion

    #region Scene shop

    [Fact]
    public void SceneShopTilesShowTheLevelPriceAndBuyOnlyWhileLocked()
    {
        UIAtlas atlas4 = Scene.Prefab("atlas4").AddComponent<UIAtlas>();
        Global.LevelCustomAtlases["4"] = atlas4;
        // Level i is named "L" + i, uses sprite "p" + i and costs 10 × i diamonds, so level 3
        // costs 30.
        for (int i = 1; i <= 4; i++)
        {
            Global.Levels[i.ToString()] = new UiLevel { ID = i.ToString(), Level = i, Name = "L" + i, SpriteName = "p" + i, Diamond = 10 * i };
        }
        // With entries 1, 2 and 3 under chapter "1", tiles 1 and 2 hide their buy button while
        // tiles 3 and 4 show it.
        NewRole(0, 0).completeList["1"] = new List<int> { 1, 2, 3 };

        GameObject tile = Scene.Prefab("tile");
        ShopLevelsManager slm = tile.AddComponent<ShopLevelsManager>();
        slm.MUiSprite = Scene.Child<UISprite>(tile, "sprite");
        slm.MUiSprite.atlas = Scene.Prefab("atlas").AddComponent<UIAtlas>();
        slm.MUiLabel = Scene.Child<UILabel>(tile, "name");
        slm.BuyBtn = Scene.Child(tile, "buyBtn");
        slm.MStringToNumimage = Digits(Scene.Child(tile, "price"));
        GameObject prefab = Scene.Prefab("mainView_007_panel_scene_new2");
        mainView_007_panel_scene_new2 window = prefab.AddComponent<mainView_007_panel_scene_new2>();
        window.LevelPrefab = tile;
        window.LevelGrid = Scene.Child<UIGrid>(prefab, "grid");
        window.LevelSprite = Scene.Child<UISprite>(prefab, "big");
        window.LevelLabel = Scene.Child<UILabel>(prefab, "title");
        // From here on, the window is the instantiated copy, not the prefab.
        window = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<mainView_007_panel_scene_new2>();
        Host.Run(0.1f);

        Assert.Equal(new[] { false, false, true, true }, Array.ConvertAll(new[] { "1", "2", "3", "4" }, id => Find<ShopLevelsManager>(id).BuyBtn.activeSelf));
        Assert.Equal("L3", Find<ShopLevelsManager>("3").MUiLabel.text);
        Assert.Equal("30", Num(Find<ShopLevelsManager>("3").MStringToNumimage));
        // Level 4 takes its atlas from LevelCustomAtlases["4"] instead of the tile's default
        // atlas.
        Assert.Same(atlas4, Find<ShopLevelsManager>("4").MUiSprite.atlas);

        // Clicking a tile's buy button or its sprite shows that level's picture, atlas and name in
        // the large view.
        Scene.Click(Find<ShopLevelsManager>("3").BuyBtn);
        Assert.Equal("p3", window.LevelSprite.spriteName);
        Assert.Equal("L3", window.LevelLabel.text);
        Scene.Click(Find<ShopLevelsManager>("4").MUiSprite.gameObject);
        Assert.Same(atlas4, window.LevelSprite.atlas);
        Assert.Equal("L4", window.LevelLabel.text);
        Scene.NoErrors();
    }

    #endregion

    #region Item and gift shop, billing

    // The item window as the main view opens it, with a gift of two outfits and one already had.
    void OpenGifts()
    {
        // Gift 41 is sold by GiftCode for 6 and carries 60 diamonds, 5000 gold and outfits 1001
        // and 1003.
        Global.Gifts["41"] = new UiGift { ID = "41", Name = "Starter pack", Price = 6, Diamond = 60, Gold = 5000, YdmmId = GiftCode, Equips = new List<int> { 1001, 1003 } };
        Global.Gifts["42"] = new UiGift { ID = "42", Name = "Runner pack", Price = 2, YdmmId = "30000824934014", Equips = new List<int> { 1005 } };
        // HaveGiftNum lists codes already had, each followed by "_"; gift 42 starts out as had.
        Global.HaveGiftNum = "30000824934014_";
        GameObject gift = Scene.Prefab("gift");
        GiftManager gm = gift.AddComponent<GiftManager>();
        gift.AddComponent<GlobalMethod>();
        gm.StringToNumimages = new[] { Digits(Scene.Child(gift, "diamond")), Digits(Scene.Child(gift, "gold")) };
        gm.BuyBtn = Scene.Child(gift, "buy");
        gm.BuyBtn.AddComponent<UIImageButton>();
        gm.Labels = new[] { Scene.Child<UILabel>(gift, "name"), Scene.Child<UILabel>(gift, "price") };
        gm.equitGo = Scene.Child<UISprite>(gift, "equip");
        // The equip sprite is a hidden template; the gift fills EquitGrid with one copy per
        // outfit, so child 1 shows 1003 as "Tie1003".
        gm.equitGo.gameObject.SetActive(false);
        gm.EquitGrid = Scene.Child<UIGrid>(gift, "equips");
        GameObject prefab = Scene.Prefab("mainView_008_panel_gold");
        mainView_008_panel_tool tool = prefab.AddComponent<mainView_008_panel_tool>();
        tool.GiftPrefab = gift;
        tool.GiftGrid = Scene.Child<UIGrid>(prefab, "grid");
        UnityEngine.Object.Instantiate(prefab);
        Host.Run(0.1f);
    }

    static GameObject Buy(string code)
    {
        return GameObject.Find(code).transform.FindChild("buy").gameObject;
    }

    [Fact]
    public void GiftShopShowsEachGiftAndBuyingItUnpaidCreditsNothing()
    {
        Role role = NewRole(100, 10);
        MainView();
        OpenGifts();
        GiftManager gift = Find<GiftManager>(GiftCode);
        Assert.Equal("Starter pack", gift.Labels[0].text);
        Assert.Equal("6 元", gift.Labels[1].text);
        Assert.Equal("60", Num(gift.StringToNumimages[0]));
        Assert.Equal("5000", Num(gift.StringToNumimages[1]));
        Assert.Equal("Tie1003", gift.EquitGrid.transform.GetChild(1).GetComponent<UISprite>().spriteName);

        // The buy click starts billing with the gift's code and a count of 1. No answer arrives,
        // so the gold, the diamonds, the had-list and the gift's outfits all stay as they were.
        Scene.Click(Buy(GiftCode));
        Host.Run(1);
        Assert.Contains("com.Company.sdkdemo.GameSdk.pay(" + GiftCode + ", 1)", AndroidJavaObject.Calls);
        Assert.Equal(100, (int)Saved(role)["money"]);
        Assert.Equal(10, (int)Saved(role)["DiamondNum"]);
        Assert.Equal(string.Empty, Global.HaveGiftNum.Replace("30000824934014_", ""));
        Assert.Equal(2, Global.Gifts["41"].Equips.Count);
        Scene.NoErrors();
    }

    [Fact]
    public void AGiftAlreadyHadQueuesMessage12AndIsNotBilled()
    {
        NewRole(0, 0);
        MainView();
        OpenGifts();
        // A gift already had shows a disabled buy button, and clicking it queues window 12 without
        // billing.
        Assert.False(Buy("30000824934014").GetComponent<UIImageButton>().isEnabled);
        Scene.Click(Buy("30000824934014"));
        Assert.Equal(new List<int> { 12 }, WindowConstans.windowList);
        Assert.Empty(AndroidJavaObject.Calls);
        Scene.NoErrors();
    }

    [Fact]
    public void ItemWindowBuyOpensTheBuyWindowAndYesOrNoClosesIt()
    {
        NewRole(321, 0);
        GameObject root = Scene.Root("006shopInterface");
        toolInterfaceUI ui = root.AddComponent<toolInterfaceUI>();
        // Plain GameObject fields are set by name through reflection, so each must be a public
        // field of toolInterfaceUI.
        foreach (string f in new[] { "BackBtn", "BuyBtn", "BuyWin", "YesBtn", "NoBtn", "ToolPanel", "Grids" })
        {
            typeof(toolInterfaceUI).GetField(f).SetValue(ui, Scene.Child(root, f));
        }
        ui.labelGold = Scene.Child<UILabel>(root, "gold");
        ui.BuyWin.SetActive(false);
        Scene.Start(root);
        // The gold label shows the role's 321 as text once started.
        Assert.Equal("321", ui.labelGold.text);
        Scene.Click(ui.BuyBtn);
        Assert.True(ui.BuyWin.activeSelf);
        Scene.Click(ui.YesBtn);
        Assert.False(ui.BuyWin.activeSelf);
        Scene.Click(ui.BuyBtn);
        Scene.Click(ui.NoBtn);
        Assert.False(ui.BuyWin.activeSelf);
        Scene.Click(ui.BackBtn);
        Assert.Equal("006shopInterface", Application.loadedLevelName);
        Scene.NoErrors();
    }

    [Fact]
    public void PaidGiftCreditsItsDiamondsAndGoldBuysItsOutfitsAndMarksItHad()
    {
        Role role = NewRole(100, 10);
        MainView();
        OpenGifts();
        Scene.Click(Buy(GiftCode));
        // A pay answer carrying the gift's code credits it: 10 + 60 = 70 diamonds and 100 + 5000 =
        // 5100 gold. It also adds both outfits, appends the code and "_" to the stored had-list
        // and disables the button.
        GameObject.Find("Main Camera2").SendMessage("PayReturn", GiftCode);
        Host.Run(2);

        JObject saved = Saved(role);
        Assert.Equal(70, (int)saved["DiamondNum"]);
        Assert.Equal(5100, (int)saved["money"]);
        Assert.NotNull(saved["Entitys"]["1001"]);
        Assert.NotNull(saved["Entitys"]["1003"]);
        Assert.Equal("5100", Gold());
        Assert.Equal("70", Diamonds());
        Assert.Contains(GiftCode + "_", PlayerPrefs.GetString("haveGiftNum"));
        Assert.False(Buy(GiftCode).GetComponent<UIImageButton>().isEnabled);
        Scene.NoErrors();
    }

    [Fact]
    public void EachPayCodeCreditsItsDiamondsAndGoldAndUnpaidClearsThePendingGift()
    {
        Role role = NewRole(0, 0);
        MainView();
        GameObject cam = GameObject.Find("Main Camera2");
        // Each row lists the callback, its argument, the diamonds expected and the gold expected.
        // For example, appChinaBuyCallback "5" adds 70 diamonds and 5000 gold; "-1", an unknown
        // code and "0" add nothing.
        string[,] answers =
        {
            { "PayReturn", "30000824934007", "20", "0" }, { "PayReturn", "30000824934008", "45", "0" },
            { "PayReturn", "30000824934009", "110", "0" }, { "PayReturn", "30000824934010", "190", "0" },
            { "PayReturn", "30000824934011", "280", "0" }, { "PayReturn", "30000824934012", "420", "0" },
            { "PayReturn", "-1", "0", "0" }, { "PayReturn", "PAYCODE_PLACEHOLDER", "0", "0" },
            { "appChinaBuyCallback", "2", "20", "0" }, { "appChinaBuyCallback", "4", "50", "0" },
            { "appChinaBuyCallback", "6", "80", "0" }, { "appChinaBuyCallback", "5", "70", "5000" },
            { "appChinaBuyCallback", "0", "0", "0" }
        };
        for (int i = 0; i < answers.GetLength(0); i++)
        {
            // A pending gift outfit is set before every answer, so each PayReturn can be checked
            // to clear it whether or not it paid.
            Global.GiftFashionId = new List<int> { 1001 };
            int diamonds = Global.CurrentRole.DiamondNum;
            int gold = Global.CurrentRole.money;
            cam.SendMessage(answers[i, 0], answers[i, 1]);
            Host.Run(0.5f);
            Assert.Equal(diamonds + int.Parse(answers[i, 2]), (int)Saved(role)["DiamondNum"]);
            Assert.Equal(gold + int.Parse(answers[i, 3]), (int)Saved(role)["money"]);
            // After every answer the main view's diamond digits must match the saved count.
            Assert.Equal(Saved(role)["DiamondNum"].ToString(), Diamonds());
            if (answers[i, 0] == "PayReturn")
            {
                Assert.Empty(Global.GiftFashionId);
            }
        }
        Scene.NoErrors();
    }

    [Fact]
    public void ShareAnswerHidesTheShareButtonOnSuccessAndEndsTheShare()
    {
        NewRole(0, 0);
        MainView();
        gunshiTest pay = Find<gunshiTest>("Main Camera2");
        GameObject result = new GameObject("gameStart_001_Win_Scoring(Clone)");
        GameObject share = Scene.Child(result, "007_Btn_Share");
        for (int i = 0; i < 2; i++)
        {
            // Each share adds a "Loading" child to the result window; the callback removes it.
            // Answer "0" leaves the share button shown and "1" hides it, and each pass makes one
            // "sinaweiboShare" call.
            pay.StartCoroutine(pay.ShareSina());
            Host.Run(1);
            Assert.NotNull(result.transform.FindChild("Loading"));
            GameObject.Find("Main Camera2").SendMessage("SinaWeiboCallback", i.ToString());
            Host.Frame();
            Assert.Null(result.transform.FindChild("Loading"));
            Assert.Equal(i == 0, share.activeSelf);
        }
        Assert.Equal(2, AndroidJavaObject.Calls.FindAll(c => c.Contains("sinaweiboShare")).Count);
        Scene.NoErrors();
    }

    #endregion
}
