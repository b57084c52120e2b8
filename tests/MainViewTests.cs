using System;
using System.Linq;
using UnityEngine;
using Xunit;

// J2 main view, J10 daily reward, J11 notice, J12 lucky draw, J13 first-charge offer, J29 old main
// menu, and the rules they rest on.
public class MainViewTests
{
    public MainViewTests()
    {
        Scene.Reset();
    }

    static void Today(int daysAgo, int continuous)
    {
        PlayerPrefs.SetInt("date", DateTime.Now.DayOfYear - daysAgo);
        PlayerPrefs.SetInt("continuous", continuous);
    }

    [Fact]
    public void MainViewDrawsTheRoleAndOpensItsWindows()
    {
        MainViewScene.Tables();
        Global.Fashions["31"] = new UiFashion { ID = "31", Type = "0", Gold = "2", Life = "1", Slow = "0", Speed = "3" };
        Global.CurrentRole.HoldEntitys["0"] = "31";
        Global.CurrentRole.CompleteChallengeList["c1"] = new ChallengeOp();
        PlayerPrefs.SetInt("date", 0);
        mainviewUI ui = MainViewScene.Build();

        Assert.Equal("1250", MainViewScene.Digits(ui.GetComponent<StringToNumimage>()));
        Assert.Equal("30", MainViewScene.Digits(ui.DiamondStringToNumimage));
        Assert.Equal("1", MainViewScene.Digits(ui.DiamondStringToNumimage_PK));
        Assert.Equal("5", MainViewScene.Digits(ui.PowerStringToNumimage));
        Assert.True(ui.mainviewPanel.GetComponent<panel_mainview>().TipGameObject.activeSelf);
        Assert.NotNull(MainViewScene.Window("mainView_010_day"));
        Assert.Equal(new[] { 2, 1, 0, 3 }, new[] { Global.goldBuff, Global.lifeBuff, Global.slowBuff, Global.speedBuff });
        Assert.True(Global.isHat);
        Assert.Equal("31", Global.HaveFashions["0"].ID);

        Global.CurrentRole.power = 12;
        Global.DaoShuShiJian = "04:59";
        Host.Frame();
        Assert.Equal("12", MainViewScene.Digits(ui.PowerStringToNumimage));
        Assert.Equal("04:59", ui.CountdownLabel.text);

        Scene.Click(ui.btnMainViewStart);
        Host.Run(0.4f);
        Assert.NotNull(MainViewScene.Window("mainView_003_panel_start_new"));
        Assert.False(ui.mainviewPanel.activeSelf);
        Scene.Click(ui.btnAddGold);
        Scene.Click(ui.btnAddPower);
        Host.Run(0.7f);
        Assert.Null(MainViewScene.Window("mainView_003_panel_start_new"));
        Assert.Equal(1, ui.contectsTransform.Cast<Transform>().Count(t => t.name == "mainView_008_panel_gold(Clone)"));
        Assert.Equal(Vector3.one, ui.mainBGPanel.transform.localScale);
        Scene.Click(ui.btnMoney);
        Host.Run(0.4f);
        Assert.NotNull(MainViewScene.Window("mainView_009_recharge"));
        Scene.Click(ui.btnMainSystem);
        Assert.Equal("015systemInterface", Application.loadedLevelName);
        Scene.NoErrors();
    }

    static float[] Places(StringToNumimage number)
    {
        return number.TargeTransform.Cast<Transform>().Select(t => t.localPosition.x).ToArray();
    }

    [Fact]
    public void DigitSpritesFollowTheNumberRightAligned()
    {
        GameObject go = Scene.Root("gold");
        StringToNumimage number = MainViewScene.Number(go);
        number.FontSize = 2;
        Scene.Start(go);
        number.SetNumToImage("123");
        Assert.Equal("123", MainViewScene.Digits(number));
        Assert.Equal(new[] { -40f, -20f, 0f }, Places(number));
        Assert.Equal(new Vector3(40, 60, 1), number.TargeTransform.GetChild(0).localScale);

        number.SetNumToImage("12.5");
        Assert.Equal("12.5", MainViewScene.Digits(number));
        Assert.Equal("point", number.TargeTransform.FindChild("2").GetComponent<UISprite>().spriteName);
        Assert.Equal(new[] { -60f, -40f, -20f, 0f }, Places(number));
        Host.Frame();
        number.SetNumToImage("7");
        Host.Frame();
        Assert.Equal("7", MainViewScene.Digits(number));
        Assert.Equal(new[] { 0f }, Places(number));
        number.SetNumToImage("8");
        Assert.Equal("8", MainViewScene.Digits(number));
        Assert.Equal(new[] { 0f }, Places(number));
    }

    static mainView_010_day DayWindow(int daysAgo, int continuous)
    {
        Scene.Reset();
        MainViewScene.Tables();
        Today(daysAgo, continuous);
        MainViewScene.Build();
        Host.Frame();
        GameObject day = MainViewScene.Window("mainView_010_day");
        return day == null ? null : day.GetComponent<mainView_010_day>();
    }

    [Fact]
    public void LoginStreakCountsConsecutiveDays()
    {
        mainView_010_day day = DayWindow(1, 2);
        Assert.Equal(3, PlayerPrefs.GetInt("continuous"));
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("date"));
        Assert.Equal(new[] { true, true, true, false }, day.GetUiSprites.Take(4).Select(s => s.enabled));
        Assert.True(day.UiSprites[3].enabled && day.CurrentUiSprites[3].enabled);
        Assert.False(day.UiSprites[2].enabled);

        Assert.NotNull(DayWindow(2, 4));
        Assert.Equal(0, PlayerPrefs.GetInt("continuous"));
        Assert.True(DayWindow(1, 8).CurrentUiSprites[6].enabled);
        Assert.Null(DayWindow(0, 4));
        Assert.Equal(4, PlayerPrefs.GetInt("continuous"));
        Scene.NoErrors();
    }

    static int Draws(mainviewUI ui, string prize, int times)
    {
        int won = 0;
        for (int i = 0; i < times; i++)
        {
            GameObject award = (GameObject)UnityEngine.Object.Instantiate(ui.awardViewWindows);
            GameObject open = MainViewScene.Button(award, "open");
            UIEventListener.Get(open).onClick(open);
            won += award.GetComponent<mainView_012_award>().AwardUiLabel.text.Contains(prize) ? 1 : 0;
            UnityEngine.Object.Destroy(award);
            Host.Frame();
        }
        return won;
    }

    [Fact]
    public void DrawFollowsTheLotteryProbabilities()
    {
        MainViewScene.Tables();
        mainviewUI ui = MainViewScene.Build();
        Global.Lotteries["1"] = new UiLottery { ID = "1", Number = "100", Probability = "0.9" };
        Global.Lotteries["2"] = new UiLottery { ID = "2", Number = "500", Probability = "0.1" };
        Assert.InRange(Draws(ui, "[ffff00]500[-]", 400), 15, 70);

        Global.Lotteries["1"].Probability = "0.57";
        Global.Lotteries["2"].Probability = "0.43";
        Assert.InRange(Draws(ui, "[ffff00]500[-]", 400), 130, 210);
        Scene.NoErrors();
    }

    [Fact]
    public void FirstChargeOfferGoesToBillingWhichAnswersUnpaid()
    {
        GameObject camera = new GameObject("Main Camera2");
        camera.AddComponent<GlobalMethod>();
        camera.AddComponent<gunshiTest>();
        MainViewScene.Tables();
        Global.GiftFashionId.Add(31);
        GameObject prefab = Scene.Prefab("mainView_013_shouchong");
        mainView_013_shouchong offer = prefab.AddComponent<mainView_013_shouchong>();
        offer.BackBtn = Scene.Child(prefab, "back");
        offer.BuyBtn = Scene.Child(prefab, "buy");
        GameObject window = (GameObject)UnityEngine.Object.Instantiate(prefab);
        Host.Frame();

        Scene.Click(MainViewScene.Button(window, "buy"));
        Assert.Equal(new[] { "com.Company.sdkdemo.GameSdk.pay(PAYCODE_PLACEHOLDER, 1)" }, AndroidJavaObject.Calls);
        Assert.False(window.activeSelf);
        Assert.Empty(Global.GiftFashionId);
        Assert.Equal(30, Global.CurrentRole.DiamondNum);

        window = (GameObject)UnityEngine.Object.Instantiate(prefab);
        Scene.Click(MainViewScene.Button(window, "back"));
        Assert.Equal("03mainView", Application.loadedLevelName);
        Scene.NoErrors();
    }

    [Fact]
    public void OldMainMenuShowsGoldAndSendsEachButtonToItsLevel()
    {
        MainViewScene.Tables();
        new GameObject("UI_Script_Control").AddComponent<GlobalMethod>();
        GameObject root = Scene.Root("mainInterface");
        mainInterfaceUI menu = root.AddComponent<mainInterfaceUI>();
        menu.GoldNum = Scene.Child<UILabel>(root, "gold");
        GameObject[] b = new[] { "quit", "quitYes", "quitNo", "start", "shop", "challenge", "system", "challengeYes", "challengeNo", "quitWin", "challengeWin", "bg" }
            .Select(n => Scene.Child(root, n)).ToArray();
        menu.QuitBtn = b[0];
        menu.QuitWinYesBtn = b[1];
        menu.QuitWinNoBtn = b[2];
        menu.StartBtn = b[3];
        menu.ShopBtn = b[4];
        menu.ChallengeBtn = b[5];
        menu.SystemBtn = b[6];
        menu.ChallengeYesBtn = b[7];
        menu.ChallengeNoBtn = b[8];
        menu.QuitWin = b[9];
        menu.ChallengeWin = b[10];
        menu.backGround = b[11];
        foreach (GameObject window in b.Skip(9))
        {
            window.SetActive(false);
        }
        Scene.Start(root);
        Assert.Equal("1250", menu.GoldNum.text);

        Scene.Click(menu.QuitBtn);
        Assert.True(menu.QuitWin.activeSelf && menu.backGround.activeSelf);
        Scene.Click(menu.QuitWinNoBtn);
        Assert.False(menu.QuitWin.activeSelf || menu.backGround.activeSelf);
        string[] levels = new[] { menu.StartBtn, menu.ShopBtn, menu.SystemBtn, menu.ChallengeBtn }
            .Select(btn => { Scene.Click(btn); return Application.loadedLevelName; }).ToArray();
        Assert.Equal(new[] { "011startGameInterface", "006shopInterface", "015systemInterface", "004challengeInterface" }, levels);

        Global.CurrentRole = null;
        Scene.Click(menu.ChallengeBtn);
        Assert.True(menu.ChallengeWin.activeSelf && menu.backGround.activeSelf);
        Scene.Click(menu.ChallengeNoBtn);
        Assert.False(menu.ChallengeWin.activeSelf || menu.backGround.activeSelf);
        Scene.NoErrors();
    }
}
