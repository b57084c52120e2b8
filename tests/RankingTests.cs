/*
 * Tests for ranking rows, top-ten rows, challenge rows, the mission list, a help page and an
 * asset-bundle check. Each test builds a small object tree with the Scene helpers, wires the
 * fields a component reads, and calls Scene.Start so the component's start-up code runs with those
 * fields set. The tests then check what the component wrote into labels, sprites and the shared
 * Global and GameServer state. The constructor runs before every test and installs the current
 * role that challenge rows and mission claims read and change.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Ranking rows, challenge rows, missions, help page, resource loader check.
public class RankingTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test. Scene.Reset clears
    /// what an earlier test left behind. The role's name "Me" and score 120 reappear on the "my"
    /// side of challenge rows.
    /// </summary>
    public RankingTests()
    {
        Scene.Reset();
        Global.CurrentRole = new Role { _id = "me", owner = "u1", name = "Me", Score = 120 };
    }

    static GameObject Crown(GameObject row)
    {
        // The crown object is named "huangguan" and carries a SkeletonAnimation. Tests read its
        // activeSelf to tell whether the crown is shown.
        GameObject crown = Scene.Child(row, "huangguan");
        crown.AddComponent<SkeletonAnimation>();
        return crown;
    }

    static RankingManager RankingRow(int ranking)
    {
        // Every field must be assigned before Scene.Start, because the row reads them as it
        // starts. The role is applied afterwards with SetRoleConfig, and its rankings value alone
        // decides between crown and number.
        GameObject row = Scene.Root("row");
        RankingManager r = row.AddComponent<RankingManager>();
        r.NameUiLabel = Scene.Child<UILabel>(row, "name");
        r.RankingUiLabel = Scene.Child<UILabel>(row, "ranking");
        r.ScoreUiLabel = Scene.Child<UILabel>(row, "score");
        r.MUiSprite = Scene.Child<UISprite>(row, "crown");
        r.Huangguan = Crown(row);
        // The score is drawn as digit images rather than label text, so tests read it back with
        // Scene.Number, for example "950".
        r.mStringToNumimage = Scene.Digits(Scene.Child(row, "number"));
        Scene.Start(row);
        r.SetRoleConfig(new Role { name = "Ann", Score = 950, rankings = ranking });
        return r;
    }

    // The top-ten row is named "<prefix>_<place from 0>_<role id>".
    static UILabel[] FirstTenRow(int sortId)
    {
        // The row finds its role by the id at the end of its own name, so the role must already be
        // in TenRoles under "r7".
        Global.TenRoles["r7"] = new Role { _id = "r7", name = "Bo", Score = 880 };
        // With sortId 0 the name is "first_0_r7", which is shown as place 1.
        GameObject row = Scene.Root("first_" + sortId + "_r7");
        FirstTenManager f = row.AddComponent<FirstTenManager>();
        f.MUiSprite = Scene.Child<UISprite>(row, "crown");
        // Tests index these labels in this order: 0 is the name, 1 is the score, 2 is the place.
        f.MUiLabels = new[] { Scene.Child<UILabel>(row, "name"), Scene.Child<UILabel>(row, "score"), Scene.Child<UILabel>(row, "place") };
        f.Huangguan = Crown(row);
        Scene.Start(row);
        return f.MUiLabels;
    }

    [Fact]
    public void RankingRowsShowNameScoreAndPlace()
    {
        RankingManager r = RankingRow(5);
        Assert.Equal("Ann", r.NameUiLabel.text);
        Assert.Equal("950", Scene.Number(r.mStringToNumimage));

        UILabel[] labels = FirstTenRow(0);
        Assert.Equal("Bo", labels[0].text);
        Assert.Equal("880", labels[1].text);
        Scene.NoErrors();
    }

    // Places 1 to 3 show their crown and no number; lower places the number and no crown.
    [Theory]
    [InlineData(1, "golden-crown")]
    [InlineData(2, "silver-crown")]
    [InlineData(3, "bronze-crown")]
    [InlineData(4, null)]
    public void CrownOrNumberRule(int place, string crown)
    {
        RankingManager r = RankingRow(place);
        // A crown counts as shown only when the sprite is enabled and the huangguan object is
        // active.
        Assert.Equal(crown != null, r.MUiSprite.enabled && r.Huangguan.activeSelf);
        Assert.Equal(crown == null, r.RankingUiLabel.enabled);
        // One assertion covers both cases: for place 4 it compares the label text with "4", and
        // for places 1 to 3 it compares the sprite name with the expected crown.
        Assert.Equal(crown == null ? "4" : crown, crown == null ? r.RankingUiLabel.text : r.MUiSprite.spriteName);

        // FirstTenRow takes a place counted from 0, so place 4 becomes sortId 3, and the row name
        // "first_3_r7" must still display "4".
        UILabel[] labels = FirstTenRow(place - 1);
        // FirstTenRow returns only labels, so the crown sprite is reached through the name label's
        // parent row.
        UISprite sprite = labels[0].transform.parent.FindChild("crown").GetComponent<UISprite>();
        Assert.Equal(crown != null, sprite.gameObject.activeSelf);
        // Top-ten rows hide the place by deactivating the label's object, whereas ranking rows
        // only disable the label component.
        Assert.Equal(crown == null, labels[2].gameObject.activeSelf);
        Assert.Equal(crown == null ? "4" : crown, crown == null ? labels[2].text : sprite.spriteName);
    }

    static UILabel[] Labels(GameObject row, string side)
    {
        // Each side has four labels: name, run score, points and result mark. Each is prefilled
        // with "?", so a label the row never writes still reads "?".
        UILabel[] labels = new UILabel[4];
        for (int i = 0; i < 4; i++)
        {
            labels[i] = Scene.Child<UILabel>(row, side + i);
            labels[i].text = "?";
        }
        return labels;
    }

    static playerPrefab ChallengeRow(string id, ChallengeOp op)
    {
        // The challenge is stored under the same id that names the row, and the row looks up its
        // own challenge by that name.
        Global.CurrentRole.CompleteChallengeList[id] = op;
        GameObject row = Scene.Root(id);
        playerPrefab p = row.AddComponent<playerPrefab>();
        p.StartBtn = Scene.Child(row, "start");
        p.MyUiLabels = Labels(row, "my");
        p.ChallengeUiLabels = Labels(row, "rival");
        Scene.Start(row);
        return p;
    }

    [Fact]
    public void ChallengeRowsShowBothSidesAndStartTheirOwnChallenge()
    {
        // c1 is also put in the accepted list so the test can later check that starting c1 removes
        // it.
        Global.CurrentRole.AcceptedChallengeList["c1"] = "x";
        // In c1 the rival "r2" began and "me" is the end side, so only the rival side has run. In
        // c2 "me" began with 500 and "Di" answered with 400.
        playerPrefab open = ChallengeRow("c1", new ChallengeOp { BeginId = "r2", BeginName = "Cy", BeginScore = 640, BeginIntegral = 75, EndId = "me", SenceNum = 3 });
        playerPrefab done = ChallengeRow("c2", new ChallengeOp { BeginId = "me", BeginScore = 500, EndName = "Di", EndScore = 400, EndIntegral = 90, SenceNum = 2 });
        // Trace for c2: the "my" side shows the current role's name "Me", the run score 500, the
        // role's score 120, and the win mark, because 500 beats 400.
        Assert.Equal(new[] { "Me", "500", "120", "胜" }, System.Array.ConvertAll(done.MyUiLabels, l => l.text));
        Assert.Equal(new[] { "Di", "400", "90", "" }, System.Array.ConvertAll(done.ChallengeUiLabels, l => l.text));
        Assert.Equal("Cy 640", open.ChallengeUiLabels[0].text + " " + open.ChallengeUiLabels[1].text);

        // A standalone row carrying onClickChallenge: one frame is enough for its start-up code to
        // set the sprite on the button's image.
        GameObject row = new GameObject("challenger");
        GameObject button = Scene.Child(row, "btn");
        button.AddComponent<UIEventListener>();
        Scene.Child<UISprite>(button, "image");
        row.AddComponent<onClickChallenge>();
        Host.Frame();
        Assert.Equal("22challengeState", button.GetComponentInChildren<UISprite>().spriteName);

        // Starting c1 sets challenge style 3 and level -1, records "c1", and builds the scene name
        // from SenceNum 3 as "Parkour3.PK". It then drops c1 from the accepted list and loads
        // "06gameAnimate".
        Scene.Click(open.StartBtn);
        Assert.Equal(3, Global.gameStyle);
        Assert.Equal(-1, Global.noLevel);
        Assert.Equal("c1", Global.challengeRoleId);
        Assert.Equal("Parkour3.PK", Global.SceneName);
        Assert.False(Global.CurrentRole.AcceptedChallengeList.ContainsKey("c1"));
        Assert.Equal("06gameAnimate", Application.loadedLevelName);
        Scene.NoErrors();
    }

    // Marks once both sides have run; the start button only while my side has not.
    [Theory]
    [InlineData(500, 400, "胜", "", true)]
    [InlineData(300, 400, "", "胜", true)]
    [InlineData(400, 400, "平", "平", true)]
    [InlineData(400, 0, "?", "?", true)]
    [InlineData(0, 400, "?", "?", false)]
    public void ChallengeResultMarks(int mine, int theirs, string myMark, string theirMark, bool shown)
    {
        // Only the two scores are set, and a score of 0 counts as a side that has not run. For
        // example, 400 against 0 shows both mark labels with "?" still in them and hides the start
        // button. Equal scores put the draw mark on both sides.
        playerPrefab p = ChallengeRow("c", new ChallengeOp { BeginId = "me", BeginScore = mine, EndScore = theirs });
        Assert.Equal(myMark, p.MyUiLabels[3].text);
        Assert.Equal(theirMark, p.ChallengeUiLabels[3].text);
        Assert.Equal(shown, p.MyUiLabels[3].gameObject.activeSelf && p.ChallengeUiLabels[3].gameObject.activeSelf);
        Assert.Equal(!shown, p.StartBtn.activeSelf);
    }

    GameObject MissionScene()
    {
        // Two missions mean the grid should end up with two rows, M1 first, then M2.
        Global.Missions["M1"] = new UiMission { ID = "M1", Name = "Run 1000 m", Gold = "500", Diamond = "5" };
        Global.Missions["M2"] = new UiMission { ID = "M2", Name = "Jump 50 times", Gold = "800", Diamond = "0" };
        GameObject root = Scene.Root("UI_Script_Control");
        root.AddComponent<GlobalMethod>();
        missionInterface mi = root.AddComponent<missionInterface>();
        mi.ContentTransform = Scene.Child(root, "content").transform;
        mi.backBtn = Scene.Child(root, "back");
        GameObject row = Scene.Prefab("mission");
        missionManager m = row.AddComponent<missionManager>();
        m.GoldStringToNumimage = Scene.Digits(Scene.Child(row, "gold"));
        m.DiamondStringToNumimage = Scene.Digits(Scene.Child(row, "diamond"));
        m.btn = Scene.Child<UIButton>(row, "get").gameObject;
        m.MUiSprite = Scene.Child<UISprite>(row, "icon");
        // The icon starts disabled so that the later assertion proves the mission row enables it.
        m.MUiSprite.enabled = false;
        m.missionContent = Scene.Child<UILabel>(row, "content");
        // MissionControl fills ParentGrid with one copy of the row prefab per mission. The half
        // second of run time lets that finish before the grid is returned.
        MissionControl control = root.AddComponent<MissionControl>();
        control.prefab = row;
        control.ParentGrid = Scene.Child<UIGrid>(mi.ContentTransform.gameObject, "grid");
        Scene.Start(root);
        Host.Run(0.5f);
        return control.ParentGrid.gameObject;
    }

    [Fact]
    public void MissionsShowARowPerMissionWithItsRewardsAndClaimingSavesThem()
    {
        // The server holds role "mission1" with 3 diamonds and 100 gold, so the rewards can be
        // traced in the saved values.
        Scene.ServerRole(new Role { _id = "mission1", owner = "u2", DiamondNum = 3, money = 100 });
        GameObject grid = MissionScene();
        Assert.Equal(2, grid.transform.childCount);
        missionManager second = grid.transform.GetChild(1).GetComponent<missionManager>();
        Assert.Equal("M2", second.name);
        // The second row sits 200 units along x from the grid origin.
        Assert.Equal(200f, second.transform.localPosition.x);
        Assert.Equal("Jump 50 times", second.missionContent.text);
        Assert.Equal("800", Scene.Number(second.GoldStringToNumimage));
        Assert.Equal("0", Scene.Number(second.DiamondStringToNumimage));
        Assert.True(second.MUiSprite.enabled);

        GameObject get = grid.transform.GetChild(0).GetComponent<missionManager>().btn;
        Scene.Click(get);
        // The second click must not pay twice: M1's rewards are counted once, giving 3 + 5 = 8
        // diamonds and 100 + 500 = 600 gold, and the button ends up disabled.
        Scene.Click(get);
        Host.Run(0.2f);
        Assert.False(get.GetComponent<UIButton>().isEnabled);
        Assert.Equal(8, (int)GameServer.Roles["mission1"]["DiamondNum"]);
        Assert.Equal(600, (int)GameServer.Roles["mission1"]["money"]);
        Assert.Equal(600, Global.CurrentRole.money);

        // The back button is found by its name and returns to "015systemInterface".
        Scene.Click(GameObject.Find("back"));
        Assert.Equal("015systemInterface", Application.loadedLevelName);
        Scene.NoErrors();
    }

    [Fact]
    public void HelpPageShowsItsSprite()
    {
        Global.Helps["H2"] = new UiHelp { ID = "H2", AtlasName = "helpAtlas", SpriteName = "help02" };
        GameObject page = Scene.Root("H2");
        UISprite sprite = Scene.Child<UISprite>(page, "001_win");
        sprite.atlas = Scene.Child<UIAtlas>(page, "atlas");
        // HelpManager looks up Global.Helps by the page's name, "H2", and sets the sprite and
        // atlas of the "001_win" child from that entry.
        page.AddComponent<HelpManager>();
        Scene.Start(page);
        Assert.Equal("help02", sprite.spriteName);
        Assert.Equal("helpAtlas", sprite.atlas.name);
    }

    // The placeholder bundle is Res/Resources/UI/Day/dayAtlas.unity3d, which the game copies beside the
    // "Game_Data" folder the test runs in (the root is dataPath + "/../Res/").
    [Fact]
    public void ResourceCheckPutsTheDayAtlasOnTheSprite()
    {
        string before = Directory.GetCurrentDirectory();
        // The working directory is moved into a freshly created "Game_Data" folder. The finally
        // block restores it even if a step throws, so later tests do not resolve paths from the
        // wrong folder.
        Directory.SetCurrentDirectory(Directory.CreateDirectory("Game_Data").FullName);
        try
        {
            GameObject root = Scene.Root("scene");
            Scene.Child<ResManager>(root, "ResManager");
            AssetBundleNew check = root.AddComponent<AssetBundleNew>();
            check.MUiSprite = Scene.Child<UISprite>(root, "sprite");
            Scene.Start(root);
            // Pressing the button with this label starts the check. The 0.2 s run lets the load
            // complete while still inside the switched directory.
            Host.PressButton("测试ResManagerDay");
            Host.Run(0.2f);
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
        }
        UISprite sprite = GameObject.Find("sprite").GetComponent<UISprite>();
        Assert.Equal("dayAtlas", sprite.atlas.name);
        Assert.Equal("win", sprite.spriteName);
        // Once the atlas has been applied, ResManager holds no LoadHelper.
        Assert.Null(GameObject.Find("ResManager").GetComponent<LoadHelper>());
        Scene.NoErrors();
    }
}
