/*
 * Scales up whichever of three grid cards the draggable panel is centred on, and lets the E and Q
 * keys step the panel by one card. Start caches the SpringPanel and grid before its first
 * SetCenter, and SetCenter then runs every LateUpdate.
 */
using UnityEngine;
public class MyCenter : MonoBehaviour
{
	public UIDraggablePanel NorGameUiDraggablePanel;
	private SpringPanel _norGameSpringPanel;
	private UIGrid _uiGrid;
	// Use this for initialization
	void Start ()
	{
		Initialization ();
		if (_uiGrid.transform.childCount != 0) {
			SetCenter ();
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.E)) {
			//往左
			float x = _norGameSpringPanel.target.x - 320;
			_norGameSpringPanel.target = new Vector3 (x, _norGameSpringPanel.target.y, _norGameSpringPanel.target.z);
			_norGameSpringPanel.enabled = true;
		}
		if (Input.GetKeyDown (KeyCode.Q)) {
			//往右
			float x = _norGameSpringPanel.target.x + 320;
			_norGameSpringPanel.target = new Vector3 (x, _norGameSpringPanel.target.y, _norGameSpringPanel.target.z);
			_norGameSpringPanel.enabled = true;
		}
	}

	private void Initialization ()
	{
		_norGameSpringPanel = NorGameUiDraggablePanel.GetComponent<SpringPanel> ();
		_uiGrid = NorGameUiDraggablePanel.transform.FindChild ("grids").GetComponent<UIGrid> ();
	}

	void LateUpdate ()
	{
		if (_uiGrid.transform.childCount != 0) {
			SetCenter ();
		}
	}

	private void SetCenter ()
	{
		// The windows are: x from -30 to 30 picks child 0, -360 to -250 picks child 1, and -660 to
		// -600 picks child 2. For example, x = -320 falls in the second window, so child 1 tweens
		// to (1.6, 1.5, 1) over 0.1 s and the other children tween back to (1, 1, 1). Outside all
		// windows the scales are left as they are.
		if (NorGameUiDraggablePanel.transform.localPosition.x <= 30 &&
		    NorGameUiDraggablePanel.transform.localPosition.x >= -30) {
			Transform mTransform = _uiGrid.transform.GetChild (0);
			TweenScale.Begin (mTransform.gameObject, 0.1f, new Vector3 (1.6f, 1.5f, 1));
			// Children are skipped by name, so a child sharing the selected card's name is also
			// left untouched.
			for (int i = 0; i < _uiGrid.transform.childCount; i++) {
				if (_uiGrid.transform.GetChild (i).name.Equals (mTransform.name)) {
					continue;
				}
				TweenScale.Begin (_uiGrid.transform.GetChild (i).gameObject, 0.1f, new Vector3 (1, 1, 1));
			}
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= -250 &&
		    NorGameUiDraggablePanel.transform.localPosition.x >= -360) {
			Transform mTransform = _uiGrid.transform.GetChild (1);
			TweenScale.Begin (mTransform.gameObject, 0.1f, new Vector3 (1.6f, 1.5f, 1));
			for (int i = 0; i < _uiGrid.transform.childCount; i++) {
				if (_uiGrid.transform.GetChild (i).name.Equals (mTransform.name)) {
					continue;
				}
				TweenScale.Begin (_uiGrid.transform.GetChild (i).gameObject, 0.1f, new Vector3 (1, 1, 1));
			}
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= -600 &&
		    NorGameUiDraggablePanel.transform.localPosition.x >= -660) {
			Transform mTransform = _uiGrid.transform.GetChild (2);
			TweenScale.Begin (mTransform.gameObject, 0.1f, new Vector3 (1.6f, 1.5f, 1));
			for (int i = 0; i < _uiGrid.transform.childCount; i++) {
				if (_uiGrid.transform.GetChild (i).name.Equals (mTransform.name)) {
					continue;
				}
				TweenScale.Begin (_uiGrid.transform.GetChild (i).gameObject, 0.1f, new Vector3 (1, 1, 1));
			}
		}
	}
}
