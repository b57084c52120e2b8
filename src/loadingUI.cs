/*
 * Runs the startup loading screen: it downloads the server configuration XML, fills the shared
 * Global tables from it, fetches the UI atlases that levels need, then signs the player in and
 * opens the first game scene. Start runs GetNoti, which first waits for DownXmlFromServer and
 * ReadServerXML and then checks the notice feed. The atlas chain of DownLoadAtlas, LoadSceneAction
 * and LoadAtlas ends by setting sectionState to -1, which ReadServerXML also does directly when no
 * atlas is needed. Update watches sectionState and on -1 calls createCountAuto once; its callback
 * either loads the stored role or shows the name input for createRole. Each successful role path
 * ends by loading "005buyAction" on a first load or "03mainView" otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using UnityEngine;

public class loadingUI : MonoBehaviour
{
    private gunshiTest mGunshiTest;
    /// <summary>
    /// Step marker read by Update: -1 asks for account sign-in, 1 tracks section download progress,
    /// and 0 does nothing. Update sets it back to 0 before calling createCountAuto, so the call
    /// runs once instead of every frame.
    /// </summary>
    private int sectionState;
    private string sectionName;
    //----------------------------------------------------------
    private DownloadUpdatePanelScript mDownloadUpdatePanelScript;
    /// <summary>
    /// Package name that GetNoti compares with the "NotiData" value stored in PlayerPrefs.
    /// </summary>
    private string newData;
    public Transform TargeTransform;
    public TextAsset CustomTextAsset;
    public GameObject inputObj;
    public UIInput nameInput;
    public GameObject btnYes;
    public GameObject randomBtn;
    public GlobalMethod MyGlobalMethod;
    /// <summary>
    /// Account name read in Awake, or empty when none is stored. In that case SaveAccountToText
    /// stores the signed-in user's name so the next launch passes it to createCountAuto.
    /// </summary>
    private string account;
    string mmStr = "30";
    int mmScore = 2000;
    int mScore = 600000;
    /// <summary>
    /// Extension added to each atlas name, both for the download request and for the local bundle
    /// file that LoadAtlas opens.
    /// </summary>
    string suffix = ".u32";
    float mTimer;
    /// <summary>
    /// Set while a createRole request is pending so more taps on the yes button send nothing; only
    /// a failed creation clears it.
    /// </summary>
    bool isClick;
    public UISlider MUiSlider;
    public UISlider SectionUiSlider;
    /// <summary>
    /// Progress from 0 to 1 that Update copies to SectionUiSlider while sectionState is 1.
    /// </summary>
    private float sectionDownLoadProgress = 0;

    /// <summary>
    /// Level and custom configuration XML, cached in PlayerPrefs under "LevelCustomConfig" and
    /// seeded from CustomTextAsset on the first run.
    /// </summary>
    private string LevelCustomConfig;
    string XmlFromServer;
    /// <summary>
    /// count is the number of atlas names to fetch and index is the one being fetched; both are
    /// shared between DownLoadAtlas and LoadSceneAction.
    /// </summary>
    int count;
    int index;
    UIAtlas mAtlas;
    private int challengeCount;
    /// <summary>
    /// Challenges still marked EndScore 0, collected by CompareChallengeList.
    /// </summary>
    private List<ChallengeOp> noChallengeOps = new List<ChallengeOp>();

    void Awake()
    {
        mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
        // An empty account here makes SaveAccountToText write the user name after sign-in.
        account = PlayerPrefs.HasKey("account") == false ? string.Empty : PlayerPrefs.GetString("account");

        // On the first run the bundled CustomTextAsset becomes the cached config. Later runs read
        // the cache, which DownLoadCustomXMLFromServer may have replaced with server text.
        if (!PlayerPrefs.HasKey("LevelCustomConfig"))
        {
            LevelCustomConfig = CustomTextAsset.text;
            PlayerPrefs.SetString("LevelCustomConfig", LevelCustomConfig);
        }
        else
        {
            LevelCustomConfig = PlayerPrefs.GetString("LevelCustomConfig");
        }
        if (!PlayerPrefs.HasKey("firstloading"))
        {
            Global.LoadOnce = 0;
            PlayerPrefs.SetInt("firstloading", 0);
        }
        else
        {
            // LoadOnce is 1 only when the stored value is exactly 1; any other stored number
            // counts as a first load, which sends role loading to "005buyAction".
            Global.LoadOnce = PlayerPrefs.GetInt("firstloading").Equals(1) ? 1 : 0;
        }
        if (!PlayerPrefs.HasKey("continuous"))
        {
            PlayerPrefs.SetInt("continuous", 0);
        }
        if (!PlayerPrefs.HasKey("firstClickShopBtn"))
        {
            // The shop-button flag defaults to 1 and is copied to Global on every start.
            PlayerPrefs.SetInt("firstClickShopBtn", 1);
        }
        Global.FirstClickShopBtn = PlayerPrefs.GetInt("firstClickShopBtn");

        if (!PlayerPrefs.HasKey("haveGiftNum"))
        {
            // The gift string defaults to empty so Global.HaveGiftNum is never null after Awake.
            PlayerPrefs.SetString("haveGiftNum", string.Empty);
        }
        Global.HaveGiftNum = PlayerPrefs.GetString("haveGiftNum");
    }

    void Start()
    {
        // Clears every Global table before anything is downloaded, so data from an earlier visit
        // to this scene does not stay mixed with the new data.
        ClearDictionaryXML();
        mDownloadUpdatePanelScript = DownloadUpdatePanelScript.Init;
        AudioController.Play("31001");
        UIEventListener.Get(btnYes).onClick = onClickBtnYes;
        UIEventListener.Get(randomBtn).onClick = ClickRandom;
        // GetNoti drives the whole loading chain; sign-in waits until the config and atlases are
        // in place.
        StartCoroutine(GetNoti());
    }

    /// <summary>
    /// Builds a random role name as f_nm + c_nm + l_nm, each picked from the lists that
    /// ReadServerXML stores in Global.RoleNames. Random.Range with ints excludes its upper bound,
    /// so an empty list makes the range 0..0, and indexing it throws. Each list therefore needs at
    /// least one "rolename" row.
    /// </summary>
    void ClickRandom(GameObject go)
    {
        int l_index = UnityEngine.Random.Range(0, Global.RoleNames["l_nmList"].Count);
        int c_index = UnityEngine.Random.Range(0, Global.RoleNames["c_nmList"].Count);
        int f_index = UnityEngine.Random.Range(0, Global.RoleNames["f_nmList"].Count);
        string l_nm = Global.RoleNames["l_nmList"][l_index];
        string c_nm = Global.RoleNames["c_nmList"][c_index];
        string f_nm = Global.RoleNames["f_nmList"][f_index];
        string name = f_nm + c_nm + l_nm;
        nameInput.text = name;
    }

    void Update()
    {
        switch (sectionState)
        {
            // Resetting to 0 first makes sure the account request goes out only once per -1
            // signal.
            case -1:
                {
                    sectionState = 0;
                    MyGlobalMethod.createCountAuto(account, createCountAutoCallback);
                    break;
                }
            case 1:
                {
                    SectionUiSlider.sliderValue = sectionDownLoadProgress;
                    // Counts progress of 0.999 or more as finished, so float rounding just below 1
                    // still lets loading continue. The slider is then hidden and the flow goes on
                    // to sign-in, as with -1.
                    if (SectionUiSlider.sliderValue >= 0.999)
                    {
                        sectionState = 0;
                        NGUITools.SetActive(SectionUiSlider.gameObject, false);

                        MyGlobalMethod.createCountAuto(account, createCountAutoCallback);
                    }
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Stores the signed-in user, then picks a path. If role slot "1" holds a non-empty id, that
    /// role is loaded and the progress slider shown. Otherwise the name input opens so the player
    /// can create a role through onClickBtnYes.
    /// </summary>
    private void createCountAutoCallback(User mUser)
    {
        Global.myUser = mUser;
        SaveAccountToText();
        if (mUser.RoleList != null && mUser.RoleList.ContainsKey("1") && !string.IsNullOrEmpty(mUser.RoleList["1"]))
        {
            MyGlobalMethod.LoadRoleById(mUser.RoleList["1"], loadRoleTryCallback);
            NGUITools.SetActive(MUiSlider.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(inputObj, true);
        }
    }
    /// <summary>
    /// Checks the loaded role. If the role, its owner or its serverId is missing, it queues window
    /// 0 and quits after 8 seconds. A role with no name is treated as not created yet and opens the
    /// name input. A named role becomes CurrentRole, gets its power refreshed and then goes through
    /// CompareChallengeList, which opens the next scene.
    /// </summary>
    private void loadRoleTryCallback(Role mRole)
    {
        if (mRole == null || mRole.owner == null || mRole.serverId == null)
        {
            WindowConstans.windowList.Add(0);
            StartCoroutine(QuitGame());
            return;
        }
        if (!string.IsNullOrEmpty(mRole.name))
        {
            if (!PlayerPrefs.HasKey("date"))
            {
                PlayerPrefs.SetInt("date", 0);
            }
            Global.CurrentRole = mRole;
            MUiSlider.sliderValue = 1;
            // On a first load the role starts at level 1, with noLevel set to 99.
            if (Global.LoadOnce.Equals(0))
            {
                Global.levels = 1;
                Global.noLevel = 99;
            }
            updatePower mUpdatePower = GameObject.Find("MusicManager").GetComponent<updatePower>();
            mUpdatePower.SetPower();
            StartCoroutine(CompareChallengeList(Global.CurrentRole));
        }
        else
        {
            NGUITools.SetActive(inputObj, true);
        }
    }
    /// <summary>
    /// Sends a create request only for a non-empty name while no other request is pending. An empty
    /// name or a second tap queues window 0 instead.
    /// </summary>
    private void onClickBtnYes(GameObject mGameObject)
    {
        if (!string.IsNullOrEmpty(nameInput.text) && !isClick)
        {
            isClick = true;
            MyGlobalMethod.CreateLoading(TargeTransform);
            MyGlobalMethod.createRole(nameInput.text, createRoleCallback);
            NGUITools.SetActive(MUiSlider.gameObject, true);
        }
        else
        {
            WindowConstans.windowList.Add(0);
        }
    }
    /// <summary>
    /// Handles the createRole reply. On failure it resets the input, the pending flag, the loading
    /// indicator and the slider, so the player can try again. On success it links the new role to
    /// the user and saves the user.
    /// </summary>
    private void createRoleCallback(Role mRole)
    {
        Debug.Log("mRole.power:" + (mRole != null ? mRole.power.ToString() : string.Empty));
        if (mRole == null || mRole.owner == null || mRole.serverId == null)
        {
            WindowConstans.windowList.Add(0);
            isClick = false;
            nameInput.text = string.Empty;
            MyGlobalMethod.DeleteLoading();
            MUiSlider.sliderValue = 0;
            NGUITools.SetActive(MUiSlider.gameObject, false);
            return;
        }

        NGUITools.SetActive(inputObj, false);
        Global.CurrentRole = mRole;

        //更新user表里的数据
        if (Global.myUser.RoleList == null)
        {
            Global.myUser.RoleList = new Dictionary<string, string>();
        }
        // Writes the new role id into slot "1" only when the slot is missing or empty, so an id
        // already stored there is never overwritten.
        if (!Global.myUser.RoleList.ContainsKey("1"))
        {
            Global.myUser.RoleList.Add("1", Global.CurrentRole._id);
        }
        else if (Global.myUser.RoleList.ContainsKey("1") && string.IsNullOrEmpty(Global.myUser.RoleList["1"]))
        {
            Global.myUser.RoleList["1"] = Global.CurrentRole._id;
        }


        // The SaveUser callback does nothing, and the scene load below runs without waiting for
        // the save to finish.
        MyGlobalMethod.SaveUser(Global.myUser, SaveUser);

        MUiSlider.sliderValue = 1;
        if (Global.LoadOnce.Equals(0))
        {
            Global.levels = 1;
            Global.noLevel = 99;
        }
        
        // The scene choice matches CompareChallengeList: "005buyAction" when LoadOnce is 0,
        // "03mainView" otherwise.
        Application.LoadLevel(Global.LoadOnce.Equals(0) ? "005buyAction" : "03mainView");
        Debug.Log("Global.CurrentRole.power:" + Global.CurrentRole.power);
    }

    private void SaveUser(string mStr)
    {
    }

    /// <summary>
    /// Stores the user's name under "account" only when no account was found in Awake, so an
    /// existing stored account is kept.
    /// </summary>
    private void SaveAccountToText()
    {
        if (string.IsNullOrEmpty(account))
        {
            PlayerPrefs.SetString("account", Global.myUser.name);
        }
    }

    IEnumerator QuitGame()
    {
        // The 8-second wait gives the queued window time to show before the application closes.
        yield return new WaitForSeconds(8);
        Application.Quit();
    }

    #region 本地关卡配置
    /// <summary>
    /// Parses a level/custom config into Global.Customs and Global.Levels, splitting rows by id
    /// length: ids of 4 or more characters become UiCustom entries and shorter ids become UiLevel
    /// entries. A short id with a level above 3 also adds its atlas name once to UiAtlasNameList,
    /// with its level at the same position in UiAtlasLevelList. Example: a row with id "12", level
    /// "5" and atlasname "a" adds "a" and "5". Duplicate ids make Dictionary.Add throw, and
    /// non-numeric level, gold or diamond values make Convert.ToInt32 throw.
    /// </summary>
    private void ReadSectionXML(string levelNcustomConfig)
    {
        Global.Customs.Clear();
        Global.Levels.Clear();
        XMLParser mParser = new XMLParser();
        XMLNode root = mParser.Parse(levelNcustomConfig);
        XMLNodeList mNodeList = root.GetNodeList("ROOT>0>table");
        for (int i = 0; i < mNodeList.Count; i++)
        {
            string id = root.GetValue("ROOT>0>table>" + i + ">@id").ToString();
            string name = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
            string level = root.GetValue("ROOT>0>table>" + i + ">@level").ToString();
            string customs = root.GetValue("ROOT>0>table>" + i + ">@customs").ToString();
            string atlasName = root.GetValue("ROOT>0>table>" + i + ">@atlasname").ToString();
            string spriteName = root.GetValue("ROOT>0>table>" + i + ">@spritename").ToString();
            string sceneName = root.GetValue("ROOT>0>table>" + i + ">@scenename").ToString();
            string gold = root.GetValue("ROOT>0>table>" + i + ">@gold").ToString();
            string diamond = root.GetValue("ROOT>0>table>" + i + ">@diamond").ToString();
            string hdscene = root.GetValue("ROOT>0>table>" + i + ">@hdscene").ToString();
            string sdscene = root.GetValue("ROOT>0>table>" + i + ">@sdscene").ToString();
            int uiLevel = Convert.ToInt32(level);
            if (uiLevel > 3 && id.Length < 4 && !Global.UiAtlasNameList.Contains(atlasName))
            {
                Global.UiAtlasNameList.Add(atlasName);
                Global.UiAtlasLevelList.Add(level);
            }
            if (id.Length >= 4)
            {
                UiCustom mUi = new UiCustom { ID = id, Name = name, Level = Convert.ToInt32(level), Customs = customs, AtlasName = atlasName, SpriteName = spriteName, SceneName = sceneName, Gold = Convert.ToInt32(gold), Diamond = Convert.ToInt32(diamond) };
                Global.Customs.Add(mUi.ID, mUi);
            }
            else
            {
                UiLevel mUiLevel = new UiLevel { ID = id, Name = name, Level = Convert.ToInt32(level), AtlasName = atlasName, SpriteName = spriteName, Gold = Convert.ToInt32(gold), Diamond = Convert.ToInt32(diamond), Hdscene = hdscene, Sdscene = sdscene };
                Global.Levels.Add(mUiLevel.ID, mUiLevel);
            }
        }
        // With atlases to fetch, the download chain sets sectionState to -1 when it finishes;
        // without any, sign-in is requested right away.
        if (Global.UiAtlasNameList.Count > 0)
        {
            DownLoadAtlas();
        }
        else
        {
            sectionState = -1;
        }
    }

    /// <summary>
    /// Parses the server XML, in which every table row has an xmltype that picks its target Global
    /// table. Rows of unknown type are skipped. Each table uses Dictionary.Add keyed by id, so a
    /// repeated id within one type throws, and ClearDictionaryXML runs first so a second parse does
    /// not collide with the first.
    /// </summary>
    private void ReadServerXML(string source)
    {
        ClearDictionaryXML();
        List<string> l_nmList = new List<string>();
        List<string> c_nmList = new List<string>();
        List<string> f_nmList = new List<string>();
        XMLParser mParser = new XMLParser();
        XMLNode root = mParser.Parse(source);
        XMLNodeList mNodeList = root.GetNodeList("ROOT>0>table");
        for (int i = 0; i < mNodeList.Count; i++)
        {
            string id = root.GetValue("ROOT>0>table>" + i + ">@id").ToString();
            string xmltype = root.GetValue("ROOT>0>table>" + i + ">@xmltype").ToString();
            // Customs rows follow the same split and atlas rules as ReadSectionXML: ids of 4 or
            // more characters are customs, shorter ones are levels.
            if (xmltype.Equals("customs"))
            {
                string name = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
                string level = root.GetValue("ROOT>0>table>" + i + ">@level").ToString();
                string customs = root.GetValue("ROOT>0>table>" + i + ">@customs").ToString();
                string atlasName = root.GetValue("ROOT>0>table>" + i + ">@atlasname").ToString();
                string spriteName = root.GetValue("ROOT>0>table>" + i + ">@spritename").ToString();
                string sceneName = root.GetValue("ROOT>0>table>" + i + ">@scenename").ToString();
                string gold = root.GetValue("ROOT>0>table>" + i + ">@gold").ToString();
                string diamond = root.GetValue("ROOT>0>table>" + i + ">@diamond").ToString();
                string hdscene = root.GetValue("ROOT>0>table>" + i + ">@hdscene").ToString();
                string sdscene = root.GetValue("ROOT>0>table>" + i + ">@sdscene").ToString();

                int uiLevel = Convert.ToInt32(level);
                if (uiLevel > 3 && id.Length < 4 && !Global.UiAtlasNameList.Contains(atlasName))
                {
                    Global.UiAtlasNameList.Add(atlasName);
                    Global.UiAtlasLevelList.Add(level);
                }

                if (id.Length >= 4)
                {
                    UiCustom mUi = new UiCustom { ID = id, Name = name, Level = Convert.ToInt32(level), Customs = customs, AtlasName = atlasName, SpriteName = spriteName, SceneName = sceneName, Gold = Convert.ToInt32(gold), Diamond = Convert.ToInt32(diamond) };
                    Global.Customs.Add(mUi.ID, mUi);
                }
                else
                {
                    UiLevel mUiLevel = new UiLevel { ID = id, Name = name, Level = Convert.ToInt32(level), AtlasName = atlasName, SpriteName = spriteName, Gold = Convert.ToInt32(gold), Diamond = Convert.ToInt32(diamond), Hdscene = hdscene, Sdscene = sdscene };
                    Global.Levels.Add(mUiLevel.ID, mUiLevel);
                }
            }
            else if (xmltype.Equals("achievement"))
            {
                string name = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
                string atlasName = root.GetValue("ROOT>0>table>" + i + ">@atlasname").ToString();
                string spriteName = root.GetValue("ROOT>0>table>" + i + ">@spritename").ToString();
                string price = root.GetValue("ROOT>0>table>" + i + ">@price").ToString();
                UiAchievement mUi = new UiAchievement { ID = id, Name = name, AtlasName = atlasName, SpriteName = spriteName, AchievementId = price };
                Global.Achievements.Add(mUi.ID, mUi);
            }
            else if (xmltype.Equals("actions"))
            {
                string name = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
                string level = root.GetValue("ROOT>0>table>" + i + ">@level").ToString();
                string customs = root.GetValue("ROOT>0>table>" + i + ">@customs").ToString();
                string price = root.GetValue("ROOT>0>table>" + i + ">@price").ToString();
                string atlasName = root.GetValue("ROOT>0>table>" + i + ">@atlasname").ToString();
                string spriteName = root.GetValue("ROOT>0>table>" + i + ">@spritename").ToString();
                string animationName = root.GetValue("ROOT>0>table>" + i + ">@animationname").ToString();
                string skeletionName = root.GetValue("ROOT>0>table>" + i + ">@skeletionname").ToString();
                UiAction mUi = new UiAction { ID = id, Name = name, Level = Convert.ToInt32(level), Customs = customs, Price = Convert.ToInt32(price), AtlasName = atlasName, SpriteName = spriteName, AnimationName = animationName, SkeletionName = skeletionName };
                Global.Actions.Add(mUi.ID, mUi);
            }
            else if (xmltype.Equals("fashions"))
            {
                string name = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
                string price = root.GetValue("ROOT>0>table>" + i + ">@price").ToString();
                string atlasName = root.GetValue("ROOT>0>table>" + i + ">@atlasname").ToString();
                string spriteName = root.GetValue("ROOT>0>table>" + i + ">@spritename").ToString();
                string gold = root.GetValue("ROOT>0>table>" + i + ">@gold").ToString();
                string life = root.GetValue("ROOT>0>table>" + i + ">@life").ToString();
                string slow = root.GetValue("ROOT>0>table>" + i + ">@slow").ToString();
                string speed = root.GetValue("ROOT>0>table>" + i + ">@speed").ToString();
                string description = root.GetValue("ROOT>0>table>" + i + ">@description").ToString();
                string type = root.GetValue("ROOT>0>table>" + i + ">@type").ToString();
                string color = root.GetValue("ROOT>0>table>" + i + ">@color").ToString();
                string assetbundleName = root.GetValue("ROOT>0>table>" + i + ">@assetbundlename").ToString();
                string diamond = root.GetValue("ROOT>0>table>" + i + ">@diamond").ToString();
                UiFashion mUi = new UiFashion { ID = id, Name = name, Price = price, AtlasName = atlasName, SpriteName = spriteName, Gold = gold, Life = life, Slow = slow, Speed = speed, Description = description, Type = type, Color = color, AssetBundleName = assetbundleName, Diamond = diamond };
                Global.Fashions.Add(mUi.ID, mUi);
            }
            else if (xmltype.Equals("help"))
            {
                string name = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
                string atlasName = root.GetValue("ROOT>0>table>" + i + ">@atlasname").ToString();
                string spriteName = root.GetValue("ROOT>0>table>" + i + ">@spritename").ToString();
                string type = root.GetValue("ROOT>0>table>" + i + ">@type").ToString();
                UiHelp mUi = new UiHelp { ID = id, Name = name, AtlasName = atlasName, SpriteName = spriteName, Type = type };
                Global.Helps.Add(mUi.ID, mUi);
            }
            else if (xmltype.Equals("lottery"))
            {
                string number = root.GetValue("ROOT>0>table>" + i + ">@number").ToString();
                string probability = root.GetValue("ROOT>0>table>" + i + ">@probability").ToString();
                UiLottery mUi = new UiLottery { ID = id, Number = number, Probability = probability };
                Global.Lotteries.Add(mUi.ID, mUi);
            }
            else if (xmltype.Equals("Tip"))
            {
                string name = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
                string atlasName = string.Empty;
                string spriteName = string.Empty;
                UiTip mUi = new UiTip { ID = id, Name = name, AtlasName = atlasName, SpriteName = spriteName };
                Global.TipDictionary.Add(mUi.ID, mUi);
            }
            else if (xmltype.Equals("rolename"))
            {
                string l_nm = root.GetValue("ROOT>0>table>" + i + ">@l_nm").ToString();
                string c_nm = root.GetValue("ROOT>0>table>" + i + ">@c_nm").ToString();
                string f_nm = root.GetValue("ROOT>0>table>" + i + ">@f_nm").ToString();
                l_nmList.Add(l_nm);
                c_nmList.Add(c_nm);
                f_nmList.Add(f_nm);
            }
            else if (xmltype.Equals("gift"))
            {
                string name = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
                string diamond = root.GetValue("ROOT>0>table>" + i + ">@diamond").ToString();
                string gold = root.GetValue("ROOT>0>table>" + i + ">@gold").ToString();
                string price = root.GetValue("ROOT>0>table>" + i + ">@price").ToString();
                string ydmmId = root.GetValue("ROOT>0>table>" + i + ">@ydmmId").ToString();
                string equips = root.GetValue("ROOT>0>table>" + i + ">@equips").ToString();
                List<int> list = new List<int>();
                // Equips is a comma list of ints with empty items skipped. For example "3,,5,"
                // gives [3, 5], and an empty attribute gives an empty list.
                if (!string.IsNullOrEmpty(equips))
                {
                    string[] strArray = equips.Split(new char[] { ',' });
                    for (int j = 0; j < strArray.Length; j++)
                    {
                        if (strArray[j] != string.Empty)
                        {
                            list.Add(Convert.ToInt32(strArray[j]));
                        }
                    }
                }
                UiGift mUi = new UiGift { ID = id, Name = name, Diamond = Convert.ToInt32(diamond), Gold = Convert.ToInt32(gold), Price = Convert.ToInt32(price), YdmmId = ydmmId, Equips = list };
                Global.Gifts.Add(mUi.ID, mUi);
            }
            else if (xmltype.Equals("package"))
            {
                // Only the package row whose id matches Global.PackageId sets PackageName; GetNoti
                // compares that name with the stored one.
                if (id.Equals(Global.PackageId))
                {
                    Global.PackageName = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
                }
            }
            else if (xmltype.Equals("mission"))
            {
                string name = root.GetValue("ROOT>0>table>" + i + ">@name").ToString();
                string diamond = root.GetValue("ROOT>0>table>" + i + ">@diamond").ToString();
                string gold = root.GetValue("ROOT>0>table>" + i + ">@gold").ToString();
                UiMission mUi = new UiMission { ID = id, Name = name, Diamond = diamond, Gold = gold };
                Global.Missions.Add(mUi.ID, mUi);
            }
        }
        // The atlas chain starts before RoleNames is filled below. That is harmless, because
        // Update acts on sectionState no sooner than the next frame.
        if (Global.UiAtlasNameList.Count > 0)
        {
            DownLoadAtlas();
        }
        else
        {
            sectionState = -1;
        }
        Global.RoleNames.Add("l_nmList", l_nmList);
        Global.RoleNames.Add("c_nmList", c_nmList);
        Global.RoleNames.Add("f_nmList", f_nmList);
    }

    #endregion
    System.Collections.IEnumerator DownXmlFromServer()
    {
        WWW www = new WWW(Global.SectionXmlSource);
        yield return www;
        // Loading stops only when there is an error and the text is empty. A response that has an
        // error but still has text is parsed anyway.
        if (!string.IsNullOrEmpty(www.error) && string.IsNullOrEmpty(www.text))
        {
            WindowConstans.windowList.Add(1);
            yield return new WaitForSeconds(2);
            Application.Quit();
            yield break;
        }

        XmlFromServer = www.text;
        ReadServerXML(XmlFromServer);
    }
    /// <summary>
    /// Waits for the config download and parse, then, except on iPhone and the macOS editor,
    /// downloads the notice text. A failed notice download queues window 1 and quits after 2
    /// seconds.
    /// </summary>
    System.Collections.IEnumerator GetNoti()
    {
        yield return StartCoroutine(DownXmlFromServer());
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            Debug.Log("return get notice");
        }
        else
        {
            WWW www = new WWW(Global.NotiSource);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                WindowConstans.windowList.Add(1);
                yield return new WaitForSeconds(2);
                Application.Quit();
                yield break;
            }
            Global.Noti = www.text;
            // The notice must contain at least one '#': the part after the first '#' becomes
            // Global.Noti, and without one mStrings[1] throws.
            string[] mStrings = Global.Noti.Split(new char[] { '#' });
            newData = Global.PackageName;
            if (string.IsNullOrEmpty(newData))
            {
                newData = Global.DefaultPackageName;
            }
            Global.Noti = mStrings[1];
            // The package name is compared, not the notice text. The stored value starts as
            // DefaultPackageName, so a server with no matching package row reports no update.
            if (!PlayerPrefs.HasKey("NotiData"))
            {
                PlayerPrefs.SetString("NotiData", Global.DefaultPackageName);
            }
            string oldData = PlayerPrefs.GetString("NotiData");

            if (oldData.Equals(newData))
            {
                Global.isUpDateNoti = false;
            }
            else
            {
                // A different name flags an update and records the new name in NewVersion;
                // NotiData itself is not changed here.
                Global.isUpDateNoti = true;
                Global.NewVersion = newData;
            }
        }
    }

    /// <summary>
    /// Empties every Global table that ReadServerXML fills. The atlas name and level lists are not
    /// cleared here.
    /// </summary>
    void ClearDictionaryXML()
    {
        Global.Actions.Clear();
        Global.Customs.Clear();
        Global.Levels.Clear();
        Global.Fashions.Clear();
        Global.Helps.Clear();
        Global.Achievements.Clear();
        Global.RoleNames.Clear();
        Global.TipDictionary.Clear();
        Global.Lotteries.Clear();
        Global.Gifts.Clear();
        Global.Missions.Clear();
    }

    /// <summary>
    /// Downloads the section XML and stores it in the cache only when it is non-empty and differs
    /// from the cached text. It then always parses LevelCustomConfig, which is the cached text when
    /// the download returns nothing.
    /// </summary>
    System.Collections.IEnumerator DownLoadCustomXMLFromServer()
    {
        WWW www = new WWW(Global.SectionXmlSource);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            WindowConstans.windowList.Add(1);
            StopAllCoroutines();
            yield return new WaitForSeconds(3);
            Application.Quit();
        }
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
        {
            if (!LevelCustomConfig.Equals(www.text))
            {
                LevelCustomConfig = www.text;
                PlayerPrefs.SetString("LevelCustomConfig", LevelCustomConfig);
            }
        }
        else
        {
            sectionState = -1;
        }
        
        ReadSectionXML(LevelCustomConfig);
    }

    /// <summary>
    /// Starts a chain of downloads, one at a time: each LoadScene call gets LoadSceneAction as its
    /// completion callback, and that callback asks for the next name.
    /// </summary>
    void DownLoadAtlas()
    {
        count = Global.UiAtlasNameList.Count;
        index = 0;
        mDownloadUpdatePanelScript.LoadScene(Global.UiAtlasNameList[index] + suffix, string.Empty, LoadSceneAction);
    }

    /// <summary>
    /// Moves to the next atlas after the previous one finishes. After the last one, LoadAtlas opens
    /// all the bundles from local storage. Example: with 3 names, the calls fetch index 0, 1 and 2,
    /// and the third callback reaches index 3 and starts LoadAtlas.
    /// </summary>
    void LoadSceneAction()
    {
        index++;
        if (index < count)
        {
            mDownloadUpdatePanelScript.LoadScene(Global.UiAtlasNameList[index] + suffix, string.Empty, LoadSceneAction);
        }
        else
        {
            StartCoroutine(LoadAtlas(Global.UiAtlasNameList));
        }
    }

    string FileLocalPath()
    {
        string filePath = "file://" + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "Assetbundles" + Path.DirectorySeparatorChar;
        if (Application.platform == RuntimePlatform.Android)
        {
            filePath = "file:///mnt/sdcard/Assetbundles/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            filePath = "file://" + Application.persistentDataPath + Path.DirectorySeparatorChar + "Assetbundles" + Path.DirectorySeparatorChar;
        }
        return filePath;
    }

    /// <summary>
    /// Opens each downloaded atlas bundle and stores its UIAtlas in Global.LevelCustomAtlases,
    /// keyed by the matching level string. A bundle whose main asset is not a GameObject is logged
    /// and skipped, so that level has no atlas entry. Setting sectionState to -1 at the end lets
    /// Update start sign-in.
    /// </summary>
    IEnumerator LoadAtlas(List<string> FileName)
    {
        WWW mWWW = null;
        int index = 0;
        foreach (string s in FileName)
        {

            string tempName = s + suffix;

            string filePath = FileLocalPath() + tempName;
            mWWW = new WWW(filePath);
            yield return mWWW;
            GameObject mGameObject = mWWW.assetBundle.mainAsset as GameObject;

            if (mGameObject == null)
            {
                Debug.Log("mGameObject is null");
            }
            else
            {
                mAtlas = mGameObject.GetComponent<UIAtlas>();
                Global.LevelCustomAtlases[Global.UiAtlasLevelList[index]] = mAtlas;
            }
            // index follows FileName, so each atlas stays paired with its entry in UiAtlasLevelList.
            index++;
            // Unload(false) frees the bundle but keeps the assets already loaded from it, so the
            // stored UIAtlas stays usable.
            mWWW.assetBundle.Unload(false);
        }
        sectionState = -1;
    }

    /// <summary>
    /// Settles old challenges before leaving this scene. With no "LastTime" key it treats this as
    /// the first launch and loads the next scene at once. Otherwise every challenge with EndScore 0
    /// that began 720 minutes (12 hours) or more ago is given EndScore 1 and sent with
    /// ChallengeResult. Example: one begun 13 hours ago is 780 minutes old and is settled; one
    /// begun 2 hours ago is left as it is.
    /// </summary>
    IEnumerator CompareChallengeList(Role mRole)
    {
        if (!PlayerPrefs.HasKey("LastTime"))
        {
            //第一次进入应用的流程
            Application.LoadLevel(Global.LoadOnce.Equals(0) ? "005buyAction" : "03mainView");
            yield break;
        }
        foreach (ChallengeOp challengeOp in mRole.CompleteChallengeList.Values.Where(op => op.EndScore == 0))
        {
            noChallengeOps.Add(challengeOp);
        }
        challengeCount = noChallengeOps.Count;
        if (challengeCount == 0)
        {
            Application.LoadLevel(Global.LoadOnce.Equals(0) ? "005buyAction" : "03mainView");
            yield break;
        }
        int total = challengeCount;
        for (int j = 0; j < total; j++)
        {
            if (System.DateTime.Now.Subtract(noChallengeOps[j].BeginTime).TotalMinutes >= 720)
            {
                noChallengeOps[j].EndScore = 1;
                noChallengeOps[j].mId = Global.CurrentRole._id;
                MyGlobalMethod.ChallengeResult(noChallengeOps[j], challengeResultCallback);
                challengeCount--;
                // The half-second pause between reports spaces out the server calls; each reply
                // replaces CurrentRole through challengeResultCallback.
                yield return new WaitForSeconds(.5f);
            }
        }
        Application.LoadLevel(Global.LoadOnce.Equals(0) ? "005buyAction" : "03mainView");
    }
    private void challengeResultCallback(Role mRole)
    {
        Global.CurrentRole = mRole;
    }
}
