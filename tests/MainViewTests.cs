/*
 * Drives the assembled main view through sign-in rewards, the lucky draw, the update notice, the
 * first-charge offer and the older main menu. Each test checks what is shown, which level loads,
 * and what is saved to the test server or PlayerPrefs. Tests start from Scene.Reset and Tables,
 * then stage the sign-in date, the server and the window under test. Drawn numbers are read back
 * with Digits, and windows are located by prefab name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static MainViewScene;

// Main view, daily reward, notice, lucky draw, first-charge offer, old main
// menu, and the rules they rest on.
public class MainViewTests
{
    public MainViewTests()
    {
        Scene.Reset();
        Tables();
    }

    static void LastSignIn(int daysAgo, int continuous)
    {
        // Moves the stored sign-in day back from today's day count by daysAgo and sets the stored
        // streak. These are the two values the daily window tests vary.
        PlayerPrefs.SetInt("date", (DateTime.Today - DateTime.MinValue).Days - daysAgo);
        PlayerPrefs.SetInt("continuous", continuous);
    }

    [Fact]
    public void MainViewDrawsTheRoleAndOpensItsWindows()
    {
        Global.CurrentRole.HoldEntitys["0"] = "1001";
        Global.CurrentRole.CompleteChallengeList["c1"] = new ChallengeOp();
        LastSignIn(9, 0);
        Serve();
        mainviewUI ui = Build();
        Host.Run(0.2f);
        // Gold 1250, diamonds 30 and power 5 come from the Tables role. The PK display shows 1
        // with the single completed challenge added above.
        Assert.Equal("1250 30 1 5", string.Join(" ", new[] { ui.GetComponent<StringToNumimage>(), ui.DiamondStringToNumimage, ui.DiamondStringToNumimage_PK, ui.PowerStringToNumimage }.Select(Digits)));
        Assert.True(ui.mainviewPanel.GetComponent<panel_mainview>().TipGameObject.activeSelf);
        // With the last sign-in nine days ago, the daily reward window opens without any click.
        Assert.NotNull(Window("mainView_010_day"));
        // Holding fashion 1001 applies its Gold 2, Life 1 and Speed 3 as buffs, while slowBuff
        // stays 0.
        Assert.Equal(new[] { 2, 1, 0, 3 }, new[] { Global.goldBuff, Global.lifeBuff, Global.slowBuff, Global.speedBuff });
        Assert.Equal("HatAnimation", Global.AnimationPrefabInShop["0"].name);
        Assert.Equal("Hat1001", Global.AnimationPrefabsInScene["0"].name);

        // Power and the countdown are changed in Global only, so the hub must pick them up on the
        // next frame.
        Global.CurrentRole.power = 12;
        Global.DaoShuShiJian = "04:59";
        Host.Frame();
        Assert.Equal("12", Digits(ui.PowerStringToNumimage));
        Assert.Equal("04:59", ui.CountdownLabel.text);

        Scene.Click(ui.btnMainViewStart);
        Host.Run(0.4f);
        Assert.NotNull(Window("mainView_003_panel_start_new"));
        Assert.False(ui.mainviewPanel.activeSelf);
        // The gold and power buttons both lead to the gold window, but only one copy may result,
        // and the chapter picker has closed by the end of the 0.7 s run.
        Scene.Click(ui.btnAddGold);
        Scene.Click(ui.btnAddPower);
        Host.Run(0.7f);
        Assert.Null(Window("mainView_003_panel_start_new"));
        Assert.Single(ui.contectsTransform.Cast<Transform>(), t => t.name == "mainView_008_panel_gold(Clone)");
        Scene.Click(ui.btnMoney);
        Host.Run(0.4f);
        Assert.NotNull(Window("mainView_009_recharge"));
        Scene.Click(ui.btnMainSystem);
        Assert.Equal("015systemInterface", Application.loadedLevelName);

        // The ranking button refreshes the rankings from the server before loading its level, so
        // the rival with score 50 comes before me with 40.
        Scene.Click(ui.btnRanking);
        Host.Frame();
        Assert.Equal("017rankingListInterface", Application.loadedLevelName);
        Assert.Equal(new[] { "rival", "me" }, Global.TenRoles.Keys.Take(2));
        Assert.Contains(Global.returnRoles.Values, r => r._id == "rival");
        Scene.Click(ui.btnMainviewChallenge);
        Host.Frame();
        Assert.Equal("04challengeView", Application.loadedLevelName);
        Assert.False(Global.canUpdateChallengeList);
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
        StringToNumimage number = Number(go);
        Scene.Start(go);
        // Digits are laid right-aligned at 20-unit steps ending at 0, so 123 puts 1 at -40 and 3
        // at 0.
        number.SetNumToImage("123");
        Assert.Equal("123", Digits(number));
        Assert.Equal(new[] { -40f, -20f, 0f }, Places(number));

        // The decimal point takes a sprite slot of its own, the child named 2 after its index, and
        // every other digit moves one step left.
        number.SetNumToImage("12.5");
        Assert.Equal("point", number.TargeTransform.FindChild("2").GetComponent<UISprite>().spriteName);
        Assert.Equal(new[] { -60f, -40f, -20f, 0f }, Places(number));
        // A shorter number written across a frame must leave a single digit sprite. A number of
        // the same length then updates in place without a frame.
        Host.Frame();
        number.SetNumToImage("7");
        Host.Frame();
        Assert.Equal("7", Digits(number));
        Assert.Equal(new[] { 0f }, Places(number));
        number.SetNumToImage("8");
        Assert.Equal("8", Digits(number));
    }

    static mainView_010_day DayWindow(int daysAgo, int continuous)
    {
        // Reset and Tables run again because one test builds several scenes in turn.
        Scene.Reset();
        Tables();
        LastSignIn(daysAgo, continuous);
        Serve();
        Build();
        Host.Frame();
        GameObject day = Window("mainView_010_day");
        return day == null ? null : day.GetComponent<mainView_010_day>();
    }

    [Fact]
    public void LoginStreakMarksItsDayAndPaysDiamondsOnDayOne()
    {
        // A two-day gap breaks the streak: the window opens and continuous is reset to 0.
        Assert.NotNull(DayWindow(2, 4));
        Assert.Equal(0, PlayerPrefs.GetInt("continuous"));
        // After a one-day gap, a streak of 8 still marks the last of the seven current sprites,
        // index 6.
        Assert.True(DayWindow(1, 8).CurrentUiSprites[6].enabled);
        // If the role already signed in today, no window opens and the streak stays at 4.
        Assert.Null(DayWindow(0, 4));
        Assert.Equal(4, PlayerPrefs.GetInt("continuous"));

        // A one-day gap after a zero streak pays 10 diamonds, so 30 becomes 40 on both the server
        // and the hub.
        mainView_010_day day = DayWindow(1, 0);
        Scene.Click(day.GetBtn);
        Host.Frame();
        Assert.Equal(40, (int)GameServer.Roles["me"]["DiamondNum"]);
        Assert.Equal("40", Digits(mainviewUI.Init.DiamondStringToNumimage));
        Scene.NoErrors();
    }

    [Fact]
    public void DailyRewardSavesTheDaysGoldAndOpensTheDraw()
    {
        mainView_010_day day = DayWindow(1, 1);
        // After a streak of 1 and a one-day gap, days 0 and 1 show as got and day 2 is marked
        // current.
        Assert.Equal(new[] { true, true, false }, day.GetUiSprites.Take(3).Select(s => s.enabled));
        Assert.True(day.UiSprites[2].enabled && day.CurrentUiSprites[2].enabled);
        Scene.Click(day.GetBtn);
        Host.Frame();
        // That day's reward is 1200 gold, taking 1250 to 2450. Collecting closes the window and
        // opens the lucky draw.
        Assert.Equal(2450, (int)GameServer.Roles["me"]["money"]);
        Assert.Equal("2450", Digits(mainviewUI.Init.GetComponent<StringToNumimage>()));
        Assert.True(day == null);
        Assert.NotNull(Window("mainView_012_award"));
        Scene.NoErrors();
    }

    [Fact]
    public void LuckyDrawShowsThePrizeAndSavesIt()
    {
        // Both prizes pay 700 gold at even odds, so the expected label is the same whichever is
        // drawn.
        Global.Lotteries["31"] = new UiLottery { ID = "31", Number = "700", Probability = "0.5" };
        Global.Lotteries["32"] = new UiLottery { ID = "32", Number = "700", Probability = "0.5" };
        Serve();
        mainviewUI ui = Build();
        GameObject award = (GameObject)Object.Instantiate(ui.awardViewWindows);
        award.transform.parent = ui.contectsTransform;
        Host.Frame();
        // isUpDateNoti is set so that collecting the prize opens the notice window afterwards.
        Global.isUpDateNoti = true;
        Scene.Click(Button(award, "BtnOpenGO"));
        Assert.Equal("金币 X [ffff00]700[-]", award.GetComponent<mainView_012_award>().AwardUiLabel.text);
        Assert.True(Button(award, "AwardGO").activeSelf);
        Scene.Click(Button(award, "BtnGetGO"));
        Host.Frame();
        // Collecting adds the 700 prize to 1250, saved on the server and shown as 1950.
        Assert.Equal(1950, (int)GameServer.Roles["me"]["money"]);
        Assert.Equal("1950", Digits(ui.GetComponent<StringToNumimage>()));
        Assert.True(award == null);
        Assert.NotNull(Window("mainView_011_noti"));
        Scene.NoErrors();
    }

    static int Draws(mainviewUI ui, string prize, int times)
    {
        int won = 0;
        for (int i = 0; i < times; i++)
        {
            GameObject award = (GameObject)Object.Instantiate(ui.awardViewWindows);
            GameObject open = Button(award, "BtnOpenGO");
            // The open button's handler is called directly on a fresh copy each time. Each copy is
            // destroyed and a frame is run so copies do not pile up.
            UIEventListener.Get(open).onClick(open);
            // A draw counts as won when the label contains the prize amount inside its colour
            // tags.
            won += award.GetComponent<mainView_012_award>().AwardUiLabel.text.Contains(prize) ? 1 : 0;
            Object.Destroy(award);
            Host.Frame();
        }
        return won;
    }

    [Fact]
    public void DrawFollowsTheLotteryProbabilities()
    {
        mainviewUI ui = Build();
        Global.Lotteries["1"] = new UiLottery { ID = "1", Number = "100", Probability = "0.9" };
        Global.Lotteries["2"] = new UiLottery { ID = "2", Number = "500", Probability = "0.1" };
        // At odds of 0.1, 400 draws should give about 40 wins, and the range 15 to 70 leaves a
        // wide margin.
        Assert.InRange(Draws(ui, "[ffff00]500[-]", 400), 15, 70);

        Global.Lotteries["1"].Probability = "0.57";
        Global.Lotteries["2"].Probability = "0.43";
        // At 0.43, about 172 wins are expected from 400 draws, inside 130 to 210.
        Assert.InRange(Draws(ui, "[ffff00]500[-]", 400), 130, 210);

        // Across a 32-bit word boundary the draw gives every number from min to below max.
        System.Random random = new System.Random(7);
        // The range 4294967290 to 4294967300 straddles 2^32 = 4294967296. All ten values below the
        // upper bound must appear in 300 seeded draws.
        long[] draws = Enumerable.Range(0, 300).Select(i => FreePrizeDraw.ToolMethods.GetRandomNumber(random, 4294967290L, 4294967300L)).ToArray();
        Assert.Equal(Enumerable.Range(0, 10).Select(i => 4294967290L + i), draws.Distinct().OrderBy(d => d));
        Scene.NoErrors();
    }

    [Fact]
    public void NoticeUpdateDownloadsInstallsAndStoresTheVersion()
    {
        // An installer from an earlier update is replaced.
        string apk = Path.Combine(Directory.CreateDirectory("Assetbundles").FullName, "runner_v2.apk");
        File.WriteAllText(apk, "old");
        Global.isUpDateNoti = true;
        Global.Noti = "news";
        Global.NewVersion = "runner_v2.u32";
        Serve();
        mainviewUI ui = Build();
        Host.Frame();
        GameObject noti = Window("mainView_011_noti");
        Assert.Equal("news", noti.GetComponent<mainView_011_noti>().MUiLabel.text);
        // Update downloads a new installer over the old file, asks the Android activity to install
        // it, stores the new version under NotiData and closes the notice.
        Scene.Click(Button(noti, "updateBtn"));
        Host.Frame();
        Assert.NotEqual("old", File.ReadAllText(apk));
        Assert.Equal(new[] { "com.unity3d.player.UnityPlayer.currentActivity.install(" + apk + ")" }, AndroidJavaObject.Calls);
        Assert.Equal("runner_v2.u32", PlayerPrefs.GetString("NotiData"));
        Assert.True(noti == null);

        // Once the version is stored, a new notice hides its update button, and cancel closes it.
        noti = (GameObject)Object.Instantiate(ui.NotiGameObject);
        Host.Frame();
        Assert.False(Button(noti, "updateBtn").activeSelf);
        Scene.Click(Button(noti, "cancelBtn"));
        Assert.True(noti == null);
        Scene.NoErrors();
    }

    [Fact]
    public void FirstChargeOfferGoesToBillingWhichAnswersUnpaid()
    {
        Camera();
        Global.GiftFashionId.Add(1001);
        GameObject prefab = Scene.Prefab("mainView_013_shouchong");
        Wire(prefab.AddComponent<mainView_013_shouchong>(), prefab);
        GameObject window = (GameObject)Object.Instantiate(prefab);
        Host.Frame();

        // Buy hands the payment to the billing SDK and hides the window. The gift list is cleared,
        // but diamonds stay at 30 because billing answers unpaid.
        Scene.Click(Button(window, "BuyBtn"));
        Assert.Equal(new[] { "com.Company.sdkdemo.GameSdk.pay(PAYCODE_PLACEHOLDER, 1)" }, AndroidJavaObject.Calls);
        Assert.False(window.activeSelf);
        Assert.Empty(Global.GiftFashionId);
        Assert.Equal(30, Global.CurrentRole.DiamondNum);

        window = (GameObject)Object.Instantiate(prefab);
        // Back reloads the main view level.
        Scene.Click(Button(window, "BackBtn"));
        Assert.Equal("03mainView", Application.loadedLevelName);
        Scene.NoErrors();
    }

    [Fact]
    public void OldMainMenuShowsGoldAndSendsEachButtonToItsLevel()
    {
        new GameObject("UI_Script_Control").AddComponent<GlobalMethod>();
        GameObject root = Scene.Root("mainInterface");
        mainInterfaceUI menu = Wire(root.AddComponent<mainInterfaceUI>(), root);
        // The three pop-ups start hidden so the test can see buttons open and close them.
        foreach (GameObject window in new[] { menu.QuitWin, menu.ChallengeWin, menu.backGround })
        {
            window.SetActive(false);
        }
        Scene.Start(root);
        Assert.Equal("1250", menu.GoldNum.text);

        // Quit shows the quit window together with the background, and No hides both again.
        Scene.Click(menu.QuitBtn);
        Assert.True(menu.QuitWin.activeSelf && menu.backGround.activeSelf);
        Scene.Click(menu.QuitWinNoBtn);
        Assert.False(menu.QuitWin.activeSelf || menu.backGround.activeSelf);
        // Each button is clicked in turn and the level it loaded is collected.
        string[] levels = new[] { menu.StartBtn, menu.ShopBtn, menu.SystemBtn, menu.ChallengeBtn }
            .Select(btn => { Scene.Click(btn); return Application.loadedLevelName; }).ToArray();
        Assert.Equal(new[] { "011startGameInterface", "006shopInterface", "015systemInterface", "004challengeInterface" }, levels);

        // With no current role, the challenge button opens the challenge window instead of loading
        // a level, and No closes it.
        Global.CurrentRole = null;
        Scene.Click(menu.ChallengeBtn);
        Assert.True(menu.ChallengeWin.activeSelf && menu.backGround.activeSelf);
        Scene.Click(menu.ChallengeNoBtn);
        Assert.False(menu.ChallengeWin.activeSelf || menu.backGround.activeSelf);
        Scene.NoErrors();
    }
}
