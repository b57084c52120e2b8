/*
 * Lets three shop entries open the next shop step only when clicked while centred and unlocked.
 * Initialization wires each entry's click handler and caches its UISprite into gameObjUiSprites,
 * so that array needs at least three slots. It also finds the shop panel on the parent.
 */
using UnityEngine;

public class ShopClick : MonoBehaviour
{
	public GameObject[] GameObjects;
	public UIDraggablePanel DraggablePanel;
	private SpringPanel _springPanel;
	public UISprite[] gameObjUiSprites;
	private mainView_005_panel_shop _shopPanel;
	// Use this for initialization
	void Start ()
	{
		Initialization();
	}

	void Update ()
	{
	}

	private void Initialization ()
	{
		UIEventListener.Get (GameObjects [0]).onClick = NoGameObjects0OnClick;
		UIEventListener.Get(GameObjects[1]).onClick = NoGameObjects1OnClick;
		UIEventListener.Get(GameObjects[2]).onClick = NoGameObjects2OnClick;
		_springPanel = DraggablePanel.transform.GetComponent<SpringPanel>();
		_shopPanel=transform.parent.GetComponent<mainView_005_panel_shop>();
		gameObjUiSprites [0] = GameObjects [0].GetComponent<UISprite> ();
		gameObjUiSprites [1] = GameObjects [1].GetComponent<UISprite> ();
		gameObjUiSprites [2] = GameObjects [2].GetComponent<UISprite> ();
	}

	private void NoGameObjects2OnClick (GameObject go)
	{
		// Entry 2 counts as centred for panel x strictly between -1330 and -1310; entry 1 uses
		// -670 to -650 and entry 0 uses -10 to 10.
		if (DraggablePanel.transform.localPosition.x < -1310) {
			if (DraggablePanel.transform.localPosition.x > -1330) {
				// A sprite not tinted white marks a locked entry; the panel receives this
				// component's own GameObject, not the clicked one.
				if (gameObjUiSprites [2].color != Color.white) {
					return;
				}
				_shopPanel.onBtnShopNext(gameObject);
			}
		}
	}

	private void NoGameObjects1OnClick (GameObject go)
	{
		if (DraggablePanel.transform.localPosition.x < -650) {
			if (DraggablePanel.transform.localPosition.x > -670) {
				if (gameObjUiSprites [1].color != Color.white) {
					return;
				}
				_shopPanel.onBtnShopNext(gameObject);
			}
		}
	}

	private void NoGameObjects0OnClick (GameObject go)
	{
		if (DraggablePanel.transform.localPosition.x < 10) {
			if (DraggablePanel.transform.localPosition.x > -10) {
				if (gameObjUiSprites [0].color != Color.white) {
					return;
				}
				_shopPanel.onBtnShopNext(gameObject);
			}
		}
	}
}
