using UnityEngine;

/// <summary>
/// The outfit category picker.
/// </summary>
public class mainView_006_panel_fashion : MonoBehaviour
{
    // The outfit shop window's prefab.
    public GameObject mainViewFashionNewWindows;

    void Start()
    {
        Global.CurrentViewGo = gameObject;
    }

    // Opens the outfits of the centred category; go is the HatClick whose panel puts category i
    // at x = 280 - 280 i.
    public void onBtnFashionNext(GameObject go)
    {
        float x = go.GetComponent<HatClick>().DraggablePanel.transform.localPosition.x;
        int index = (int)System.Math.Round((280 - x) / 280);
        GameObject window = Instantiate(mainViewFashionNewWindows) as GameObject;
        window.transform.parent = mainviewUI.Init.contectsTransform;
        window.transform.localPosition = Vector3.zero;
        window.transform.localScale = Vector3.one;
        window.GetComponent<mainView_006_panel_fashion_new>().FashionType = index.ToString();
        Destroy(gameObject);
    }
}
