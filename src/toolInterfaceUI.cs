/*
 * Runs the tool shop screen: shows the role's gold, wires the back, buy, yes and no buttons, and
 * uses NGUI centering to enlarge the item in the middle of the draggable list. onSceneFinished
 * scales the centered item up to 1.3 and stores it in centerObject; onSceneDragFinished later
 * shrinks that stored item back to 1.
 */
using UnityEngine;
using System;

public class toolInterfaceUI : MonoBehaviour {

	public GameObject BackBtn;
	public GameObject BuyBtn;
	public GameObject BuyWin;
	public GameObject YesBtn;
	public GameObject NoBtn;

	public GameObject ToolPanel;
	public GameObject Grids;
	public GameObject ToolItemPrefab;
	
	public UILabel labelGold;
	
	UIGrid gd;
	
	UICenterOnChild coc;
	
	UIDraggablePanel dp;
	
	GameObject centerObject;

	// Use this for initialization
	void Start () {
		
		labelGold.text = Convert.ToString(Global.CurrentRole.money);
		
		UIEventListener.Get(BackBtn).onClick  = BtnBack;
		UIEventListener.Get(BuyBtn).onClick   = BtnBuy;
		UIEventListener.Get(YesBtn).onClick   = BtnYes;
		UIEventListener.Get(NoBtn).onClick    = BtnNo;

		coc = Grids.GetComponent<UICenterOnChild>();
		
		// The centering and drag components are optional; without them the item scaling is simply
		// not wired.
		if(coc)
		{
			coc.onFinished += onSceneFinished;
		}
		
		dp = ToolPanel.GetComponent<UIDraggablePanel>();
		
		if(dp)
		{
			dp.onDragFinished += onSceneDragFinished;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void InitializeSceneGrid()
	{
		gd = Grids.GetComponent<UIGrid>();
		
		Transform tr = Grids.transform;
		
		// Always makes ten items; i stays below 10, so every name takes the "0" prefix and runs
		// from "00Item" to "09Item".
		for(int i = 0;i<10;i++)
		{
			GameObject gb = Instantiate(ToolItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			
			if(i < 10)
			{
				gb.name = "0"+i+"Item";
			}
			else
			{
				gb.name = i+"Item";
			}
			
			gb.transform.parent = tr;
			
			gb.transform.localScale = Vector3.one;
		}
		
		
		// Asks the UIGrid to lay out the new children.
		gd.repositionNow = true;
	}
	
	void InitializeGrid(UIGrid grid, GameObject grids, GameObject item, int Num)
	{
		// The grid passed in is replaced by the UIGrid on `grids`, and the repositioning below
		// applies to that component.
		grid = grids.GetComponent<UIGrid>();
		
		Transform tr = grids.transform;
		
		for(int i = 0;i<Num;i++)
		{
			GameObject gb = Instantiate(item, Vector3.zero, Quaternion.identity) as GameObject;
			
			// Pads indexes below 10 with a leading zero, so 3 gives "03Item" and 12 gives
			// "12Item", which keeps the names in index order when sorted.
			if(i < 10)
			{
				gb.name = "0"+i+"Item";
			}
			else
			{
				gb.name = i+"Item";
			}
			
			gb.transform.parent = tr;
			
			gb.transform.localScale = Vector3.one;
		}
		
		
		grid.repositionNow = true;
	}
	
	
	void BtnBack(GameObject backBtn)
	{
		Application.LoadLevel("006shopInterface");
	}
	
	void BtnBuy(GameObject buyBtn)
	{
		NGUITools.SetActive(BuyWin, true);			
	}
	
	void BtnYes(GameObject yesBtn)
	{
		NGUITools.SetActive(BuyWin, false);	
	}
	
	void BtnNo(GameObject noBtn)
	{
		NGUITools.SetActive(BuyWin, false);		
	} 
	
	void onSceneFinished()
	{
		// Remembered so that onSceneDragFinished can shrink the same item back to normal size once
		// dragging stops.
		centerObject = coc.centeredObject;
		
		if(centerObject)
		{
			TweenScale.Begin(centerObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
		}
	}
	
	void onSceneDragFinished()
	{
		if(centerObject)
		{
			TweenScale.Begin(centerObject, 0.1f, new Vector3(1f, 1f, 1f));
		}
	}
}
