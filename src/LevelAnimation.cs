/*
 * Plays a chapter animation for whichever of three level cards the draggable panel is centred on.
 * Awake caches three chapter objects and their background sprites by fixed child paths, and Start
 * hides all three animations. Every LateUpdate then reads the panel's x position to pick the card.
 */
using UnityEngine;
public class LevelAnimation : MonoBehaviour
{
	public UIDraggablePanel NorGameUiDraggablePanel;
	private GameObject[] levelGameObjects;
	private UISprite[] levelSprites;
	private UIGrid _uiGrid;
	// Use this for initialization
	void Awake ()
	{
		levelGameObjects = new GameObject[3];
		levelGameObjects[0] = transform.FindChild ("grids/1/DiYiZhang").gameObject;
		levelGameObjects [1] = transform.FindChild ("grids/2/DiErZhang").gameObject;
		levelGameObjects [2] = transform.FindChild ("grids/3/DiSanZhang").gameObject;
		levelSprites = new UISprite[3];
		levelSprites [0] = transform.FindChild ("grids/1/001_image_background").GetComponent<UISprite> ();
		levelSprites [1] = transform.FindChild ("grids/2/001_image_background").GetComponent<UISprite> ();
		levelSprites [2] = transform.FindChild ("grids/3/001_image_background").GetComponent<UISprite> ();
		_uiGrid = transform.FindChild ("grids").GetComponent<UIGrid> ();
	}
	void Start ()
	{
		foreach (GameObject levelGameObj in levelGameObjects)
		{
			NGUITools.SetActive (levelGameObj, false);
		}
	}
	void LateUpdate ()
	{
		if (_uiGrid.transform.childCount != 0) {
			SetCenter ();
		}
	}
	private void SetCenter ()
	{
		// Each window matches one card: x from -10 to 10 selects card 0, -340 to -300 card 1, and
		// -660 to -620 card 2. Any x between the windows changes nothing, so the last card shown
		// stays active.
		if (NorGameUiDraggablePanel.transform.localPosition.x <= 10 &&
			NorGameUiDraggablePanel.transform.localPosition.x >= -10) {
			SetActiveAnimation (0);
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= -300 &&
			NorGameUiDraggablePanel.transform.localPosition.x >= -340) {
			SetActiveAnimation (1);
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= -620 &&
			NorGameUiDraggablePanel.transform.localPosition.x >= -660) {
			SetActiveAnimation (2);
		}
	}
	private void SetActiveAnimation (int mIndex)
	{
		Transform mTransform = _uiGrid.transform.GetChild (mIndex);
		NGUITools.SetActive (levelGameObjects [mIndex], true);
		levelSprites [mIndex].enabled = false;
		// Grid child i is paired with array slot i, so the grid may hold at most three children.
		// Children whose name differs from the selected one show their background and hide their
		// animation.
		for (int i = 0; i < _uiGrid.transform.childCount; i++) {
			if (_uiGrid.transform.GetChild (i).name.Equals (mTransform.name)) {
				continue;
			}
			NGUITools.SetActive (levelGameObjects [i], false);
			levelSprites [i].enabled = true;
		}
	}
}
