/*
 * Enlarges whichever grid item sits at the centre of a horizontally scrolling NGUI panel and
 * shrinks the others, and lets the Q and E keys step the panel by one item. Start caches the
 * panel's SpringPanel and its child UIGrid named "grids", then runs SetCenter once. Update moves
 * the spring target when a key is pressed. LateUpdate then calls SetCenter every frame, which
 * reads the panel's local x after any movement in that frame. Items are treated as 280 units
 * apart, with item 0 centred at x = 280 and each later item 280 further left.
 */
using UnityEngine;

public class fashionCenter : MonoBehaviour 
{
	
	public UIDraggablePanel NorGameUiDraggablePanel;	// 正常游戏中滑动界面
	
	/// <summary>
	/// Update moves this spring's target and re-enables it so the panel slides to a new stop.
	/// </summary>
	private SpringPanel _norGameSpringPanel;
	private UIGrid _uiGrid;
	
	private void Start(){
		Initialization();
		SetCenter();
	}
	
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.E))
		{
			// The shift is based on the stored target, not the current position, so quick presses
			// add up. For example, two E presses from 0 give -560, which is the band for child 3.
			// No range is enforced here.
			float x = _norGameSpringPanel.target.x - 280;
			_norGameSpringPanel.target = new Vector3(x, _norGameSpringPanel.target.y, _norGameSpringPanel.target.z);
			// Enabling the component makes the panel spring toward the new target.
			_norGameSpringPanel.enabled = true;
		}
		if (Input.GetKeyDown(KeyCode.Q))
		{
			float x = _norGameSpringPanel.target.x + 280;
			_norGameSpringPanel.target = new Vector3(x, _norGameSpringPanel.target.y, _norGameSpringPanel.target.z);
			_norGameSpringPanel.enabled = true;
		}
	}

	private void Initialization()
	{
		_norGameSpringPanel = NorGameUiDraggablePanel.GetComponent<SpringPanel>();
		// The grid must be a direct child named "grids". If it is missing, FindChild yields null
		// and the GetComponent call throws.
		_uiGrid = NorGameUiDraggablePanel.transform.FindChild("grids").GetComponent<UIGrid>();
	}
	
	private void LateUpdate()
	{
		// An empty grid skips SetCenter here. When the grid is not empty, the bands below still
		// assume the matched child index exists.
		if (_uiGrid.transform.childCount != 0)
		{
			SetCenter();
		}
	}
	
	private void SetCenter()
	{
		// Each block tests a band of ±10 around one stop: [270,290] selects child 0, [-10,10]
		// child 1, [-290,-270] child 2, and so on down to [-1410,-1390] for child 6. The bands
		// never overlap, so at most one block runs per call. For example, x = -560 selects child
		// 3.
		if (NorGameUiDraggablePanel.transform.localPosition.x <= 290)
		{
			if (NorGameUiDraggablePanel.transform.localPosition.x >= 270)
			{
				Transform childTransform = _uiGrid.transform.GetChild(0);
				// The centred child is tweened to scale 1.3 over 0.1 s, and the loop below tweens
				// every other child back to scale 1.
				TweenScale.Begin(childTransform.gameObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
				
				for (int i = 0; i < _uiGrid.transform.childCount; i++)
				{
					// Children are matched by name, so any sibling with the same name as the
					// centred child is also skipped.
					if (_uiGrid.transform.GetChild(i).name.Equals(childTransform.name))
					{
						continue;
					}
					TweenScale.Begin(_uiGrid.transform.GetChild(i).gameObject, 0.1f, new Vector3(1f, 1f, 1f));
				}
			}
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= 10)
		{
			if (NorGameUiDraggablePanel.transform.localPosition.x >= -10)
			{
				Transform childTransform = _uiGrid.transform.GetChild(1);
				TweenScale.Begin(childTransform.gameObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
				
				for (int i = 0; i < _uiGrid.transform.childCount; i++)
				{
					if (_uiGrid.transform.GetChild(i).name.Equals(childTransform.name))
					{
						continue;
					}
					TweenScale.Begin(_uiGrid.transform.GetChild(i).gameObject, 0.1f, new Vector3(1f, 1f, 1f));
				}
			}
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= -270)
		{
			if (NorGameUiDraggablePanel.transform.localPosition.x >= -290)
			{
				Transform childTransform = _uiGrid.transform.GetChild(2);
				TweenScale.Begin(childTransform.gameObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
				
				for (int i = 0; i < _uiGrid.transform.childCount; i++)
				{
					if (_uiGrid.transform.GetChild(i).name.Equals(childTransform.name))
					{
						continue;
					}
					TweenScale.Begin(_uiGrid.transform.GetChild(i).gameObject, 0.1f, new Vector3(1f, 1f, 1f));
				}
			}
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= -550)
		{
			if (NorGameUiDraggablePanel.transform.localPosition.x >= -570)
			{
				Transform childTransform = _uiGrid.transform.GetChild(3);
				TweenScale.Begin(childTransform.gameObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
				
				for (int i = 0; i < _uiGrid.transform.childCount; i++)
				{
					if (_uiGrid.transform.GetChild(i).name.Equals(childTransform.name))
					{
						continue;
					}
					TweenScale.Begin(_uiGrid.transform.GetChild(i).gameObject, 0.1f, new Vector3(1f, 1f, 1f));
				}
			}
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= -830)
		{
			if (NorGameUiDraggablePanel.transform.localPosition.x >= -850)
			{
				Transform childTransform = _uiGrid.transform.GetChild(4);
				TweenScale.Begin(childTransform.gameObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
				
				for (int i = 0; i < _uiGrid.transform.childCount; i++)
				{
					if (_uiGrid.transform.GetChild(i).name.Equals(childTransform.name))
					{
						continue;
					}
					TweenScale.Begin(_uiGrid.transform.GetChild(i).gameObject, 0.1f, new Vector3(1f, 1f, 1f));
				}
			}
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= -1110)
		{
			if (NorGameUiDraggablePanel.transform.localPosition.x >= -1130)
			{
				Transform childTransform = _uiGrid.transform.GetChild(5);
				TweenScale.Begin(childTransform.gameObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
				
				for (int i = 0; i < _uiGrid.transform.childCount; i++)
				{
					if (_uiGrid.transform.GetChild(i).name.Equals(childTransform.name))
					{
						continue;
					}
					TweenScale.Begin(_uiGrid.transform.GetChild(i).gameObject, 0.1f, new Vector3(1f, 1f, 1f));
				}
			}
		}
		if (NorGameUiDraggablePanel.transform.localPosition.x <= -1390)
		{
			if (NorGameUiDraggablePanel.transform.localPosition.x >= -1410)
			{
				Transform childTransform = _uiGrid.transform.GetChild(6);
				TweenScale.Begin(childTransform.gameObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
				
				for (int i = 0; i < _uiGrid.transform.childCount; i++)
				{
					if (_uiGrid.transform.GetChild(i).name.Equals(childTransform.name))
					{
						continue;
					}
					TweenScale.Begin(_uiGrid.transform.GetChild(i).gameObject, 0.1f, new Vector3(1f, 1f, 1f));
				}
			}
		}
	}
}
