using UnityEngine;

/// <summary>
/// The item and gift shop window (its prefab is named mainView_008_panel_gold): a row per gift.
/// </summary>
public class mainView_008_panel_tool : MonoBehaviour
{
    public GameObject GiftPrefab;
    public UIGrid GiftGrid;

    void Start()
    {
        Global.CurrentViewGo = gameObject;
        // GiftManager finds its gift by its object's name.
        foreach (string id in Global.Gifts.Keys)
        {
            GameObject go = Instantiate(GiftPrefab) as GameObject;
            go.name = id;
            go.transform.parent = GiftGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        GiftGrid.repositionNow = true;
    }

    // Redraws the main view's gold and diamonds.
    public void UpdateNum()
    {
        mainviewUI.Init.SetGoldNum(Global.CurrentRole.money.ToString());
        mainviewUI.Init.SetDiamondNum(Global.CurrentRole.DiamondNum.ToString());
    }
}
