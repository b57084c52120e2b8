/*
 * Runs the main menu screen. Awake registers this instance as the static Init and wires the button
 * clicks. Start draws the currency numbers, updates a daily-login streak kept in PlayerPrefs, and
 * adds up the buffs of the worn fashion items into Global. Most buttons open a sub-window through
 * ShowView. ShowView squeezes mainBGPanel flat, creates the window under contectsTransform, hides
 * mainviewPanel and scales the background back, which gives a flip effect. The ranking and
 * challenge buttons first fetch role lists through chained GlobalMethod callbacks and then load
 * another scene, while the fashion bundles are downloaded one after another through a chain of
 * callbacks that ends in LoadSceneGO.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class mainviewUI : MonoBehaviour
{
    /// <summary>
    /// When this is left unassigned in the inspector, Awake looks it up on the GameObject named
    /// "Main Camera2".
    /// </summary>
    public gunshiTest mGunshiTest;
    /// <summary>
    /// Awake sets this to the instance, so it points at the most recently awakened mainviewUI.
    /// </summary>
    public static mainviewUI Init;
    public GameObject NotiGameObject;

    /// <summary>
    /// This window is hidden again by the click handler on ExpectWindowsYesBtn.
    /// </summary>
    public GameObject ExpectWindows;
    public GameObject ExpectWindowsYesBtn;

    public GameObject mainViewQuitWindows;
    public GameObject mainViewStartWindows;
    public GameObject mainViewStartLevelsWindows;
    public GameObject mainViewShopWindows;

    public GameObject mainViewFashionWindows;
    public GameObject mainViewSceneWindows;

    public GameObject mainViewToolWindows;

    /// <summary>
    /// These are prefabs. OnBtnMoney instantiates the recharge window, and ShowDayWin instantiates
    /// the day window on the first launch of a day.
    /// </summary>
    public GameObject rechargeViewWindows;
    public GameObject dayViewWindows;
    public GameObject awardViewWindows;

    public GlobalMethod myGlobalMethod;

    public GameObject mainviewPanel;

    public GameObject btnMainviewBack;
    public GameObject btnMainViewStart;
    public GameObject btnMainviewShop;
    public GameObject btnMainviewChallenge;

    public GameObject btnMainSystem;

    public GameObject btnMoney;
    public GameObject btnRanking;

    public GameObject btnAddPower;
    public GameObject btnAddDiamond;
    public GameObject btnAddGold;

    //这个是整个UI的背景根 在动画转换的时候 用它的大小作为动画渐变的大小。
    public GameObject mainBGPanel;

    public Transform anchorTransform;
    public Transform contectsTransform;

    /// <summary>
    /// Shows the diamond count, and SetDiamondNum redraws it. The _PK variant shows how many
    /// entries CompleteChallengeList holds.
    /// </summary>
    public StringToNumimage DiamondStringToNumimage;
    public StringToNumimage DiamondStringToNumimage_PK;
    /// <summary>
    /// The gold display lives on this same GameObject and is fetched in Awake rather than assigned
    /// in the inspector.
    /// </summary>
    private StringToNumimage mStringToNumimage;
    public StringToNumimage PowerStringToNumimage;

    /// <summary>
    /// Update copies Global.DaoShuShiJian into this label every frame.
    /// </summary>
    public UILabel CountdownLabel;

    //role的名称显示
    private UILabel currentNameLabel;

    private bool isGetTenRoleList = false;
    private bool isGetChallengeList = false;

    //现在手持的服饰包裹
    private Dictionary<string, int[]> fashionType;
    //换装的assetbundlename
    private string assetBundleName;

    /// <summary>
    /// nameScenes and typeScenes are parallel arrays filled by DownLoadAnimationInScene. indexScene
    /// is the cursor of the one-at-a-time bundle download.
    /// </summary>
    private int indexScene;
    private string[] nameScenes;
    private string[] typeScenes;

    //有新皮肤的时候就显示标签
    public GameObject NewGiftTip;

    /// <summary>
    /// Holds the power value last drawn, so Update rebuilds the number image only when
    /// Global.CurrentRole.power changes.
    /// </summary>
    private int oldPowerNum;

    /// <summary>
    /// While this is true, the gold, diamond and power add buttons return at once, so a second tool
    /// window cannot be stacked on the first.
    /// </summary>
    [HideInInspector]
    public bool isToolView;

    //TweenScale中Tween的时间 左右界面的切换的时间
    public float tweenDuation = 0.3f;

    /// <summary>
    /// Runs before Start. It must wire the clicks and fetch mStringToNumimage before Initialization
    /// uses that display.
    /// </summary>
    private void Awake()
    {
        Init = this;

        if (mGunshiTest == null)
        {
            mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
        }

        initialiseMainviewObject();
        mStringToNumimage = this.GetComponent<StringToNumimage>();

        UIEventListener.Get(ExpectWindowsYesBtn).onClick = ClickExpectWindowsYesBtn;
    }

    // Use this for initialization
    void Start()
    {
        Initialization();
        // GetInt returns 0 when the key has never been saved. On a first run the gap to today is
        // therefore far larger than 1, so the streak starts at 0.
        int lastTime = PlayerPrefs.GetInt("date");
        // The day is counted from year 1, so the streak runs on across the new year.
        int today = (System.DateTime.Today - System.DateTime.MinValue).Days;
        bool isToday = lastTime == today;
        if (!isToday)
        {
            int continuous = PlayerPrefs.GetInt("continuous");
            // Worked example: lastTime 738000 and today 738001 give sub 1, so the streak grows by
            // one. A gap of 2 or more resets the streak to 0.
            int sub = today - lastTime;
            if (sub == 1)
            {
                PlayerPrefs.SetInt("continuous", continuous + 1);
            }
            else
            {
                PlayerPrefs.SetInt("continuous", 0);
            }

            // Storing today makes any later Start on the same day take the isToday path, which
            // skips the streak update and the day window.
            PlayerPrefs.SetInt("date", today);
            ShowDayWin();
        }

        // The update notice appears only when the day window was not just shown and
        // Global.isUpDateNoti is set.
        if (isToday && Global.isUpDateNoti)
        {
            GameObject go = Object.Instantiate(NotiGameObject) as GameObject;
            go.transform.parent = contectsTransform;
            go.transform.localPosition = new Vector3(0, 0, -60);
            go.transform.localScale = Vector3.one;
        }

        // The dictionary must exist before SetHoldEntitys calls SetBuffs, which writes into it.
        fashionType = new Dictionary<string, int[]>();
        SetHoldEntitys();

        // When the player comes back from another scene, these flags reopen the level-start or
        // level-list window after a short delay.
        if (Global.returnCustom)
        {
            StartCoroutine(ReturnCustom());
        }
        if (Global.returnLevel)
        {
            StartCoroutine(ReturnLevel());
        }

        // Records the worn items by type and starts the chain that downloads the fashion bundles.
        SetHaveFashions();
    }
    // Update is called once per frame
    void Update()
    {
        // Polling each frame picks up power changes made anywhere through Global.CurrentRole.
        if (oldPowerNum != Global.CurrentRole.power)
        {
            oldPowerNum = Global.CurrentRole.power;
            PowerStringToNumimage.SetNumToImage(oldPowerNum.ToString());
            Debug.Log("Global.CurrentRole.power:" + Global.CurrentRole.power);
        }

        CountdownLabel.text = Global.DaoShuShiJian;
    }

    /// <summary>
    /// 根据存储的数据进行渲染
    /// </summary>
    private void Initialization()
    {
        // The music is started only if it is not already playing, so returning to this screen does
        // not restart the track.
        if (!AudioController.IsPlaying("31001"))
        {
            AudioController.Play("31001");
        }

        // Gold falls back to "0" when there is no current role.
        string n = Global.CurrentRole == null ? "0" : System.Convert.ToString(Global.CurrentRole.money);
        mStringToNumimage.SetNumToImage(n);

        DiamondStringToNumimage.SetNumToImage(Global.CurrentRole.DiamondNum.ToString());
        DiamondStringToNumimage_PK.SetNumToImage(Global.CurrentRole.CompleteChallengeList.Count.ToString());

        if (Global.CurrentRole != null)
        {
            oldPowerNum = Global.CurrentRole.power;
            PowerStringToNumimage.SetNumToImage(oldPowerNum.ToString());
        }
    }

    /// <summary>
    /// This is the ranking path: getTenRole is called, then this callback, then
    /// getChallengeFriends, then the callback below. Both lists are stored in Global before the
    /// ranking scene loads.
    /// </summary>
    private void getTenRoleRankingCallback(Dictionary<string, Role> mDic)
    {
        Global.TenRoles = mDic;

        myGlobalMethod.getChallengeFriends(getChallengeFriendsRankingCallback);
    }

    private void getChallengeFriendsRankingCallback(Dictionary<int, Role> mDic)
    {
        Global.returnRoles = mDic;
        Application.LoadLevelAsync("017rankingListInterface");
    }

    /// <summary>
    /// This is the challenge path. It fetches the same two lists, but ends in the challenge scene
    /// instead of the ranking scene.
    /// </summary>
    private void getTenRoleCallback(Dictionary<string, Role> mDic)
    {
        Global.TenRoles = mDic;
        isGetTenRoleList = true;

        myGlobalMethod.getChallengeFriends(getChallengeFriendsCallback);
    }

    private void getChallengeFriendsCallback(Dictionary<int, Role> mDic)
    {
        Global.returnRoles = mDic;

        isGetChallengeList = true;

        // Clearing the flag makes later challenge clicks load the scene directly, without fetching
        // again.
        Global.canUpdateChallengeList = false;

        Application.LoadLevel("04challengeView");
    }

    /// <summary>
    /// 初始化挂载的窗口
    /// </summary>
    private void initialiseMainviewObject()
    {
        UIEventListener.Get(btnMainViewStart).onClick = onBtnMainviewStart;
        UIEventListener.Get(btnMainviewShop).onClick = onBtnMainviewShop;
        UIEventListener.Get(btnMainviewChallenge).onClick = onBtnMainviewChallenge;
        UIEventListener.Get(btnMainSystem).onClick = onBtnMainviewSystem;
        UIEventListener.Get(btnMoney).onClick = OnBtnMoney;
        UIEventListener.Get(btnRanking).onClick = OnBtnRanking;
        UIEventListener.Get(btnAddPower).onClick = OnBtnAddPower;
        UIEventListener.Get(btnAddDiamond).onClick = OnBtnAddDiamond;
        UIEventListener.Get(btnAddGold).onClick = OnBtnAddGold;
    }

    /// <summary>
    /// The gold, diamond and power add buttons behave the same way. Each destroys the view in
    /// Global.CurrentViewGo, if there is one, and then opens the shared tool window.
    /// </summary>
    void OnBtnAddGold(GameObject go)
    {
        if (isToolView)
            return;
        isToolView = true;

        if (Global.CurrentViewGo != null)
        {
            Destroy(Global.CurrentViewGo);
        }
        ShowView(mainViewToolWindows);

    }
    void OnBtnAddDiamond(GameObject go)
    {
        if (isToolView)
            return;
        isToolView = true;

        if (Global.CurrentViewGo != null)
        {
            Destroy(Global.CurrentViewGo);
        }
        ShowView(mainViewToolWindows);
    }
    void OnBtnAddPower(GameObject go)
    {
        if (isToolView)
            return;
        isToolView = true;

        if (Global.CurrentViewGo != null)
        {
            Destroy(Global.CurrentViewGo);
        }
        ShowView(mainViewToolWindows);
    }

    void OnBtnRanking(GameObject go)
    {
        AudioController.Play("24001");
        // Fetches the top roles only when Global.TenRoles is empty. Otherwise the cached lists are
        // reused and the scene loads straight away. TenRoles must not be null here.
        if (Global.TenRoles.Count.Equals(0))
        {
            myGlobalMethod.CreateLoading(contectsTransform);
            myGlobalMethod.getTenRole(getTenRoleRankingCallback);
        }
        else
        {
            Application.LoadLevelAsync("017rankingListInterface");
        }
    }

    void ClickExpectWindowsYesBtn(GameObject go)
    {
        NGUITools.SetActive(ExpectWindows, false);

    }

    /// <summary>
    /// Uses the same flip transition as ShowView, here applied to the recharge window prefab.
    /// </summary>
    void OnBtnMoney(GameObject go)
    {
        AudioController.Play("24001");
        TweenScale tsc = TweenScale.Begin(mainBGPanel, tweenDuation, new Vector3(0.01f, 1, 1));
        tsc.onFinished += delegate (UITweener tween)
        {
            GameObject window = Object.Instantiate(rechargeViewWindows) as GameObject;
            window.transform.parent = contectsTransform;
            window.transform.localPosition = new Vector3(0, 0, 1);
            window.transform.localScale = Vector3.one;

            NGUITools.SetActive(mainviewPanel, false);
            TweenScale.Begin(mainBGPanel, tweenDuation, Vector3.one);
        };
    }
    void onBtnMainviewBack(GameObject mGameObject)
    {
        AudioController.Play("24001");
        GameObject window = Object.Instantiate(mainViewQuitWindows) as GameObject;
        window.transform.parent = anchorTransform;
        window.transform.localPosition = new Vector3(0, 0, -50);
        window.transform.localScale = Vector3.one;
    }

    void onBtnMainviewStart(GameObject mGameObject)
    {
        AudioController.Play("24001");
        ShowView(mainViewStartWindows);
    }
    void onBtnMainviewShop(GameObject mGameObject)
    {
        AudioController.Play("24001");
        ShowView(mainViewShopWindows);
    }

    /// <summary>
    /// Fetches fresh role lists only while Global.canUpdateChallengeList is true.
    /// getTenRoleCallback clears that flag.
    /// </summary>
    void onBtnMainviewChallenge(GameObject mGameObject)
    {
        AudioController.Play("24001");
        if (Global.canUpdateChallengeList)
        {
            myGlobalMethod.getTenRole(getTenRoleCallback);
            myGlobalMethod.CreateLoading(contectsTransform);
        }
        else
        {
            Application.LoadLevel("04challengeView");
        }
    }

    void onBtnMainviewSystem(GameObject mGameObject)
    {
        AudioController.Play("24001");
        Application.LoadLevel("015systemInterface");
    }

    //时装               
    private void SetHoldEntitys()
    {

        // Looks up each worn item name in Global.Fashions, so every worn name must be a key there.
        // The buff array order is gold, life, slow, speed, which matches the indices TakeFashion
        // reads.
        foreach (string name in Global.CurrentRole.HoldEntitys.Values)
        {
            UiFashion uif = Global.Fashions[name];
            int[] buffs = new int[4] { System.Convert.ToInt32(uif.Gold), System.Convert.ToInt32(uif.Life), System.Convert.ToInt32(uif.Slow), System.Convert.ToInt32(uif.Speed) };
            SetBuffs(uif.Type, buffs);
        }
    }

    /// <summary>
    /// Keeps one buff set per fashion type, with a later set replacing the earlier one, and then
    /// recomputes the global totals.
    /// </summary>
    public void SetBuffs(string type, int[] buffs)
    {
        if (!fashionType.ContainsKey(type))
        {
            fashionType.Add(type, buffs);
        }
        else
        {
            fashionType[type] = buffs;
        }
        TakeFashion();
    }

    private void TakeFashion()
    {

        // The totals are reset first so each call rebuilds them from fashionType alone instead of
        // adding onto old values. Example: hat {1,0,0,2} and shoes {0,3,0,1} give gold 1, life 3,
        // slow 0, speed 3.
        Global.goldBuff = Global.lifeBuff = Global.slowBuff = Global.speedBuff = 0;
        foreach (int[] buffs in fashionType.Values)
        {
            Global.goldBuff += buffs[0];
            Global.lifeBuff += buffs[1];
            Global.slowBuff += buffs[2];
            Global.speedBuff += buffs[3];
        }
        // These flags are set only to true and are never cleared here.
        if (fashionType.ContainsKey("0"))
        {
            Global.isHat = true;
        }
        if (fashionType.ContainsKey("1"))
        {
            Global.isTie = true;
        }
        if (fashionType.ContainsKey("2"))
        {
            Global.isClothes = true;
        }
        if (fashionType.ContainsKey("3"))
        {
            Global.isShoes = true;
        }
    }

    void ShowDayWin()
    {
        GameObject go = Object.Instantiate(dayViewWindows) as GameObject;
        go.transform.parent = contectsTransform;
        go.transform.localPosition = new Vector3(0, 0, -20);
        go.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Waits 0.2 s, then opens the window and clears the flag, so the window is not reopened the
    /// next time this scene starts.
    /// </summary>
    IEnumerator ReturnLevel()
    {
        yield return new WaitForSeconds(0.2f);
        ShowView(mainViewStartWindows);
        Global.returnLevel = false;
    }

    IEnumerator ReturnCustom()
    {
        yield return new WaitForSeconds(0.2f);
        ShowView(mainViewStartLevelsWindows);
        Global.returnCustom = false;
    }

    //=========//换装
    //这里的path 表示的是手机本地文件的asb 包
    private string FileLocalPath()
    {
        // The default path sits under the working directory and is replaced on Android and iOS.
        // Every variant ends in a separator, so callers append a file name directly.
        string path = "file://" + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "Assetbundles" + Path.DirectorySeparatorChar + "clothes" + Path.DirectorySeparatorChar;

        if (Application.platform == RuntimePlatform.Android)
        {
            path = "file:///mnt/sdcard/Assetbundles/clothes/";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = "file://" + Application.persistentDataPath + "/Assetbundles/clothes/";

        }
        return path;
    }

    // 加载 3D流体模型 对应的asset
    private void LoadAnimationPrefab(string fileName)
    {
        StartCoroutine(loadGO(fileName));
    }

    // 加载 3D流体模型 对应的prefab
    IEnumerator loadGO(string FileName)
    {
        // Clearing first keeps a repeat load from throwing on the duplicate keys that the Add
        // calls below would hit.
        Global.AnimationPrefabInShop.Clear();

        string filePath = FileLocalPath() + FileName;
        WWW www = new WWW(filePath);
        // The coroutine resumes only after the bundle file has finished loading.
        yield return www;
        GameObject HatAnimation = www.assetBundle.Load("HatAnimation") as GameObject;
        GameObject TieAnimation = www.assetBundle.Load("TieAnimation") as GameObject;
        GameObject ClothesAnimation = www.assetBundle.Load("ClothesAnimation") as GameObject;
        GameObject ShoseAnimation = www.assetBundle.Load("ShoseAnimation") as GameObject;
        GameObject UmbrellaAnimation = www.assetBundle.Load("UmbrellaAnimation") as GameObject;

        // Keys "0" to "3" are the same type keys TakeFashion checks for the hat, tie, clothes and
        // shoes flags. Key "4" holds the umbrella.
        Global.AnimationPrefabInShop.Add("0", HatAnimation);
        Global.AnimationPrefabInShop.Add("1", TieAnimation);
        Global.AnimationPrefabInShop.Add("2", ClothesAnimation);
        Global.AnimationPrefabInShop.Add("3", ShoseAnimation);
        Global.AnimationPrefabInShop.Add("4", UmbrellaAnimation);

        HatAnimation = null;
        TieAnimation = null;
        ClothesAnimation = null;
        ShoseAnimation = null;
        UmbrellaAnimation = null;

        // Unload(false) frees the bundle but keeps the loaded prefabs, which stay referenced from
        // Global.AnimationPrefabInShop.
        www.assetBundle.Unload(false);
        www = null;
    }

    /// <summary>
    /// Builds a dictionary of the worn items keyed by type. dic.Add throws if two worn items share
    /// a Type.
    /// </summary>
    private void SetHaveFashions()
    {
        Dictionary<string, UiFashion> dic = new Dictionary<string, UiFashion>();
        foreach (string name in Global.CurrentRole.HoldEntitys.Values)
        {
            UiFashion uif = Global.Fashions[name];
            dic.Add(uif.Type, uif);
        }
        Global.HaveFashions = dic;
        // Starts the chain: the shop bundle is fetched, LoadSceneAction runs, and then the
        // per-item bundles are downloaded one by one.
        DownLoadAnimationPrefab(shopAssetBunldName, "clothes/");
    }
    /// <summary>
    /// This is public, so the inspector can replace the bundle name used for both the download and
    /// the local load.
    /// </summary>
    public string shopAssetBunldName = "TieAnimationHatAnimationUmbrellaAnimationShoseAnimationClothesAnimation.u32";
    //私有函数，用于下载服饰预制体
    private void DownLoadAnimationPrefab(string assetbundlename, string path)
    {
        // LoadSceneAction is passed as the callback for when this bundle's download finishes.
        DownloadUpdatePanelScript.Init.LoadScene(assetbundlename, path, LoadSceneAction);
    }
    //调用加载预制体
    private void LoadSceneAction()
    {
        LoadAnimationPrefab(shopAssetBunldName);
        DownLoadAnimationInScene("clothes/");
    }

    private void DownLoadAnimationInScene(string path)
    {
        // Copies the bundle names and types into the parallel arrays in dictionary order and
        // resets the cursor. With no worn fashions nothing is requested, so LoadSceneGO never
        // runs.
        int num = Global.HaveFashions.Count;
        indexScene = 0;
        nameScenes = new string[num];

        typeScenes = new string[num];
        int i = 0;
        foreach (KeyValuePair<string, UiFashion> kv in Global.HaveFashions)
        {
            nameScenes[i] = kv.Value.AssetBundleName;
            typeScenes[i] = kv.Value.Type;
            i++;
        }
        if (num != 0)
        {
            DownloadUpdatePanelScript.Init.LoadScene(nameScenes[indexScene], path, DownLoadInScene);

        }
    }

    /// <summary>
    /// Each finished download moves the cursor on. Example with three items: downloads run for
    /// indices 0, 1 and 2, and when indexScene reaches 3 the coroutine loads all three bundles.
    /// </summary>
    private void DownLoadInScene()
    {

        indexScene++;
        if (indexScene < Global.HaveFashions.Count)
        {
            DownloadUpdatePanelScript.Init.LoadScene(nameScenes[indexScene], "clothes/", DownLoadInScene);
        }
        else
        {
            StartCoroutine(LoadSceneGO(nameScenes));
        }
    }

    /// <summary>
    /// Loads each bundle's main asset in turn and stores it under typeScenes[i], which relies on
    /// the two arrays being built side by side.
    /// </summary>
    IEnumerator LoadSceneGO(string[] assetName)
    {
        Global.AnimationPrefabsInScene.Clear();
        for (int i = 0; i < assetName.Length; i++)
        {
            string filePath = FileLocalPath() + assetName[i];
            WWW www = new WWW(filePath);
            yield return www;
            GameObject _go = www.assetBundle.mainAsset as GameObject;
            Global.AnimationPrefabsInScene.Add(typeScenes[i], _go);
            _go = null;
            www.assetBundle.Unload(false);
            www = null;
        }
    }

    private void HaveNewGift()
    {
        bool haveNewGift = false;
        int allNum = Global.Gifts.Count;
        int haveNum = 0;
        if (!string.IsNullOrEmpty(Global.HaveGiftNum))
        {
            foreach (KeyValuePair<string, UiGift> kv in Global.Gifts)
            {
                if (Global.HaveGiftNum.Contains(kv.Value.YdmmId))
                {
                    haveNum++;
                }
            }
            haveNewGift = haveNum != allNum;
        }
        else
        {
            haveNewGift = true;
        }

        NGUITools.SetActive(NewGiftTip, haveNewGift);
    }

    void OnDisable()
    {
        // Clears the colour buffer to black and leaves depth untouched.
        GL.Clear(false, true, Color.black);
    }

    public void SetDiamondNum(string strNum)
    {
        DiamondStringToNumimage.SetNumToImage(strNum);
    }
    public void SetGoldNum(string money)
    {
        mStringToNumimage.SetNumToImage(money);
    }

    /// <summary>
    /// The window is created only in onFinished, after the collapse tween of tweenDuation seconds.
    /// The expand tween then restores mainBGPanel to full size.
    /// </summary>
    private void ShowView(GameObject viewGo)
    {
        TweenScale tsc = TweenScale.Begin(mainBGPanel, tweenDuation, new Vector3(0.01f, 1, 1));
        tsc.onFinished += delegate (UITweener tween)
        {
            GameObject window = Object.Instantiate(viewGo) as GameObject;
            window.transform.parent = contectsTransform;
            window.transform.localPosition = new Vector3(0, 0, 1);
            window.transform.localScale = Vector3.one;

            NGUITools.SetActive(mainviewPanel, false);
            TweenScale.Begin(mainBGPanel, tweenDuation, Vector3.one);
        };
    }
}
