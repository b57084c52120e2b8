/*
 * Drives one clothing item tile in the fashion shop. In Start it looks up its data in
 * Global.Fashions by the object's name, fills the price images, marks ownership from the role's
 * Entitys, and shows either the buy button or the wear checkbox. Clicking the tile previews the
 * item through the shared fashion panel. Buying checks gold or diamonds locally, sends a cost
 * request, and deducts currency and marks ownership only in CostCallback. Toggling the checkbox
 * stores the worn item per clothing type in Global.CurrentRole.HoldEntitys and Global.HaveFashions
 * and applies or clears its buffs. The wear animation is downloaded, then loaded from a local
 * asset bundle into Global.AnimationPrefabsInScene, also keyed by type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
///     玩家服饰管理器
/// </summary>
public class FashionManager : MonoBehaviour
{

    /// <summary>
    /// Start shows index 1 for items whose Price is "0" and index 0 otherwise, so the array needs
    /// at least two entries.
    /// </summary>
    public GameObject[] gos;

    /// <summary>
    /// 引导脚本标识
    /// </summary>
    private gunshiTest mGunshiTest;

    /// <summary>
    /// 商品的金光特效
    /// </summary>
    public GameObject EffectGO;

    /// <summary>
    /// 加载中的Loading预制体会摆放到这个地方
    /// </summary>
    private Transform loadingTransform;

    /// <summary>
    /// 服装实体对象
    /// </summary>
    public UiFashion MUiFashion;

    /// <summary>
    /// 商品图片
    /// </summary>
    public UISprite itemUiSprite;

    /// <summary>
    /// 选中标识
    /// </summary>
    public UISprite chooseUiSprite;

    /// <summary>
    /// 选中标识实体
    /// </summary>
    private GameObject chooseGameObject;

    /// <summary>
    /// 钻石价格文本
    /// </summary>
    public StringToNumimage DiamondStringToNumimage;

    /// <summary>
    /// 金币价格文本
    /// </summary>
    private StringToNumimage mStringToNumimage;

    /// <summary>
    /// 服装名称
    /// </summary>
    private string fashionName;

    /// <summary>
    /// 商品图片实体
    /// </summary>
    private GameObject itemGameObject;

    /// <summary>
    /// 服装BUFF数组， 分别是
    /// 获得金币
    /// 按照标准可以获得更多的生命
    /// 减速效果
    /// 行走速度
    /// </summary>
    private int[] buffs;

    /// <summary>
    /// 点击商品时显示的图片
    /// </summary>
    public UISprite mSkeletonAnimation;

    /// <summary>
    /// 已拥有标识
    /// </summary>
    public UISprite redLineUiSprite;

    /// <summary>
    /// 穿戴复选框
    /// </summary>
    public UICheckbox mUiCheckbox;

    /// <summary>
    /// 穿戴复选框的GameObject实体
    /// </summary>
    private GameObject checkboxObject;

    /// <summary>
    /// 购买按钮
    /// </summary>
    public GameObject buyBtnGameObject;

    /// <summary>
    /// 单选组的根节点
    /// </summary>
    private Transform radioButtonRootTransform;

    /// <summary>
    /// 系统公共方法类实体
    /// </summary>
    private GlobalMethod mGlobalMethod;

    /// <summary>
    /// 是否正在购买，防止重复点击购买按钮
    /// </summary>
    private bool isClickBuyBtn;

    /// <summary>
    /// 金币不足弹出框的界面
    /// </summary>
    public GameObject nogoldTipPrefab;

    /// <summary>
    /// 金币不足弹出框的状态标识
    /// </summary>
    private bool nogoldTipState;

    /// <summary>
    /// 金币不足弹出框是否已实例化
    /// </summary>
    private bool nogoldTipInstantiateState;

    /// <summary>
    /// 弹出框的实体
    /// </summary>
    private GameObject goldTipGameObject;

    /// <summary>
    /// 弹出框里面的关闭按钮
    /// </summary>
    private UISprite goldTipUiSprite;

    /// <summary>
    /// BUFF数组
    /// </summary>
    private int[] buffsInts;

    /// <summary>
    /// 服饰界面的执行类
    /// </summary>
    private mainView_006_panel_fashion_new fashionScript;

    #region 事件区
    /// <summary>
    /// Caches components and wires the NGUI listeners. The fashion panel clone and "Main Camera2"
    /// must already exist when this runs, because GetComponent is called on what GameObject.Find
    /// returns, and a missing object throws a NullReferenceException.
    /// </summary>
    private void Awake()
    {

        chooseGameObject = chooseUiSprite.gameObject;
        mStringToNumimage = transform.GetComponent<StringToNumimage>();
        itemGameObject = itemUiSprite.gameObject;
        UIEventListener.Get(itemGameObject).onClick = ClickItem;
        UIEventListener.Get(itemGameObject).onDrag = OnDrag;
        checkboxObject = mUiCheckbox.gameObject;
        mUiCheckbox.onStateChange = OnStateChange;
        UIEventListener.Get(buyBtnGameObject).onClick = ClickBuy;
        mGlobalMethod = GetComponent<GlobalMethod>();
        loadingTransform = mainviewUI.Init.contectsTransform;
        fashionScript = GameObject.Find("mainView_006_panel_fashion_new(Clone)").GetComponent<mainView_006_panel_fashion_new>();
        mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
    }


    private void OnDrag(GameObject go, Vector2 delta)
    {
        // A drag that starts on the item picture is passed to the panel, so the list also scrolls
        // when dragged from a tile.
        fashionScript.MovePanel(delta, 0.2f, 3);
    }
    private void ClickBuy(GameObject go)
    {
        // This flag blocks repeated clicks until the purchase ends. Every exit below and the end
        // of CostCallback reset it, and any new exit must reset it as well or the button stops
        // responding.
        if (isClickBuyBtn)
        {
            return;
        }
        isClickBuyBtn = true;
        AudioController.Play("24001");
        // 钱不够的情况
        if (Global.CurrentRole.money < System.Convert.ToInt32(MUiFashion.Price))
        {
            // Gold is checked first. A diamond item has Price "0", so it passes this test unless
            // money is negative. ShowRecharge gets false on this gold path and true on the diamond
            // path, the same as in CostCallback.
            fashionScript.ShowRecharge(false);
            isClickBuyBtn = false;
            return;
        }
        // Diamonds are checked only when the gold price is "0". Example: Price "0", Diamond "50"
        // and 30 diamonds held gives 30 < 50, so the recharge prompt opens. Convert.ToInt32 throws
        // FormatException on a non-numeric price string.
        if (System.Convert.ToInt32(MUiFashion.Price) == 0 && Global.CurrentRole.DiamondNum < System.Convert.ToInt32(MUiFashion.Diamond))
        {
            fashionScript.ShowRecharge(true);
            isClickBuyBtn = false;
            return;
        }
        // From here the purchase is in progress. Only CostCallback removes the loading overlay,
        // and the animation download below starts before the server has confirmed the cost.
        mGlobalMethod.CreateLoading(loadingTransform);
        NGUITools.SetActive(mSkeletonAnimation.gameObject, true);
        // For an item not yet owned, Own is still false here, so the glow stays hidden.
        NGUITools.SetActive(EffectGO, MUiFashion.Own);
        //加载动画预制件
        DownLoadAnimationPrefab(MUiFashion.AssetBundleName, "clothes/");
        //发送扣费请求， 成功后再扣除本地货币
        mGlobalMethod.Cost(MUiFashion.ID, CostCallback);
    }
    //扣费回调
    private void CostCallback(Role mRole)
    {
        // A null role or a role with an empty name counts as a failed charge. The recharge prompt
        // then gets true for Price "0" items, and no local currency changes.
        if (mRole == null || string.IsNullOrEmpty(mRole.name))
        {
            fashionScript.ShowRecharge(MUiFashion.Price.Equals("0"));
        }
        else
        {
            //扣除金币
            Global.CurrentRole.money -= System.Convert.ToInt32(MUiFashion.Price);
            //价格为0时扣除钻石
            if (MUiFashion.Price.Equals("0"))
            {
                // For a diamond item the gold deduction above subtracts 0, so only this line
                // changes a balance. For a gold item priced "300", money drops by 300 and diamonds
                // are untouched. On this success path the achievement record id is the item ID
                // with "1" appended, so "105" becomes "1051".
                Global.CurrentRole.DiamondNum -= System.Convert.ToInt32(MUiFashion.Diamond);
            }
            //记录拥有的服饰
            Global.CurrentRole.Entitys = mRole.Entitys;
            //设置拥有状态
            SetOwnState();
            //隐藏购买按钮
            NGUITools.SetActive(buyBtnGameObject, !MUiFashion.Own);
            //显示穿戴复选框
            NGUITools.SetActive(checkboxObject, MUiFashion.Own);
            //更新货币数量
            mainView_006_panel_fashion_new.Init.SetCurrentMoney();
            //播放购买成功的声音
            AudioController.Play("24002");
            //创建成就配置
            AchievementConfig a = new AchievementConfig()
            {
                _id = MUiFashion.ID + "1",
                AchievementId = MUiFashion.ID,
                Number = 1,
                RoleId = Global.CurrentRole._id
            };
            //保存成就
            mGlobalMethod.saveAchievement(a, saveAchievementCallback);
        }
        // 删除Loading
        mGlobalMethod.DeleteLoading();
        // Reached after both success and failure, so the next buy click is accepted once the
        // overlay is gone.
        isClickBuyBtn = false;
    }
    /// <summary>
    /// Runs whenever NGUI changes the wear checkbox, including when the radio group rooted at the
    /// parent unchecks a sibling. Dress and the choose marker follow the new state.
    /// </summary>
    private void OnStateChange(bool state)
    {
        //状态发生改变
        AudioController.Play("24001");
        MUiFashion.Dress = state;
        NGUITools.SetActive(chooseGameObject, state);
        //是否已穿戴同类型的装备
        bool hasType = Global.CurrentRole.HoldEntitys.ContainsKey(MUiFashion.Type);
        // HoldEntitys keeps one item ID per type. Wearing this item replaces any other item of the
        // same type, HaveFashions is updated to match, and the animation prefab is requested.
        if (state)
        {
            //加Buff
            SetBuff(buffs, true);
            //加载动画
            mainView_006_panel_fashion_new.Init.SetCurrentAnimation(MUiFashion, MUiFashion.Dress);
            //判断是否已有同类型装备
            if (!hasType)
            {
                //添加装备
                Global.CurrentRole.HoldEntitys.Add(MUiFashion.Type, MUiFashion.ID);
            }
            else
            {
                //替换为新装备
                Global.CurrentRole.HoldEntitys[MUiFashion.Type] = MUiFashion.ID;
            }
            //保存装备配置
            SaveEntityConfig();
            //加载动画装备
            DownLoadAnimationPrefab(MUiFashion.AssetBundleName, "clothes/");

        }
        else
        {
            //判断是否已有同类型装备
            if (hasType)
            {
                // An all-zero array clears this type's buffs. It is sent whenever the type has a
                // slot, even if another item of that type is the one recorded.
                int[] tmpBuffs = new int[4];
                //清空BUFF
                SetBuff(tmpBuffs, true);
                //判断当前穿戴的是否为该装备
                bool isWorn = Global.CurrentRole.HoldEntitys[MUiFashion.Type].Equals(MUiFashion.ID);
                //如果是， 则移除
                if (isWorn)
                {
                    // The slot is removed only if it still holds this item's ID, so an item that
                    // was already replaced by a sibling leaves the newer ID recorded.
                    Global.CurrentRole.HoldEntitys.Remove(MUiFashion.Type);
                }
                // GetOffFashion and DeleteEntityConfig work on the whole type, whether or not the
                // slot held this item.
                GetOffFashion();
                Debug.Log("GetOffFashion");
            }
            //删除装备配置
            DeleteEntityConfig();
        }
    }
    /// <summary>
    /// Previews the item. The panel is told which tile is selected, the preview sprite shows, the
    /// glow shows only for owned items, and the buffs are sent with state false.
    /// </summary>
    private void ClickItem(GameObject go)
    {
        //传入当前类
        mainView_006_panel_fashion_new.Init.SetFashion(MUiFashion, gameObject);
        NGUITools.SetActive(mSkeletonAnimation.gameObject, true);
        NGUITools.SetActive(EffectGO, MUiFashion.Own);
        SetBuff(buffs, false);
        //播放动画
        if (!string.IsNullOrEmpty(Global.currentFashionDressId) && Global.currentFashionDressId.Equals(MUiFashion.ID))
        {
            // Repeated clicks on the same item flip Global.fashionDress: the first click on item A
            // sets true, the second false, the third true. A click on item B records B's ID and
            // resets the flag to true.
            Global.fashionDress = !Global.fashionDress;
            mainView_006_panel_fashion_new.Init.SetCurrentAnimation(MUiFashion, Global.fashionDress);
        }
        else
        {
            Global.currentFashionDressId = MUiFashion.ID;
            Global.fashionDress = true;
            mainView_006_panel_fashion_new.Init.SetCurrentAnimation(MUiFashion, Global.fashionDress);
        }
    }
    #endregion 
    //初始化
    private void Start()
    {
        //服饰名称即为对象名称
        fashionName = name;
        //获取服饰数据
        MUiFashion = Global.Fashions[fashionName];
        //判断是否已穿戴同类型装备
        bool hasType = Global.CurrentRole.HoldEntitys.ContainsKey(MUiFashion.Type);
        //如果已穿戴该装备， 默认选中
        if (hasType && Global.CurrentRole.HoldEntitys[MUiFashion.Type].Equals(MUiFashion.ID))
        {
            mUiCheckbox.startsChecked = true;
        }
        //设置商品图片名称
        itemUiSprite.atlas.name = MUiFashion.AtlasName;
        itemUiSprite.spriteName = MUiFashion.SpriteName;
        //隐藏选中标识
        NGUITools.SetActive(chooseUiSprite.gameObject, false);
        // Both price images are filled from their strings. Which of the two currency icons stays
        // visible is decided at the end of Start from Price.
        mStringToNumimage.SetNumToImage(MUiFashion.Price);
        DiamondStringToNumimage.SetNumToImage(MUiFashion.Diamond);
        NGUITools.SetActive(mSkeletonAnimation.gameObject, false);
        NGUITools.SetActive(EffectGO, false);
        redLineUiSprite.enabled = false;
        // Ownership is an exact key match against the role's Entitys. Start only ever sets Own to
        // true and never clears it.
        foreach (string key in Global.CurrentRole.Entitys.Keys)
        {
            //已拥有该装备则显示已拥有标识
            if (key.Equals(MUiFashion.ID))
            {
                MUiFashion.Own = true;
                redLineUiSprite.enabled = true;
                break;
            }
        }
        //设置单选组根节点
        radioButtonRootTransform = transform.parent;
        // Every tile under the same parent shares this radio root, so NGUI keeps at most one of
        // their checkboxes checked.
        mUiCheckbox.radioButtonRoot = radioButtonRootTransform;
        // Owned items show the wear checkbox instead of the buy button, and CostCallback flips the
        // same pair after a purchase. The buff array built next keeps the order gold, life, slow,
        // speed, and each field must parse as an integer.
        NGUITools.SetActive(buyBtnGameObject, !MUiFashion.Own);
        NGUITools.SetActive(checkboxObject, MUiFashion.Own);
        //buff数组赋值
        buffs = new int[]{System.Convert.ToInt32(MUiFashion.Gold),
                          System.Convert.ToInt32(MUiFashion.Life),
                          System.Convert.ToInt32(MUiFashion.Slow),
                          System.Convert.ToInt32(MUiFashion.Speed)};
        //如果价格为0的情况
        if (MUiFashion.Price.Equals("0"))
        {
            //隐藏金币图标
            NGUITools.SetActive(gos[0], false);
            NGUITools.SetActive(gos[1], true);
        }
        else
        {
            //显示金币图标
            NGUITools.SetActive(gos[0], true);
            NGUITools.SetActive(gos[1], false);
        }
    }
    /// <summary>
    /// 设置buff
    /// </summary>
    private void SetBuff(int[] mBuffs, bool state)
    {
        // Sends the array to the panel together with the item's Type. Callers pass either this
        // item's buffs or an all-zero array that clears the type.
        mainView_006_panel_fashion_new.Init.SetBuffs(MUiFashion.Type, mBuffs, state);
    }
    /// <summary>
    /// 设置拥有状态
    /// </summary>
    public void SetOwnState()
    {
        // Once the item is owned, further calls return here and change nothing.
        if (MUiFashion.Own)
        {
            return;
        }
        MUiFashion.Own = true;
        redLineUiSprite.enabled = true;
    }
    /// <summary>
    /// 设置穿戴状态
    /// </summary>
    public void SetDressState(bool dress, bool own)
    {
        MUiFashion.Dress = dress;
        // The choose marker's visibility comes from own, while Dress takes dress.
        NGUITools.SetActive(chooseUiSprite.gameObject, own);
    }
    /// <summary>
    /// 设置穿戴状态
    /// </summary>
    public void SetDressState(bool dress)
    {
        MUiFashion.Dress = dress;
    }
    /// <summary>
    /// 选中服饰
    /// </summary>
    public void SelectFashion()
    {
        // Hides the preview sprite and glow that ClickItem and ClickBuy turn on.
        NGUITools.SetActive(mSkeletonAnimation.gameObject, false);
        NGUITools.SetActive(EffectGO, false);
    }
    /// <summary>
    /// 脱掉服饰
    /// </summary>
    private void GetOffFashion()
    {
        // Type codes "0" to "4" clear the hat, tie, clothes, shoes and umbrella flags. Any other
        // Type changes nothing.
        if (MUiFashion.Type.Equals("0"))
        {
            Global.isHat = false;
        }
        else if (MUiFashion.Type.Equals("1"))
        {
            Global.isTie = false;
        }
        else if (MUiFashion.Type.Equals("2"))
        {
            Global.isClothes = false;
        }
        else if (MUiFashion.Type.Equals("3"))
        {
            Global.isShoes = false;
        }
        else if (MUiFashion.Type.Equals("4"))
        {
            Global.isUmbrella = false;
        }
    }
    /// <summary>
    /// 保存装备配置
    /// </summary>
    private void SaveEntityConfig()
    {
        // HaveFashions holds one item per type, so a later item of the same type overwrites the
        // earlier one.
        if (Global.HaveFashions.ContainsKey(MUiFashion.Type))
        {
            Global.HaveFashions[MUiFashion.Type] = MUiFashion;
        }
        else
        {
            Global.HaveFashions.Add(MUiFashion.Type, MUiFashion);
        }
    }
    /// <summary>
    /// 删除装备配置
    /// </summary>
    private void DeleteEntityConfig()
    {
        // Removes whatever item is stored for this type. A missing key changes nothing.
        if (Global.HaveFashions.ContainsKey(MUiFashion.Type))
        {
            Global.HaveFashions.Remove(MUiFashion.Type);
        }
    }
    /// <summary>
    /// 下载动画预制件
    /// </summary>
    private void DownLoadAnimationPrefab(string assetbundlename, string path)
    {
        // LoadSceneAction is passed as the callback that LoadScene invokes.
        DownloadUpdatePanelScript.Init.LoadScene(assetbundlename, path, LoadSceneAction);
    }
    private void LoadSceneAction()
    {
        // 已加载则返回
        if(Global.AnimationPrefabsInScene.ContainsKey(MUiFashion.Type)){
            // The dictionary is keyed by Type. Once any prefab is stored for this type, later
            // items of that type return here without loading their own bundle.
            return;
        }
        // 加载服饰
        AddFashionGO(MUiFashion.AssetBundleName);
    }
    /// <summary>
    /// 文件本地化路径
    /// </summary>
    string FileLocalPath()
    {
        // Builds a file URL for the local clothes bundle folder. The default uses the working
        // directory, and Android and iOS replace it with their own roots. Every variant ends with
        // a separator so that a bundle file name can be appended.
        string str = "file://"+System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "Assetbundles"+System.IO.Path.DirectorySeparatorChar+"clothes"+System.IO.Path.DirectorySeparatorChar;
        if (Application.platform == RuntimePlatform.Android)
        {
            str = "file:///mnt/sdcard/Assetbundles/clothes/";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            str = "file://" + Application.persistentDataPath + "/Assetbundles/clothes/";
        }
        return str;
    }
    /// <summary>
    /// FileName 文件名
    /// </summary>
    public void AddFashionGO(string FileName)
    {
        StartCoroutine(LoadFashionGO(FileName));
    }
    IEnumerator LoadFashionGO(string FileName)
    {
        string filePath = FileLocalPath() + FileName;
        WWW www = new WWW(filePath);
        yield return www;
        // A load error ends the coroutine without logging and leaves the dictionary unchanged.
        if (!string.IsNullOrEmpty(www.error))
            yield break;
        if (www.assetBundle.mainAsset == null)
            Debug.LogError(" main asset is null");
        // A missing main asset, or one that is not a GameObject, is only logged. The assignment
        // below still runs and stores null for the type.
        GameObject mGameObject = www.assetBundle.mainAsset as GameObject;
        if (mGameObject == null)
            Debug.LogError("is null");
        Global.AnimationPrefabsInScene[MUiFashion.Type] = mGameObject;
        // Unload(false) releases the bundle while the prefab already taken from it stays usable.
        www.assetBundle.Unload(false);
        www.Dispose();
    }

    //保存成就数据的回调
    private void saveAchievementCallback(string mstr)
    {
        //判断成就类表里面是否有这个成就的ID
        if(!Global.CurrentRole.achievements.ContainsKey(mstr)){
            //add
            Global.CurrentRole.achievements.Add(mstr, mstr);
        }
    }
}
