/*
 * Drives one gift pack tile in the gold shop. Start loads its UiGift from Global.Gifts by the
 * object's name, renames the object to the pack's YdmmId, fills the name, price and amount
 * displays, and builds one icon per included fashion in the grid. Clicking buy does one of two
 * things: if the pack is already recorded as bought, it queues a window id; otherwise it stores
 * the pack's rewards in globals and passes the purchase to gunshiTest.YDMMBuy. buywait then saves
 * diamonds and gold to the server one after the other and records the pack in the PlayerPrefs
 * purchase string.
 */
using UnityEngine;

public class GiftManager : MonoBehaviour
{
    private gunshiTest mGunshiTest;

    private mainView_008_panel_tool mMainView008PanelTool;
    /// <summary>
    /// 礼包实体
    /// </summary>
    public UiGift MUiGift;
    /// <summary>
    /// 文本数字自动变更类实体
    /// </summary>
    public StringToNumimage[] StringToNumimages;
    /// <summary>
    /// 购买按钮
    /// </summary>
    public GameObject BuyBtn;
    /// <summary>
    /// 文本实体
    /// </summary>
    public UILabel[] Labels;
    /// <summary>
    /// 系统公共方法类实体
    /// </summary>
    private GlobalMethod mGlobalMethod;
    /// <summary>
    /// 商品ID
    /// </summary>
    string id;

    int RmbNum;

    public UISprite equitGo;
    public UIGrid EquitGrid;

    #region 事件
    void Awake()
    {
        InitializeComponent();
    }
    // Use this for initialization
    void Start()
    {
        // The lookup uses the object's original name before it is replaced with YdmmId, so
        // Global.Gifts must be keyed by the tile's starting name.
        id = name;
        MUiGift = Global.Gifts[id];
        name = MUiGift.YdmmId;
        Initialization();
        GameObject tmpGO = null;
        for (int i = 0; i < MUiGift.Equips.Count; i++) {
            // 创建物体
            tmpGO = Instantiate(equitGo.gameObject) as GameObject;
            tmpGO.name = MUiGift.ID;
            tmpGO.transform.parent = EquitGrid.transform;
            tmpGO.transform.localPosition = Vector3.zero;
            tmpGO.transform.localScale = new Vector3(60f, 63f, 0f);
            tmpGO.SetActive(true);
            UISprite mLocalUISprite = tmpGO.GetComponent<UISprite>();
            mLocalUISprite.spriteName = Global.Fashions[MUiGift.Equips[i].ToString()].SpriteName;
        }
        // Asks the UIGrid to lay out the new children on its next update.
        EquitGrid.repositionNow = true;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Initialization()
    {
        InitializeEvent();
        InitializeLabels();
        InitializeNum();
        InitializeBtnState();
    }
    /// <summary>
    /// 初始化事件
    /// </summary>
    void InitializeEvent()
    {
        UIEventListener.Get(BuyBtn).onClick = OnClick;
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="go"></param>
    void OnClick(GameObject go)
    {
        // HaveGiftNum is a "_"-joined string of bought YdmmIds, and Contains is a substring test
        // on it.
        if (Global.HaveGiftNum.Contains(MUiGift.YdmmId))
        {

            // A pack that is already bought queues window id 12 and makes no purchase call.
            WindowConstans.windowList.Add(12);
            return;
        }


        // The rewards are kept in globals for the code that runs after the payment call.
        Global.NewDiamond = MUiGift.Diamond;
        Global.NewGold = MUiGift.Gold;
        Global.GiftFashionId = MUiGift.Equips;

        mGunshiTest.YDMMBuy(MUiGift.YdmmId, 1);
        Global.GiftFashionId = MUiGift.Equips;
    }

    void buywait()
    {
        // The save runs only when BuySuccess is "1". Setting it to "100" afterwards makes later
        // calls skip it.
        if (!Global.BuySuccess.Equals("100") && Global.BuySuccess.Equals("1"))
        {
            saveDiamond(MUiGift.Diamond);
            CancelInvoke("buyWait");
            Global.BuySuccess = "100";
        }
    }

    void saveDiamond(int diamond)
    {
        mGlobalMethod.CreateLoading(transform);
        // The server receives an absolute total rather than a difference: a gift of 50 with 120
        // held sends 170.
        int mDiamond = diamond + Global.CurrentRole.DiamondNum;
        SaveGoldConfig mSaveGoldConfig = new SaveGoldConfig()
        {
            Num = mDiamond,
            RoleId = Global.CurrentRole._id
        };
        mSaveGoldConfig.starNum = Global.CurrentRole.starNum;

        mGlobalMethod.SaveDiamond(mSaveGoldConfig, saveDiamondCallback);
    }

    void saveDiamondCallback(Role mRole)
    {
        // The returned role is accepted only if its owner matches the current one. The gold save
        // starts from that role, so diamonds are always saved before gold.
        if (mRole.owner.Equals(Global.CurrentRole.owner))
        {
            Global.CurrentRole = mRole;
            saveGold(MUiGift.Gold);
        }
    }

    void saveGold(int gold)
    {
        // Uses the money of the role that the diamond save just returned.
        int mGold = Global.CurrentRole.money + gold;
        SaveGoldConfig mSaveGoldConfig = new SaveGoldConfig()
        {
            Num = mGold,
            RoleId = Global.CurrentRole._id
        };

        mSaveGoldConfig.starNum = Global.CurrentRole.starNum;
        mGlobalMethod.SaveGold(mSaveGoldConfig, saveGoldCallback);
    }
    // 保存金币的回调.
    void saveGoldCallback(Role mRole)
    {
        if (mRole.owner.Equals(Global.CurrentRole.owner))
        {
            Global.CurrentRole = mRole;
            // 更新数量 
            UpdateNum();
        }
        // The loading overlay is removed and the pack recorded whether or not the owner matched.
        mGlobalMethod.DeleteLoading();
        UpdateHaveGift();
    }
    /// <summary>
    /// 更新数量
    /// </summary>
    void UpdateNum()
    {
        mMainView008PanelTool.UpdateNum();
    }

    /// <summary>
    /// 初始化文本
    /// </summary>
    void InitializeLabels()
    {
        Labels[0].text = MUiGift.Name;
        // The price is shown with a currency unit appended.
        Labels[1].text = MUiGift.Price + " 元";
    }
    /// <summary>
    /// 初始化文本数字图片
    /// </summary>
    void InitializeNum()
    {
        StringToNumimages[0].SetNumToImage(MUiGift.Diamond.ToString());
        StringToNumimages[1].SetNumToImage(MUiGift.Gold.ToString());
    }
    /// <summary>
    /// 初始化组建
    /// </summary>
    void InitializeComponent()
    {
        mGlobalMethod = GetComponent<GlobalMethod>();

        mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();

        mMainView008PanelTool = GameObject.Find("mainView_008_panel_gold(Clone)").GetComponent<mainView_008_panel_tool>();
    }

    public void InitializeBtnState() {
        // A pack already recorded as bought gets a disabled buy button when the tile is built; the
        // component is then switched off and on again.
        if (Global.HaveGiftNum.Contains(MUiGift.YdmmId))
        {
            UIImageButton mUiImageButton = BuyBtn.GetComponent<UIImageButton>();
            mUiImageButton.isEnabled = false;
            mUiImageButton.enabled = false;
            mUiImageButton.enabled = true;
        }
    }

    void UpdateHaveGift()
    {
        if (!Global.HaveGiftNum.Contains(MUiGift.YdmmId))
        {
            // Each purchase appends the id and a separator, so "" becomes "A_" and then "A_B_".
            // The string is persisted under "haveGiftNum".
            Global.HaveGiftNum += MUiGift.YdmmId+"_";
        }
        PlayerPrefs.SetString("haveGiftNum", Global.HaveGiftNum);
    }
    #endregion
}
