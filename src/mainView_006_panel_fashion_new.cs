using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The outfit shop window: the outfits of one type, the preview of the ones put on and the buffs of
/// the one looked at.
/// </summary>
public class mainView_006_panel_fashion_new : MonoBehaviour
{
    public static mainView_006_panel_fashion_new Init;

    // The outfit type listed; the category window sets it.
    public string FashionType = "0";

    public GameObject FashionPrefab;
    public UIGrid FashionGrid;

    // The preview the outfits' animation prefabs are put on.
    public Transform AnimationTransform;

    // Gold, life, slow and speed of the outfit looked at.
    public UILabel[] BuffLabels;
    public UILabel DescriptionLabel;

    private Transform mPanelTransform;
    private bool mIsDrop;
    private GameObject mCurrentItem;

    // Outfit type to its animation shown on the preview.
    private Dictionary<string, GameObject> mAnimations = new Dictionary<string, GameObject>();

    void Awake()
    {
        Init = this;
        mPanelTransform = FashionGrid.transform.parent;
    }

    void Start()
    {
        Global.CurrentViewGo = gameObject;
        foreach (UiFashion fashion in Global.Fashions.Values)
        {
            if (!fashion.Type.Equals(FashionType))
            {
                continue;
            }
            // FashionManager finds its outfit by its object's name.
            GameObject go = Instantiate(FashionPrefab) as GameObject;
            go.name = fashion.ID;
            go.transform.parent = FashionGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        FashionGrid.repositionNow = true;
    }

    // Moves the list one item per drag, as the pickers do.
    public void MovePanel(Vector2 delta, float minDelta, float strength)
    {
        if (Mathf.Abs(delta.x) < minDelta || mIsDrop)
        {
            return;
        }
        Vector3 pos = mPanelTransform.localPosition;
        float cell = FashionGrid.cellWidth;
        float x = delta.x < 0 ? pos.x - cell : pos.x + cell;
        if (x > 0 || x < -cell * (FashionGrid.transform.childCount - 1))
        {
            return;
        }
        mIsDrop = true;
        SpringPanel.Begin(mPanelTransform.gameObject, new Vector3(x, pos.y, pos.z), strength).onFinished = delegate() { mIsDrop = false; };
    }

    // Too little gold or diamonds: both are had from the recharge window.
    public void ShowRecharge(bool isDiamond)
    {
        GameObject go = Instantiate(mainviewUI.Init.rechargeViewWindows) as GameObject;
        go.transform.parent = mainviewUI.Init.contectsTransform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    public void SetCurrentMoney()
    {
        mainviewUI.Init.SetGoldNum(Global.CurrentRole.money.ToString());
        mainviewUI.Init.SetDiamondNum(Global.CurrentRole.DiamondNum.ToString());
    }

    // Puts the outfit's type animation on the preview, or takes it off.
    public void SetCurrentAnimation(UiFashion fashion, bool dress)
    {
        GameObject shown;
        if (mAnimations.TryGetValue(fashion.Type, out shown))
        {
            Destroy(shown);
            mAnimations.Remove(fashion.Type);
        }
        GameObject prefab;
        if (dress && Global.AnimationPrefabInShop.TryGetValue(fashion.Type, out prefab))
        {
            GameObject go = Instantiate(prefab) as GameObject;
            go.transform.parent = AnimationTransform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            mAnimations.Add(fashion.Type, go);
        }
    }

    // The item looked at: the one before drops its highlight.
    public void SetFashion(UiFashion fashion, GameObject item)
    {
        if (mCurrentItem != null && mCurrentItem != item)
        {
            mCurrentItem.GetComponent<FashionManager>().SelectFashion();
        }
        mCurrentItem = item;
        DescriptionLabel.text = fashion.Description;
    }

    // Put on (state true): the main view keeps the buffs by type; looked at: they are only shown.
    public void SetBuffs(string type, int[] buffs, bool state)
    {
        if (state)
        {
            mainviewUI.Init.SetBuffs(type, buffs);
            return;
        }
        for (int i = 0; i < BuffLabels.Length; i++)
        {
            BuffLabels[i].text = buffs[i].ToString();
        }
    }
}
