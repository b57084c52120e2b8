/*
 * Runs the free gift box panel. Opening the box swaps the box for the award view and draws a
 * weighted random gold prize from Global.Lotteries into reward. Get saves money plus reward
 * through SaveLoadGold, refreshes the gold number image and destroys the panel. Back only shows
 * loading and destroys the panel. Either way OnDisable then spawns the notice panel when an update
 * notice is pending.
 */
using UnityEngine;
using FreePrizeDraw;
using System.Collections.Generic;
using System;

public class mainView_012_award : MonoBehaviour {
	public GameObject BtnBackGO;
	public GameObject BtnOpenGO;
	public GameObject BtnGetGO;
	public GameObject giftboxGO;
	public GameObject AwardGO;
	public UILabel AwardUiLabel;

	public GameObject NotiPanel;
	
	Transform myTransform;
	GlobalMethod mGlobalMethod;
	/// <summary>
	/// 父对象的transform
	/// </summary>
	Transform parentTransform;
	/// <summary>
	/// Stays 0 until FreePrizeDraw runs; the Get button is hidden in Start and shown only by
	/// ClickOpen, so a draw always comes first.
	/// </summary>
	int reward;
	
	StringToNumimage goldStringToNumimage;
	/// <summary>
	/// Pairs a lottery ID with its probability, kept in Lotteries order, which sets the order of
	/// the cumulative intervals.
	/// </summary>
	List<KeyValuePair<long, double>> elements = new List<KeyValuePair<long, double>>();
	void Awake()
	{
		UIEventListener.Get(BtnBackGO).onClick = ClickBack;
		UIEventListener.Get(BtnOpenGO).onClick = ClickOpen;
		UIEventListener.Get(BtnGetGO).onClick = ClickGet;
		myTransform = transform;
		mGlobalMethod = GetComponent<GlobalMethod>();
		
	}
	
	void ClickGet(GameObject go)
	{
		SaveGoldConfig mSaveGold = new SaveGoldConfig ();
		mSaveGold.Num = Global.CurrentRole.money+reward;
		mSaveGold.RoleId = Global.CurrentRole._id;
		mSaveGold.starNum = Global.CurrentRole.starNum;
		mGlobalMethod.CreateLoading(transform);
		
		mGlobalMethod.SaveLoadGold(mSaveGold,saveGoldBackBtnCallback);
	}
	
	void saveGoldBackBtnCallback(Role mRole){
		// Replies for another owner leave the loading overlay and panel in place.
		if(mRole.owner==Global.CurrentRole.owner){
			Global.CurrentRole = mRole;
			goldStringToNumimage.SetNumToImage(Global.CurrentRole.money.ToString());
			mGlobalMethod.DeleteLoading();
			Destroy(gameObject);
		}
	}
	
	void ClickOpen(GameObject go)
	{
		NGUITools.SetActive(AwardGO,true);
		NGUITools.SetActive(giftboxGO,false);
		NGUITools.SetActive(BtnGetGO,true);
		NGUITools.SetActive(BtnOpenGO,false);

		this.FreePrizeDraw();
	}
	void ClickBack(GameObject go)
	{		
		// The overlay is created but not removed here; the destroyed panel's OnDisable goes on to
		// the notice panel.
		mGlobalMethod.CreateLoading(myTransform);
		Destroy(gameObject);
	}

	// Use this for initialization
	void Start () {
		parentTransform = mainviewUI.Init.contectsTransform;
		goldStringToNumimage = mainviewUI.Init.GetComponent<StringToNumimage>();
		NGUITools.SetActive(BtnGetGO,false);
	}

	void OnDisable(){
		InitializeNoti();
	}
	void InitializeNoti()
	{
		if(Global.isUpDateNoti==false)
		{
			return;
		}
		GameObject mNoti = Instantiate (NotiPanel) as GameObject;
		mNoti.transform.parent = parentTransform;
		mNoti.transform.localPosition=  new Vector3(0,0,-50f);
		mNoti.transform.localScale = Vector3.one;
	}
	void FreePrizeDraw()
	{
		Dictionary<long, string> dic = new Dictionary<long, string>();
		
		foreach (var item in Global.Lotteries.Values) {
			long id = long.Parse(item.ID);
			// InvariantCulture makes "0.5" parse the same on devices whose locale uses a comma
			// decimal separator.
			double per = double.Parse(item.Probability, System.Globalization.CultureInfo.InvariantCulture);
			elements.Add(new KeyValuePair<long, double>(id, per));
			dic.Add(id, item.Number);
		}
		
		double[] values = new double[elements.Count];
		int elementIndex =0;
		foreach (var element in elements)
		{
			values[elementIndex] = element.Value;
			elementIndex++;
		}
		// iBase scales the fractional probabilities to whole numbers so the draw can use an
		// integer random value.
		long iBase = ToolMethods.GetBaseNumber(values);			
		
		double sum = 0;
		foreach (var element in elements)
		{
			sum += element.Value;
		}
		
		//使用一个随机数产生器
		System.Random random = new System.Random();
		//得到的结果
		long result=0;
		//根据概率抽取资源
		long rd = ToolMethods.GetRandomNumber(random, 1, iBase + 1);
		long start = 0;
		for(int i=0; i<elements.Count; i++)
		{
			// Thresholds are running totals of each scaled probability. Example: probabilities
			// 0.5, 0.3, 0.2 with iBase 10 give 5, 8, 10, so rd = 7 passes 5 and stops at 8,
			// picking the second entry.
			start +=(long)Math.Round(elements[i].Value*iBase);
			//因为概率是一种区间概率的模式，抽取的时候只要判断随机数落到的区间就可以知道中的是什么	
			if (rd <= start)
			{
				//取得概率事件
				result = elements[i].Key;
				break;
			}
		}
		//根据结果取得事件，根据事件取得结果做出响应动作-处理相关事件称出相应的中奖提示
		
		AwardUiLabel.text = "金币 X "+"[ffff00]"+dic[result]+"[-]";
		// The prize Number is kept as text for the label and converted here to the integer added
		// in ClickGet.
		reward=System.Convert.ToInt32(dic[result]);
	}

}
