/*
 * Drives the sign-in loader scene, the ad banner and the game-server client through an in-process
 * scene host and fake server. The tests check what ends up in Global, PlayerPrefs and the server's
 * stored users and roles. Call turns a callback-style server method into a plain return value.
 * StartLoader builds the loader hierarchy and lets the host run it. Relaunch seeds server-side
 * challenges and saved prefs before starting the loader again, so a returning player can be
 * tested.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Sign-in loader, ad banner, and the server-call rules they rest on.
public class SignInTests
{
    /// <summary>
    /// Set by each StartLoader call and read by the tests afterwards, so it always refers to the
    /// most recently built loader.
    /// </summary>
    loadingUI mLoader;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a reset scene and a
    /// freshly started server.
    /// </summary>
    public SignInTests()
    {
        Scene.Reset();
        Scene.StartServer();
    }

    /// <summary>
    /// Hands the server method a callback that stores the reply and sets a flag, then runs one host
    /// frame so the reply can arrive. The assert means a null result is a null reply, never a
    /// callback that did not fire.
    /// </summary>
    static T Call<T>(Action<Action<T>> call) where T : class
    {
        T reply = null;
        bool called = false;
        call(r => { reply = r; called = true; });
        Host.Frame();
        Assert.True(called);
        return reply;
    }

    // The loader scene as the example builds it.
    void StartLoader()
    {
        // Removing the bundle folder forces the first launch to write Atlas4.u32 again; otherwise
        // the File.Exists check could pass on a leftover file.
        if (Directory.Exists("Assetbundles"))
        {
            Directory.Delete("Assetbundles", true);
        }
        GameObject root = Scene.Root("UI Root");
        GameObject camera = Scene.Child(root, "Main Camera2");
        camera.AddComponent<gunshiTest>();
        GlobalMethod server = camera.AddComponent<GlobalMethod>();
        GameObject music = Scene.Child(root, "MusicManager");
        music.AddComponent<GlobalMethod>();
        music.AddComponent<updatePower>();
        Scene.Child<DownloadUpdatePanelScript>(root, "DownloadUpdatePanel");
        mLoader = Scene.Child<loadingUI>(root, "loadingUI");
        mLoader.TargeTransform = root.transform;
        mLoader.CustomTextAsset = new TextAsset("<ROOT />");
        mLoader.MyGlobalMethod = server;
        mLoader.inputObj = Scene.Child(root, "NameEntry");
        mLoader.nameInput = Scene.Child<UIInput>(mLoader.inputObj, "NameInput");
        mLoader.btnYes = Scene.Child(mLoader.inputObj, "BtnYes");
        mLoader.randomBtn = Scene.Child(mLoader.inputObj, "BtnRandom");
        // The name entry starts hidden, so an active name entry later proves the loader opened it.
        mLoader.inputObj.SetActive(false);
        mLoader.MUiSlider = Scene.Child<UISlider>(root, "LoadingSlider");
        mLoader.MUiSlider.gameObject.AddComponent<LoadingProgressBar>();
        mLoader.MUiSlider.gameObject.SetActive(false);
        mLoader.SectionUiSlider = Scene.Child<UISlider>(root, "SectionSlider");
        mLoader.SectionUiSlider.gameObject.AddComponent<LoadingProgressBar>();
        Scene.Start(root);
        Host.Run(5);
    }

    [Fact]
    public void FirstLaunchLoadsTablesAndCreatesTheRoleFromARandomName()
    {
        StartLoader();
        Assert.Equal(24, Global.Customs.Count);
        Assert.Equal(4, Global.Levels.Count);
        Assert.Equal(10, Global.Fashions.Count);
        Assert.Equal("30000824934006", Global.Gifts["41"].YdmmId);
        Assert.Equal(new[] { 1001, 1003 }, Global.Gifts["41"].Equips);
        Assert.Equal("runner_v2.u32", Global.NewVersion);
        Assert.True(Global.isUpDateNoti);
        Assert.StartsWith("Welcome back", Global.Noti);
        Assert.Equal("Atlas4", Global.LevelCustomAtlases["4"].name);
        Assert.True(File.Exists("Assetbundles/Atlas4.u32"));
        Assert.True(mLoader.inputObj.activeSelf);
        Assert.InRange(mLoader.SectionUiSlider.sliderValue, 0.89f, 0.91f);

        // Clicking yes before any name is picked must only open window 0.
        Scene.Click(mLoader.btnYes);
        Assert.Equal(new[] { 0 }, WindowConstans.windowList);

        Scene.Click(mLoader.randomBtn);
        string name = mLoader.nameInput.text;
        // A random name must begin with one of the entries in RoleNames["f_nmList"].
        Assert.Contains(Global.RoleNames["f_nmList"], f => name.StartsWith(f));
        Scene.Click(mLoader.btnYes);
        // One more frame lets the role-creation reply arrive before the role is checked.
        Host.Frame();
        Assert.Equal(name, Global.CurrentRole.name);
        Assert.Equal("005buyAction", Application.loadedLevelName);
        Assert.Equal(Global.myUser.name, PlayerPrefs.GetString("account"));
        Assert.Equal(Global.CurrentRole._id, (string)GameServer.Users[Global.myUser.name]["RoleList"]["1"]);

        // A run spends power: the new player's timer shows the countdown and refills it.
        Role role = Global.CurrentRole;
        // Power is set both locally and on the server so the two agree when the timer reads them.
        role.power = 4;
        GameServer.Roles[role._id]["power"] = 4;
        Host.Frame();
        Assert.Matches("^(09:5[0-9]|10:00)$", Global.DaoShuShiJian);
        // With PowerSeconds at 1 and more than a second of real time slept, a refill falls due
        // within the short run, taking power from 4 to 5.
        GameObject.Find("MusicManager").GetComponent<updatePower>().PowerSeconds = 1;
        System.Threading.Thread.Sleep(1100);
        Host.Run(0.2f);
        Assert.Equal(5, Global.CurrentRole.power);

        // Relaunching with the LastTime this session saved.
        Relaunch(role, PlayerPrefs.GetString("LastTime"));
        // The challenge begun 13 h ago is closed with EndScore 1.
        Assert.Equal(1, Global.CurrentRole.CompleteChallengeList["c13"].EndScore);

        // The loader scene entered again, with the tables still in Global, loads them again.
        Host.Reset();
        StartLoader();
        Assert.True(mLoader.inputObj.activeSelf);
        Scene.NoErrors();
    }

    // Adds challenges begun 13 h and 1 h ago to the saved role, then launches again with its account.
    void Relaunch(Role role, string lastTime)
    {
        foreach (int hours in new[] { 13, 1 })
        {
            // Keys end up as "c13" and "c1", each holding a challenge begun that many hours ago.
            ChallengeOp op = new ChallengeOp { BeginId = role._id, EndId = "rival", BeginScore = 900, BeginTime = DateTime.Now.AddHours(-hours) };
            GameServer.Roles[role._id]["CompleteChallengeList"]["c" + hours] = JObject.FromObject(op);
        }
        // The prefs are written after the reset and before StartLoader, so the loader reads this
        // account and the firstloading flag.
        Scene.Reset();
        PlayerPrefs.SetString("account", role.owner);
        PlayerPrefs.SetInt("firstloading", 1);
        PlayerPrefs.SetString("LastTime", lastTime);
        StartLoader();
    }

    [Fact]
    public void LaterLaunchLoadsTheRoleClosesOldChallengesAndCountsPower()
    {
        GlobalMethod server = new GameObject("Main Camera2").AddComponent<GlobalMethod>();
        // An empty name makes createCountAuto create a new user.
        Global.myUser = Call<User>(c => server.createCountAuto(string.Empty, c));
        Role role = Call<Role>(c => server.createRole("Back" + Global.myUser.name, c));
        Global.myUser.RoleList["1"] = role._id;
        Call<string>(c => server.SaveUser(Global.myUser, c));
        GameServer.Roles[role._id]["power"] = 2;
        // The server holds power 2 and LastTime is 25 minutes back. Both are set so that
        // relaunching raises stored power to 4 and leaves a countdown between 04:00 and 05:59.
        Relaunch(role, DateTime.Now.AddMinutes(-25).Ticks.ToString());

        Assert.Equal("03mainView", Application.loadedLevelName);
        Assert.False(mLoader.inputObj.activeSelf);
        Assert.Equal(role.name, Global.CurrentRole.name);
        Assert.Equal(1, Global.CurrentRole.CompleteChallengeList["c13"].EndScore);
        // The challenge begun 1 h ago stays open, with EndScore 0.
        Assert.Equal(0, Global.CurrentRole.CompleteChallengeList["c1"].EndScore);
        Assert.Equal(4, (int)GameServer.Roles[role._id]["power"]);
        Assert.Matches("^0[45]:[0-5][0-9]$", Global.DaoShuShiJian);
        Scene.NoErrors();
    }

    [Fact]
    public void AdBannerShowsTheImageTheAdConfigNames()
    {
        GameObject banner = new GameObject("Banner");
        banner.AddComponent<Renderer>();
        GameObject root = Scene.Root("AdPanel");
        root.AddComponent<GlobalMethod>();
        SendWWW ad = root.AddComponent<SendWWW>();
        ad.adGameObject = banner;
        Scene.Start(root);

        // Ad "1" should put the bytes of data/ads/1.png onto the banner's texture.
        ad.BeginWWW("1");
        Host.Run(0.2f);
        string ads = Path.Combine(AppContext.BaseDirectory, "data/ads/");
        byte[] image = File.ReadAllBytes(ads + "1.png");
        Assert.Equal(image, ((Texture2D)banner.renderer.material.mainTexture).data);

        // An image that fails to download, or no ad config, leaves the banner as it is.
        File.Copy(ads + "1.png", ads + "9.png", true);
        // 9.png exists when ad "9" is requested but is deleted right after, so its download fails.
        // Ad "2" has no config, and the banner keeps ad 1's image.
        ad.BeginWWW("9");
        File.Delete(ads + "9.png");
        ad.BeginWWW("2");
        Host.Run(0.2f);
        Assert.Equal(image, ((Texture2D)banner.renderer.material.mainTexture).data);
        Scene.NoErrors();
    }

    [Fact]
    public void ServerCallsHandTheReplyOrNullWhenTheCallCannotBeDone()
    {
        GlobalMethod server = new GameObject("Main Camera2").AddComponent<GlobalMethod>();
        Global.myUser = Call<User>(c => server.createCountAuto(string.Empty, c));
        Global.CurrentRole = Call<Role>(c => server.createRole("Rule" + Global.myUser.name, c));
        Role role = Global.CurrentRole;

        // A role name that is already taken, an unknown role id and a purchase with no gold each
        // give a null reply.
        Assert.Null(Call<Role>(c => server.createRole(role.name, c)));
        Assert.Null(Call<Role>(c => server.LoadRoleById("nobody", c)));
        Assert.Null(Call<Role>(c => server.Cost("1001", c)));
        Call<Role>(c => server.SaveGold(new SaveGoldConfig { RoleId = role._id, Num = 1500 }, c));
        // After saving 1500 gold, buying "1001" leaves 500, so the item costs 1000.
        Role bought = Call<Role>(c => server.Cost("1001", c));
        Assert.Equal(500, bought.money);
        Assert.True(bought.Entitys.ContainsKey("1001"));

        // Nothing answers on port 1, so the account call fails and returns null.
        Global.ServerSource = "http://127.0.0.1:1/";
        Assert.Null(Call<User>(c => server.createCountAuto(Global.myUser.name, c)));
        Scene.NoErrors();
    }
}
