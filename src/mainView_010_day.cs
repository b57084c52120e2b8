/*
 * Shows the daily login reward panel: Start reads the consecutive-day count from PlayerPrefs,
 * lights the sprites for that day, and the Get button credits that day's reward. Day 1 and day 6
 * (and any later day) add diamonds through SaveDiamond, while other days add gold through
 * SaveLoadGold. Both callbacks refresh the main view counters, remove the loading overlay and
 * destroy the panel. Destroying the panel fires OnDisable, which opens the award panel next.
 */
using UnityEngine;

public class mainView_010_day : MonoBehaviour {
	public GameObject AwardGameObject;	
	Transform contentTransform;
	GlobalMethod mGlobalMethod;
	public UISprite[] UiSprites;/// <summary>
	/// 接收下标
	/// </summary>
	public UISprite[] GetUiSprites;
	/// <summary>
	/// 当前下标
	/// </summary>
	public UISprite[] CurrentUiSprites;
	public GameObject GetBtn;
	int[] dayRewards;
	/// <summary>
	/// Set after the first click so later clicks are ignored while the save is in flight.
	/// </summary>
	bool isGet;
	void Awake(){
		mGlobalMethod = GetComponent<GlobalMethod>();
		UIEventListener.Get(GetBtn).onClick = ClickGet;
		contentTransform = mainviewUI.Init.contectsTransform;
	}
	void ClickGet(GameObject go){
		if(isGet)return;
		GetGold(Global.CurrentRole.LoadNum);
		isGet = true;
	}
	// Use this for initialization
	void Start () {
		// The stored count also becomes the role's LoadNum, which is then used as an index into
		// dayRewards and the sprite arrays.
		Global.CurrentRole.LoadNum = PlayerPrefs.GetInt("continuous");
		// One entry per day index 0..6; GetGold and ShowGet clamp the index to 6 so it stays in
		// range.
		dayRewards = new int[]{600,10,1200,1500,5000,2500,20};
		ShowGet(Global.CurrentRole.LoadNum);
	}
	/// <summary>
	/// 获取金币 （1）和 6  钻石
	/// </summary>
	/// <param name="day">Day.</param>
	void GetGold(int day){
		if(day>6){
			day=6;
		}
		// Example: day 3 takes the else branch and adds dayRewards[3] = 1500 gold, while day 6
		// adds dayRewards[6] = 20 diamonds.
		if(day==1||day==6){
			Global.CurrentRole.DiamondNum += dayRewards[day];
			mGlobalMethod.CreateLoading(transform);
			SaveGoldConfig mSaveGold = new SaveGoldConfig ();
			mSaveGold.RoleId = Global.CurrentRole._id;
			mSaveGold.Num = Global.CurrentRole.DiamondNum;
			mSaveGold.starNum = Global.CurrentRole.starNum;
			mGlobalMethod.SaveDiamond(mSaveGold,
			delegate(Role mrole) {
				// Replies for another owner are ignored, so the overlay and panel stay until a
				// matching role comes back.
				if(mrole.owner.Equals(Global.CurrentRole.owner)){
					Global.CurrentRole = mrole;
					//替换UI-------------------
					mainviewUI.Init.SetGoldNum(Global.CurrentRole.money.ToString());
					mainviewUI.Init.SetDiamondNum(Global.CurrentRole.DiamondNum.ToString());
					mGlobalMethod.DeleteLoading();
					Destroy(gameObject);
				}
			});
		}
		else{
			Global.CurrentRole.money += dayRewards[day];
			SaveGoldConfig mSaveGold = new SaveGoldConfig ();
			mSaveGold.Num = Global.CurrentRole.money;
			mSaveGold.RoleId = Global.CurrentRole._id;
			mGlobalMethod.CreateLoading(transform);
			mGlobalMethod.SaveLoadGold(mSaveGold,saveGoldCallback);
		}
	}
	void saveGoldCallback(Role mRole){
		if(mRole.owner.Equals(Global.CurrentRole.owner)){
			Global.CurrentRole = mRole;
			//替换UI-------------------
			mainviewUI.Init.SetGoldNum(Global.CurrentRole.money.ToString());
			mGlobalMethod.DeleteLoading();
			Destroy(gameObject);
		}
	}
	void ShowGet(int mDay){
		if(mDay>6){
			mDay=6;
		}
		// Example: mDay = 3 enables GetUiSprites[0..2] as already claimed, then UiSprites[3] and
		// CurrentUiSprites[3] for today.
		for (int i = 0,maxi =mDay; i < maxi; i++) {
			GetUiSprites[i].enabled = true;
		}
		UiSprites[mDay].enabled = true;
		CurrentUiSprites[mDay].enabled = true;
	}
	/// <summary>
	/// Runs when the panel is destroyed after a save, so the award panel always follows this one.
	/// </summary>
	void OnDisable(){
		InitializeAward();
	}

	void InitializeAward()
	{
		GameObject mAward = Instantiate (AwardGameObject) as GameObject;
		mAward.transform.parent = contentTransform;
		// The z of -50 is in local space under contentTransform.
		mAward.transform.localPosition=  new Vector3(0,0,-50f);
		mAward.transform.localScale = Vector3.one;
	}
}
