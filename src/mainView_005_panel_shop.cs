/*
 * Shop carousel of three pages at spring targets 0, -660 and -1320. The arrow buttons move the
 * target by 660 within that range. Next opens the fashion, scene or tool window for the page the
 * target sits on and then destroys the shop, and Back reactivates the main panel. Window prefabs
 * come from mainviewUI.Init in Start.
 */
using UnityEngine;
using U3DXT.iOS.IAP;
public class mainView_005_panel_shop : MonoBehaviour
{

    // !shopBack
    public GameObject btnShopBack;

    // !btnShopLeft
    public GameObject btnShopLeft;

    // !btnShopRight
    public GameObject btnShopRight;


    public SpringPanel shopSpringPanel;
    private GameObject mainViewFashionWindows;
    private GameObject mainviewPanel;
    private GameObject mainViewSceneWindows;
    private GameObject mainViewToolWindows;
    private Transform contentsTransform;

    private void Awake()
    {
        // GameObject.Find returns null when no active object is named "Contents", and reading
        // transform then throws.
        contentsTransform = GameObject.Find("Contents").transform;
    }

    void Start()
    {
        Global.CurrentViewGo = this.gameObject;
        mainViewFashionWindows = mainviewUI.Init.mainViewFashionWindows;
        mainviewPanel = mainviewUI.Init.mainviewPanel;
        mainViewSceneWindows = mainviewUI.Init.mainViewSceneWindows;
        mainViewToolWindows = mainviewUI.Init.mainViewToolWindows;

        UIEventListener.Get(btnShopBack).onClick = onBtnShopBack;
        UIEventListener.Get(btnShopLeft).onClick = onBtnShopLeft;
        UIEventListener.Get(btnShopRight).onClick = onBtnShopRight;

    }

    void Update()
    {

    }

    // !点击事件
    private void onBtnShopBack(GameObject mGameObject)
    {
        AudioController.Play("24001");

        // Back shows mainviewPanel again before removing the shop.
        NGUITools.SetActive(mainviewPanel, true);

        Destroy(this.gameObject);
    }

    // !next btn 事件
    public  void onBtnShopNext(GameObject mGameObject)
    {
        AudioController.Play("24001");
        // Each page matches within 10 units of its position; for example, a target of -655 opens
        // the scene window.
        if (shopSpringPanel.target.x >= -10 && shopSpringPanel.target.x <= 10)
        {
            GameObject window = GameObject.Instantiate(mainViewFashionWindows) as GameObject;
            window.transform.parent = contentsTransform;
            window.transform.localPosition = Vector3.zero;
            window.transform.localScale = Vector3.one;
        }
        else if (shopSpringPanel.target.x >= -670 && shopSpringPanel.target.x <= -650)
        {
            GameObject window = GameObject.Instantiate(mainViewSceneWindows) as GameObject;
            window.transform.parent = contentsTransform;
            window.transform.localPosition = Vector3.zero;
            window.transform.localScale = Vector3.one;
        }
        else if (shopSpringPanel.target.x >= -1330 && shopSpringPanel.target.x <= -1310)
        {
            GameObject window = GameObject.Instantiate(mainViewToolWindows) as GameObject;
            window.transform.parent = contentsTransform;
            window.transform.localPosition = Vector3.zero;
            window.transform.localScale = Vector3.one;
        }
        // The shop is destroyed even when no range matched and no window opened.
        Destroy(this.gameObject);
    }

    // !移动left方向
    private void onBtnShopLeft(GameObject mGameObject)
    {
        AudioController.Play("24001");
        // Left is allowed from -660 or -1320, each press adding 660; at 0 nothing moves.
        if (shopSpringPanel.target.x < 0 && shopSpringPanel.target.x >= -1320)
        {
            Vector3 tempVector3 = shopSpringPanel.target;
            shopSpringPanel.target = new Vector3(tempVector3.x + 660, tempVector3.y, tempVector3.z);
            // Enabling the SpringPanel starts its animation toward the new target.
            shopSpringPanel.enabled = true;
        }
    }

    private void onBtnShopRight(GameObject mGameObject)
    {
        AudioController.Play("24001");
        // Right is allowed from 0 or -660, each press subtracting 660; at -1320 nothing moves.
        if (shopSpringPanel.target.x <= 0 && shopSpringPanel.target.x > -1320)
        {
            Vector3 tempVector3 = shopSpringPanel.target;
            shopSpringPanel.target = new Vector3(tempVector3.x - 660, tempVector3.y, tempVector3.z);
            shopSpringPanel.enabled = true;
        }
    }
}
