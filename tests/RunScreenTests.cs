/*
 * Tests for the in-run windows: the result screen, pause, quit, revive and the pre-run animations.
 * Each test starts from a server role with known power, gold and diamonds. RunScene builds the
 * run's root with the runner, the camera scripts and the named panels. The window prefabs are then
 * instantiated under those panels by Open, which gives them one frame to start. Assertions read
 * Global fields, the server's saved role, Time.timeScale and the level name the window loaded, so
 * several tests first call the runner's pause() to have a paused run to resume.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Run result, pause, quit run, revive, pre-run animations.
public class RunScreenTests
{
    /// <summary>
    /// The root built by RunScene, kept so a test can look for windows opened directly under it,
    /// such as the first-charge offer.
    /// </summary>
    GameObject mRoot;

    public RunScreenTests()
    {
        Scene.Reset();
        // Saved values are traced from these starting numbers: power 3 becomes 4 after Back, gold
        // 700 is kept on quit, and diamonds 12 become 2 after a revive.
        Scene.ServerRole(new Role { _id = "run1", owner = "u1", name = "Me", power = 3, money = 700, DiamondNum = 12 });
    }

    // The run scene: the runner, the camera with the billing/share script, the panels windows open on.
    void RunScene()
    {
        mRoot = Scene.Root("gameStart");
        // The runner "Ren". Tests call its pause() before opening a window whose buttons should
        // set Time.timeScale back to 1.
        Scene.Child<Parkour>(mRoot, "Ren");
        GameObject camera = Scene.Child(mRoot, "Main Camera2");
        camera.AddComponent<GlobalMethod>();
        camera.AddComponent<gunshiTest>();
        Scene.Child(mRoot, "Panel_Stop");
        Scene.Child(mRoot, "004_Win_Complete");
        // The first-charge offer prefab is handed to gameStartUI, which opens it under the root
        // when Back is pressed after the first run.
        GameObject offer = Scene.Prefab("mainView_013_shouchong");
        mainView_013_shouchong o = offer.AddComponent<mainView_013_shouchong>();
        o.BackBtn = Scene.Child(offer, "back");
        o.BuyBtn = Scene.Child(offer, "buy");
        mRoot.AddComponent<gameStartUI>().ShouchongPrefab = offer;
        Scene.Start(mRoot);
    }

    static GameObject Open(GameObject prefab, string parent)
    {
        // The clone's name ends in "(Clone)", which is how tests find windows later. Parenting it
        // under the named panel and running one frame lets its start code find its surroundings.
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = GameObject.Find(parent).transform;
        Host.Frame();
        return go;
    }

    static GameObject Button(GameObject win, string name)
    {
        return win.transform.FindChild(name).gameObject;
    }

    gameStart_001_Win_Scoring Scoring()
    {
        GameObject prefab = Scene.Prefab("gameStart_001_Win_Scoring");
        gameStart_001_Win_Scoring s = prefab.AddComponent<gameStart_001_Win_Scoring>();
        s.BackBtnGameObject = Scene.Child(prefab, "back");
        s.ReturnBtnGameObject = Scene.Child(prefab, "return");
        s.NextBtnGameObject = Scene.Child(prefab, "next");
        s.ShareBtnGameObject = Scene.Child(prefab, "007_Btn_Share");
        s.StarSprites = new UISprite[3];
        s.StarAnimations = new SkeletonAnimation[3];
        // All three stars start as "stargray", so a star the window does not light stays grey.
        for (int i = 0; i < 3; i++)
        {
            s.StarSprites[i] = Scene.Child<UISprite>(prefab, "star" + i);
            s.StarSprites[i].spriteName = "stargray";
            s.StarAnimations[i] = Scene.Child<SkeletonAnimation>(prefab, "anim-star" + i);
            s.StarAnimations[i].gameObject.AddComponent<StarState>();
        }
        s.PowerLabel = Scene.Child<UILabel>(prefab, "power");
        s.MeterLabel = Scene.Child<UILabel>(prefab, "meter");
        s.ActionLabel = Scene.Child<UILabel>(prefab, "action");
        s.CurrentLevel = Scene.Child<UILabel>(prefab, "level");
        s.TipUiSprite = Scene.Child<UISprite>(prefab, "tip");
        s.Tips = Scene.Child(prefab, "tips");
        // Gives the window itself a StringToNumimage, which later shows the gold total.
        Scene.Digits(prefab);
        prefab.AddComponent<GlobalMethod>();
        return Open(prefab, "gameStart").GetComponent<gameStart_001_Win_Scoring>();
    }

    [Fact]
    public void RunResultShowsTheRunLightsItsStarsAndNextGoesToTheNextStage()
    {
        // Worked values: gold 120 plus reward 30 should display 150; two stars light the first two
        // sprites; distance 345.6 displays as "346 m".
        Global.playingGold = 120;
        Global.RewardGold = 30;
        Global.starNum = 2;
        Global.power = 2;
        Global.distance = 345.6f;
        Global.ActionCompleteNum = 7;
        Global.LevelName = "1-2";
        Global.noLevel = 1;
        Global.customId = "11102";
        RunScene();
        gameStart_001_Win_Scoring win = Scoring();
        // Three seconds lets the window's timed display steps, such as the star animations, finish
        // before anything is checked.
        Host.Run(3f);

        Assert.Equal("150", Scene.Number(win.GetComponent<StringToNumimage>()));
        Assert.Contains(win.TipUiSprite.spriteName, new[] { "zaijiabajin", "manxingdajiang" });
        Assert.EndsWith(" 2", win.PowerLabel.text);
        Assert.EndsWith(" 346 m", win.MeterLabel.text);
        Assert.EndsWith(" 7", win.ActionLabel.text);
        Assert.Contains(" 1-2 ", win.CurrentLevel.text);
        Assert.Equal(new[] { "starfull", "starfull", "stargray" }, System.Array.ConvertAll(win.StarSprites, x => x.spriteName));

        // After the share click and a second of run time, a call containing "sinaweiboShare" must
        // have reached the Android side.
        Scene.Click(win.ShareBtnGameObject);
        Host.Run(1f);
        Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("sinaweiboShare"));

        // The results are marked as saved first. Next then moves level 1 to level 2 and loads
        // "005buyAction".
        gameStartUI.Init.SetIsSave(true);
        Scene.Click(win.NextBtnGameObject);
        Assert.Equal(2, Global.noLevel);
        Assert.Equal("005buyAction", Application.loadedLevelName);
        Scene.NoErrors();
    }

    // Next once the results are saved: the first run leads to stage 1-1, a chapter's last stage to the
    // next chapter, stage 3 back to the chapter picker, no power to the main view.
    [Theory]
    [InlineData(99, 3, 0, 1, "11101", "005buyAction", false)]
    [InlineData(5, 3, 6, 2, "11151", "005buyAction", false)]
    [InlineData(3, 3, 3, 1, "11150", "03mainView", true)]
    [InlineData(1, 0, 2, 1, "11151", "03mainView", false)]
    public void NextStageProgression(int noLevel, int power, int newNoLevel, int levels, string customId, string level, bool returnLevel)
    {
        // All rows start from customId "11150". Traces: level 99 moves to 0 with customId "11101";
        // level 5 moves to 6, levels 2, customId "11151"; level 3 stays, loads the main view and
        // sets returnLevel; level 1 with power 0 moves to 2 but loads the main view.
        Global.noLevel = noLevel;
        Global.customId = "11150";
        Global.CurrentRole.power = power;
        RunScene();
        gameStart_001_Win_Scoring win = Scoring();
        gameStartUI.Init.SetIsSave(true);
        Scene.Click(win.NextBtnGameObject);
        Assert.Equal(newNoLevel, Global.noLevel);
        Assert.Equal(levels, Global.levels);
        Assert.Equal(customId, Global.customId);
        Assert.Equal(level, Application.loadedLevelName);
        Assert.Equal(returnLevel, Global.returnLevel);
    }

    [Fact]
    public void BackGivesAPowerBackOrOffersTheFirstChargeOnceAfterTheFirstRun()
    {
        Global.noLevel = 2;
        RunScene();
        gameStartUI.Init.SetIsSave(true);
        // Back on level 2 with saved results gives one power back, so both the server and the
        // client go from 3 to 4, returnCustom is set and the main view loads.
        Scene.Click(Scoring().BackBtnGameObject);
        Host.Run(0.2f);
        Assert.Equal(4, (int)GameServer.Roles["run1"]["power"]);
        Assert.Equal(4, Global.CurrentRole.power);
        Assert.True(Global.returnCustom);
        Assert.Equal("03mainView", Application.loadedLevelName);

        // Level 99 counts as the first run. The level name is cleared so the test can see that the
        // first Back only opens the offer and loads nothing. Back from a fresh result window then
        // loads the main view.
        Global.noLevel = 99;
        Application.loadedLevelName = string.Empty;
        Scene.Click(Scoring().BackBtnGameObject);
        Assert.NotNull(mRoot.transform.FindChild("mainView_013_shouchong(Clone)"));
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Scene.Click(Scoring().BackBtnGameObject);
        Assert.Equal("03mainView", Application.loadedLevelName);
        Scene.NoErrors();
    }

    /// <summary>
    /// Returned without being instantiated, so the pause window can keep it as quitWinPrefab or a
    /// test can Open it directly.
    /// </summary>
    GameObject QuitPrefab()
    {
        GameObject prefab = Scene.Prefab("gameStart_002_Win_Quit");
        gameStart_002_Win_Quit q = prefab.AddComponent<gameStart_002_Win_Quit>();
        q.yesBtnGameObject = Scene.Child(prefab, "yes");
        q.noBtnGameObject = Scene.Child(prefab, "no");
        prefab.AddComponent<GlobalMethod>();
        return prefab;
    }

    [Fact]
    public void PauseWindowContinuesReturnsByPowerAndOpensTheQuitWindow()
    {
        RunScene();
        GameObject prefab = Scene.Prefab("gameStart_001_Win_Stop");
        gameStart_001_Win_Stop s = prefab.AddComponent<gameStart_001_Win_Stop>();
        s.continueBtnGameObject = Scene.Child(prefab, "continue");
        s.returnBtnGameObject = Scene.Child(prefab, "return");
        s.backBtnGameObject = Scene.Child(prefab, "back");
        s.quitWinPrefab = QuitPrefab();
        Parkour runner = GameObject.Find("Ren").GetComponent<Parkour>();

        runner.pause();
        GameObject win = Open(prefab, "Panel_Stop");
        // Continue resumes the run and destroys the window; a destroyed Unity object compares
        // equal to null.
        Scene.Click(Button(win, "continue"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(win == null);

        runner.pause();
        win = Open(prefab, "Panel_Stop");
        // Back replaces the pause window with the quit window under "Panel_Stop" while the run
        // stays paused at time scale 0.
        Scene.Click(Button(win, "back"));
        Assert.True(win == null);
        Assert.NotNull(GameObject.Find("Panel_Stop").transform.FindChild("gameStart_002_Win_Quit(Clone)"));
        Assert.Equal(0f, Time.timeScale);

        win = Open(prefab, "Panel_Stop");
        // With power 3, Return goes to "005buyAction" and resumes time. The same button clicked
        // with power 0 goes to "03mainView" instead.
        Scene.Click(Button(win, "return"));
        Assert.Equal("005buyAction", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);

        Global.CurrentRole.power = 0;
        Scene.Click(Button(win, "return"));
        Assert.Equal("03mainView", Application.loadedLevelName);

        // In challenge style 3 a new pause window hides its Return button.
        Global.gameStyle = 3;
        Assert.False(Button(Open(prefab, "Panel_Stop"), "return").activeSelf);
        Scene.NoErrors();
    }

    [Fact]
    public void QuitRunNoResumesAndYesSavesTheGold()
    {
        RunScene();
        GameObject.Find("Ren").GetComponent<Parkour>().pause();
        GameObject win = Open(QuitPrefab(), "Panel_Stop");
        // No resumes the run and closes the window without loading any level.
        Scene.Click(Button(win, "no"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(win == null);
        Assert.Equal(string.Empty, Application.loadedLevelName);

        GameObject.Find("Ren").GetComponent<Parkour>().pause();
        // The server's gold is zeroed first, so reading 700 afterwards proves that Yes saved the
        // client's gold.
        GameServer.Roles["run1"]["money"] = 0;
        Scene.Click(Button(Open(QuitPrefab(), "Panel_Stop"), "yes"));
        Host.Run(0.2f);
        Assert.Equal(700, (int)GameServer.Roles["run1"]["money"]);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("03mainView", Application.loadedLevelName);
        Scene.NoErrors();
    }

    [Fact]
    public void QuitChallengeSavesMyDistanceBeforeTheGold()
    {
        // The rival began with 300 and the current role is the end side, so quitting must record
        // this role's distance as EndScore.
        ChallengeOp op = new ChallengeOp { BeginId = "rival1", EndId = "run1", BeginScore = 300, BeginTime = new System.DateTime(2026, 1, 2) };
        Global.CurrentRole.CompleteChallengeList["c1"] = op;
        Scene.ServerRole(Global.CurrentRole);
        Global.gameStyle = 3;
        Global.beginChallenge = op;
        Global.distance = 432.4f;
        RunScene();
        Scene.Click(Button(Open(QuitPrefab(), "Panel_Stop"), "yes"));
        Host.Run(0.2f);
        // A distance of 432.4 is saved as 432, both on the server and in the client's copy of the
        // challenge.
        Assert.Equal(432, (int)GameServer.Roles["run1"]["CompleteChallengeList"]["c1"]["EndScore"]);
        Assert.Equal(432, Global.CurrentRole.CompleteChallengeList["c1"].EndScore);
        Assert.Equal("03mainView", Application.loadedLevelName);
    }

    GameObject Resurgence()
    {
        GameObject prefab = Scene.Prefab("gameStart_002_Win_Resurgence");
        gameStart_002_Win_Resurgence r = prefab.AddComponent<gameStart_002_Win_Resurgence>();
        // Both tips start hidden, so a tip that later shows was activated by the window.
        r.Tips = new[] { Scene.Child(prefab, "tip0"), Scene.Child(prefab, "tip1") };
        r.Tips[0].SetActive(false);
        r.Tips[1].SetActive(false);
        r.NoCompletePrefab = Scene.Prefab("gameStart_003_Win_NoComplete");
        r.yesBtnGameObject = Scene.Child(prefab, "yes");
        r.NoBtnGameObject = Scene.Child(prefab, "no");
        // The two revive prices. With Global.power 0 these tests see a price of 10 and tip 1.
        r.Diamond = new[] { 5, 10 };
        r.MStringToNumimage = Scene.Digits(prefab);
        prefab.AddComponent<GlobalMethod>();
        // The window opens under "004_Win_Complete", which is also where No opens the not-complete
        // window.
        return Open(prefab, "004_Win_Complete");
    }

    [Fact]
    public void ReviveSpendsDiamondsAndBringsTheRunnerBack()
    {
        Global.power = 0;
        Global.isOver = 1;
        RunScene();
        gameStartUI.Init.SetIsSave(true);
        GameObject.Find("Ren").GetComponent<Parkour>().pause();
        GameObject win = Resurgence();
        // Yes with 12 diamonds pays 10, leaving 2 on the server and the client. It closes the
        // window, sets power to 1, resumes time and clears isOver and WinScoringNum.
        Scene.Click(Button(win, "yes"));
        Host.Run(0.2f);
        Assert.Equal(2, (int)GameServer.Roles["run1"]["DiamondNum"]);
        Assert.Equal(2, Global.CurrentRole.DiamondNum);
        Assert.True(win == null);
        Assert.Equal(1, Global.power);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Global.isOver);
        Assert.Equal(0, Global.WinScoringNum);
        Scene.NoErrors();
    }

    [Fact]
    public void ReviveWithoutDiamondsGoesToBillingAndNoOpensNotComplete()
    {
        Global.power = 0;
        Global.CurrentRole.DiamondNum = 9;
        RunScene();
        GameObject win = Resurgence();
        // With 9 diamonds against a price of 10, tip 1 is shown and the price reads "10".
        Assert.True(Button(win, "tip1").activeSelf);
        Assert.Equal("10", Scene.Number(win.GetComponent<StringToNumimage>()));

        Scene.Click(Button(win, "yes"));
        // Yes without enough diamonds starts a billing call with a count of 1 and leaves the
        // diamonds at 9.
        Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".pay(PAYCODE_PLACEHOLDER, 1)"));
        Assert.Equal(9, Global.CurrentRole.DiamondNum);

        // No closes the revive window and opens "gameStart_003_Win_NoComplete" under
        // "004_Win_Complete".
        Scene.Click(Button(win, "no"));
        Assert.True(win == null);
        Assert.NotNull(GameObject.Find("004_Win_Complete").transform.FindChild("gameStart_003_Win_NoComplete(Clone)"));
        Scene.NoErrors();
    }

    [Fact]
    public void PreRunAnimationShowsATipAndItsChapterThenStartsTheRun()
    {
        Global.TipDictionary["T1"] = new UiTip { ID = "T1", Name = "Jump twice" };
        Global.TipDictionary["T2"] = new UiTip { ID = "T2", Name = "Slide" };
        // Level 3 should activate Animations[1] and play "V2.1".
        Global.noLevel = 3;
        GameObject root = Scene.Root("06gameAnimate");
        gameAnimationUI ui = root.AddComponent<gameAnimationUI>();
        ui.Animations = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            ui.Animations[i] = Scene.Child(root, "anim" + i);
            ui.Animations[i].AddComponent<SkeletonAnimation>();
            ui.Animations[i].SetActive(false);
        }
        ui.btnSkin = Scene.Child(root, "btn_skin");
        ui.TargeTransform = root.transform;
        ui.TipUiLabel = Scene.Child<UILabel>(root, "tip");
        root.AddComponent<GlobalMethod>();
        Scene.Start(root);
        Assert.Contains(ui.TipUiLabel.text, new[] { "Jump twice", "Slide" });
        Assert.True(ui.Animations[1].activeSelf);
        Assert.Contains("V2.1", AudioController.Played);

        // The run scene must not load by 0.5 s but must have loaded by 1.1 s.
        Host.Run(0.5f);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Host.Run(0.6f);
        Assert.Equal("014gameStart", Application.loadedLevelName);

        Application.loadedLevelName = string.Empty;
        // The skip button loads the run scene at once.
        Scene.Click(ui.btnSkin);
        Assert.Equal("014gameStart", Application.loadedLevelName);

        // Every tip comes up, the last one too.
        HashSet<string> tips = new HashSet<string>();
        // Each of 30 fresh copies picks a tip when it starts. Collecting both names shows that
        // neither tip, the last one included, is out of reach.
        for (int i = 0; i < 30; i++)
        {
            GameObject again = (GameObject)UnityEngine.Object.Instantiate(root);
            Host.Frame();
            tips.Add(again.GetComponent<gameAnimationUI>().TipUiLabel.text);
            UnityEngine.Object.Destroy(again);
        }
        Assert.Equal(2, tips.Count);
        Scene.NoErrors();
    }

    [Fact]
    public void NewPreRunAnimationPlaysTheChapterAndLoadsTheRunWhenItEnds()
    {
        Global.noLevel = 6;
        GameObject root = Scene.Root("06gameAnimate");
        GameObject skin = Scene.Child(root, "btn_skin");
        AnimationManager manager = root.AddComponent<AnimationManager>();
        // Only slot 13 is filled; level 6 must pick that slot, activate it and play "V2.1".
        manager.Animations = new GameObject[17];
        manager.Animations[13] = Scene.Child(root, "V2");
        manager.Animations[13].AddComponent<SkeletonAnimation>();
        manager.Animations[13].SetActive(false);
        root.AddComponent<playNewAnimation>();
        Scene.Start(root);
        Assert.True(manager.Animations[13].activeSelf);
        Assert.Contains("V2.1", AudioController.Played);
        Assert.Equal(string.Empty, Application.loadedLevelName);

        // When the animation ends after a second, the run scene loads, the skip button is hidden
        // and targetObj is cleared.
        Host.Run(1f);
        Assert.Equal("014gameStart", Application.loadedLevelName);
        Assert.False(skin.activeSelf);
        Assert.Null(manager.targetObj);
        Scene.NoErrors();
    }
}
