using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State shared by every scene: the server tables, the signed-in user and role, the run in
/// progress and the settings.
/// </summary>
public static class Global
{
    #region Settings

    // The game server's base URL.
    public static string ServerSource = "http://127.0.0.1:8000/";

    public static string SectionXmlSource
    {
        get { return ServerSource + "tables.xml"; }
    }

    public static string NotiSource
    {
        get { return ServerSource + "noti.txt"; }
    }

    // Id of this build's row in the "package" table, and the package it ships as.
    public static string PackageId = "1";
    public static string DefaultPackageName = "runner_v1.apk";

    // One entry per story stage, in the order of Global.noLevel: three chapters of six.
    public static string[] strLevels =
    {
        "1-1", "1-2", "1-3", "1-4", "1-5", "1-6",
        "2-1", "2-2", "2-3", "2-4", "2-5", "2-6",
        "3-1", "3-2", "3-3", "3-4", "3-5", "3-6"
    };

    // Touch halves instead of the on-screen left/right buttons.
    public static bool showKeys;

    #endregion

    #region Tables

    public static Dictionary<string, UiCustom> Customs = new Dictionary<string, UiCustom>();
    public static Dictionary<string, UiLevel> Levels = new Dictionary<string, UiLevel>();
    public static Dictionary<string, UiFashion> Fashions = new Dictionary<string, UiFashion>();
    public static Dictionary<string, UiHelp> Helps = new Dictionary<string, UiHelp>();
    public static Dictionary<string, UiAchievement> Achievements = new Dictionary<string, UiAchievement>();
    public static Dictionary<string, UiAction> Actions = new Dictionary<string, UiAction>();
    public static Dictionary<string, UiLottery> Lotteries = new Dictionary<string, UiLottery>();
    public static Dictionary<string, UiGift> Gifts = new Dictionary<string, UiGift>();
    public static Dictionary<string, UiMission> Missions = new Dictionary<string, UiMission>();
    public static Dictionary<string, UiTip> TipDictionary = new Dictionary<string, UiTip>();

    // "l_nmList", "c_nmList", "f_nmList": the parts random names are made of.
    public static Dictionary<string, List<string>> RoleNames = new Dictionary<string, List<string>>();

    // Atlas bundles of the chapters above 3, side by side with their chapter numbers.
    public static List<string> UiAtlasNameList = new List<string>();
    public static List<string> UiAtlasLevelList = new List<string>();

    // Chapter number to its loaded atlas.
    public static Dictionary<string, UIAtlas> LevelCustomAtlases = new Dictionary<string, UIAtlas>();

    // Package name from the "package" table, the notice text, and the package to update to.
    public static string PackageName;
    public static string Noti;
    public static string NewVersion;
    public static bool isUpDateNoti;

    #endregion

    #region Account and roles

    public static User myUser;
    public static Role CurrentRole;
    public static List<Role> RoleList = new List<Role>();

    // The top ten by role id, and the challengers by ranking.
    public static Dictionary<string, Role> TenRoles = new Dictionary<string, Role>();
    public static Dictionary<int, Role> returnRoles = new Dictionary<int, Role>();

    // The challenge being played, its rival, and whether the lists above need fetching again.
    public static ChallengeOp beginChallenge;
    public static string challengeRoleId;
    public static bool canUpdateChallengeList = true;

    // 0 until the first run is over.
    public static int LoadOnce;
    public static int FirstClickShopBtn;

    // Pay codes of the gift packs had, each followed by '_'.
    public static string HaveGiftNum = string.Empty;

    // The gift pack being bought: what it credits and its outfits.
    public static int NewDiamond;
    public static int NewGold;
    public static List<int> GiftFashionId = new List<int>();
    public static string BuySuccess = string.Empty;

    // Stamina countdown text.
    public static string DaoShuShiJian = string.Empty;

    #endregion

    #region Outfits

    // Outfit type to the outfit worn.
    public static Dictionary<string, UiFashion> HaveFashions = new Dictionary<string, UiFashion>();

    // Outfit type to its animation prefab: the shop's preview ones and the worn ones.
    public static Dictionary<string, GameObject> AnimationPrefabInShop = new Dictionary<string, GameObject>();
    public static Dictionary<string, GameObject> AnimationPrefabsInScene = new Dictionary<string, GameObject>();

    // The outfit previewed in the shop and whether the preview shows it on.
    public static string currentFashionDressId;
    public static bool fashionDress;

    public static int goldBuff;
    public static int lifeBuff;
    public static int slowBuff;
    public static int speedBuff;

    public static bool isHat;
    public static bool isTie;
    public static bool isClothes;
    public static bool isShoes;
    public static bool isUmbrella;

    #endregion

    #region Stage and run

    public static int gameStyle = GameStyle.STORY;

    // Chapter, story stage (99 on the first run, -1 in a challenge) and the stage's custom id.
    public static int levels = 1;
    public static int noLevel;
    public static string customId = "11101";
    public static string SceneName;
    public static string LevelName;

    // Scene bundle of the chapter picked.
    public static string AssetName;

    // The window the main view shows now.
    public static GameObject CurrentViewGo;

    // Reopen the chapter or stage picker when the main view comes back.
    public static bool returnLevel;
    public static bool returnCustom;

    // Results of the run just ended.
    public static int playingGold;
    public static int RewardGold;
    public static int starNum;
    public static int power;
    public static float distance;
    public static int ActionCompleteNum;
    public static int isOver;

    // Results saved and ready for the scoring window's buttons.
    public static int WinScoringNum;

    #endregion

    /// <summary>
    /// What a challenge is worth for a role at myRanking against one at challengeRanking (1 is the
    /// top): beating a rival ranked above earns more, losing to one ranked below costs more.
    /// </summary>
    public static Scores returnScore(int myRanking, int challengeRanking)
    {
        const int baseScore = 30;
        const int minScore = 10;
        const int maxScore = 50;
        int gap = myRanking - challengeRanking;
        int win = Math.Max(minScore, Math.Min(maxScore, baseScore + gap));
        int lose = Math.Max(minScore, Math.Min(maxScore, baseScore - gap));
        return new Scores { WinScore = win, LoseScore = -lose };
    }
}
