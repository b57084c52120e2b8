/*
 * Handles the seven category tabs of the fashion panel. Each tab corresponds to a panel x
 * position: 280 for tab 0, then 280 units further left per tab, down to -1400 for tab 6. A click
 * while the panel is within 10 units of the tab's position calls the parent's onBtnFashionNext,
 * but only if that tab's sprite tint is exactly white. Otherwise the panel's SpringPanel is aimed
 * at that position and enabled.
 */
using UnityEngine;

public class HatClick : MonoBehaviour
{
    /// <summary>
    /// GameObjects and gameObjUiSprites are indexed 0 to 6, so both need at least seven entries.
    /// gameObjUiSprites is filled by index and must already have that length.
    /// </summary>
    public GameObject[] GameObjects;
    public UIDraggablePanel DraggablePanel;
    SpringPanel _springPanel;

    public UISprite[] gameObjUiSprites;
    private mainView_006_panel_fashion _mainView_006_panel_fashion;


    // Use this for initialization
    void Start()
    {
        Initialization();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void Initialization()
    {
        UIEventListener.Get(GameObjects[0]).onClick = NoGameObjects0OnClick;
        UIEventListener.Get(GameObjects[1]).onClick = NoGameObjects1OnClick;
        UIEventListener.Get(GameObjects[2]).onClick = NoGameObjects2OnClick;
        UIEventListener.Get(GameObjects[3]).onClick = NoGameObjects3OnClick;
        UIEventListener.Get(GameObjects[4]).onClick = NoGameObjects4OnClick;
        UIEventListener.Get(GameObjects[5]).onClick = NoGameObjects5OnClick;
        UIEventListener.Get(GameObjects[6]).onClick = NoGameObjects6OnClick;
        _springPanel = DraggablePanel.transform.GetComponent<SpringPanel>();
        // The parent object must carry mainView_006_panel_fashion, or later clicks at the right
        // position throw.
        _mainView_006_panel_fashion = transform.parent.GetComponent<mainView_006_panel_fashion>();
        gameObjUiSprites[0] = GameObjects[0].GetComponent<UISprite>();
        gameObjUiSprites[1] = GameObjects[1].GetComponent<UISprite>();
        gameObjUiSprites[2] = GameObjects[2].GetComponent<UISprite>();
        gameObjUiSprites[3] = GameObjects[3].GetComponent<UISprite>();
        gameObjUiSprites[4] = GameObjects[4].GetComponent<UISprite>();
        gameObjUiSprites[5] = GameObjects[5].GetComponent<UISprite>();
        gameObjUiSprites[6] = GameObjects[6].GetComponent<UISprite>();
    }

    void NoGameObjects6OnClick(GameObject go)
    {
        AudioController.Play("24001");
        // The tolerance window is 20 units wide: tab 6 counts as reached between -1410 and -1390.
        if (DraggablePanel.transform.localPosition.x < -1390f && DraggablePanel.transform.localPosition.x > -1410f)
        {
            // A tab whose tint is anything but exactly white ignores the click even when the panel
            // is in position.
            if (gameObjUiSprites[6].color != Color.white)
            {
                return;
            }
            // The handler passes this tab bar's own object, not the clicked tab.
            _mainView_006_panel_fashion.onBtnFashionNext(gameObject);
        }
        else
        {
            // Only x changes; the spring keeps its current y and z targets, and enabling it starts
            // the motion toward x.
            _springPanel.target = new Vector3(-1400f, _springPanel.target.y, _springPanel.target.z);
            _springPanel.enabled = true;
        }
    }

    void NoGameObjects5OnClick(GameObject go)
    {
        AudioController.Play("24001");
        if (DraggablePanel.transform.localPosition.x < -1110f && DraggablePanel.transform.localPosition.x > -1130f)
        {
            if (gameObjUiSprites[5].color != Color.white)
            {
                return;
            }
            _mainView_006_panel_fashion.onBtnFashionNext(gameObject);
        }
        else
        {
            _springPanel.target = new Vector3(-1120f, _springPanel.target.y, _springPanel.target.z);
            _springPanel.enabled = true;
        }
    }

    void NoGameObjects4OnClick(GameObject go)
    {
        AudioController.Play("24001");
        if (DraggablePanel.transform.localPosition.x < -830f && DraggablePanel.transform.localPosition.x > -850f)
        {
            if (gameObjUiSprites[4].color != Color.white)
            {
                return;
            }
            _mainView_006_panel_fashion.onBtnFashionNext(gameObject);
        }
        else
        {
            _springPanel.target = new Vector3(-840f, _springPanel.target.y, _springPanel.target.z);
            _springPanel.enabled = true;
        }
    }

    void NoGameObjects3OnClick(GameObject go)
    {
        AudioController.Play("24001");
        if (DraggablePanel.transform.localPosition.x < -550f && DraggablePanel.transform.localPosition.x > -570f)
        {
            if (gameObjUiSprites[3].color != Color.white)
            {
                return;
            }
            _mainView_006_panel_fashion.onBtnFashionNext(gameObject);
        }
        else
        {
            _springPanel.target = new Vector3(-560f, _springPanel.target.y, _springPanel.target.z);
            _springPanel.enabled = true;
        }
    }

    void NoGameObjects2OnClick(GameObject go)
    {
        AudioController.Play("24001");
        if (DraggablePanel.transform.localPosition.x < -270f && DraggablePanel.transform.localPosition.x > -290f)
        {
            if (gameObjUiSprites[2].color != Color.white)
            {
                return;
            }
            _mainView_006_panel_fashion.onBtnFashionNext(gameObject);
        }
        else
        {
            _springPanel.target = new Vector3(-280f, _springPanel.target.y, _springPanel.target.z);
            _springPanel.enabled = true;
        }
    }

    void NoGameObjects1OnClick(GameObject go)
    {
        AudioController.Play("24001");
        // Tab 1 sits at x 0, so the window here spans -10 to 10.
        if (DraggablePanel.transform.localPosition.x < 10f && DraggablePanel.transform.localPosition.x > -10f)
        {
            if (gameObjUiSprites[1].color != Color.white)
            {
                return;
            }
            _mainView_006_panel_fashion.onBtnFashionNext(gameObject);
        }
        else
        {
            _springPanel.target = new Vector3(0f, _springPanel.target.y, _springPanel.target.z);
            _springPanel.enabled = true;
        }
    }

    void NoGameObjects0OnClick(GameObject go)
    {
        AudioController.Play("24001");
        // Tab 0 is the only tab at a positive x: 280, accepted between 270 and 290.
        if (DraggablePanel.transform.localPosition.x < 290f && DraggablePanel.transform.localPosition.x > 270f)
        {
            if (gameObjUiSprites[0].color != Color.white)
            {
                return;
            }
            _mainView_006_panel_fashion.onBtnFashionNext(gameObject);
        }
        else
        {
            _springPanel.target = new Vector3(280f, _springPanel.target.y, _springPanel.target.z);
            _springPanel.enabled = true;
        }
    }
}
