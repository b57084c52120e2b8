/*
 * Revive offer shown when a run ends. Initialization wires the buttons and picks the tip and
 * price. When Global.power is 0 it shows Tips[1] and costs Diamond[1]; otherwise it shows Tips[0]
 * and costs Diamond[0]. The cost is drawn as number images. No opens the not-completed window
 * under "004_Win_Complete" and closes.
 */
using UnityEngine;
using System;

public class gameStart_002_Win_Resurgence : MonoBehaviour
{
	public GameObject[] Tips;
	
	public GameObject NoCompletePrefab;
	
	public GameObject yesBtnGameObject;
	
	public GameObject NoBtnGameObject;
	
	private GlobalMethod mGlobalMethod;
	
	private Transform panelTransform;
	private Parkour mParkour;
	private gameStartUI mGameStartUi;
	
	
	public StringToNumimage MStringToNumimage;
	
	public int[] Diamond;
	
	public UILabel Labels;
	
	void Awake()
	{
		mGlobalMethod = GetComponent<GlobalMethod>();
		panelTransform = GameObject.Find("004_Win_Complete").transform;
		mParkour = GameObject.Find("Ren").GetComponent<Parkour>();
		mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
		mGameStartUi = gameStartUI.Init;
	}
	
	void Start()
	{
		Initialization();
	}

	private int timer;
	private bool mState;
	private int costDiamond;

	void Initialization()
	{
		UIEventListener.Get(yesBtnGameObject).onClick = YesBtn;
		UIEventListener.Get(NoBtnGameObject).onClick = NoBtn;
		
		timer = 3;
		mState = Global.power == 0;
		
		SetLabel1(mState);
	}
	
	void SetLabel1(bool state)
	{
		int i = state == false ? 0 : 1;
		NGUITools.SetActive(Tips[i], true);
		costDiamond = state ? Diamond[1] : Diamond[0];
		MStringToNumimage.SetNumToImage(costDiamond.ToString());
	}
	
	gunshiTest mGunshiTest;
	
	void YesBtn(GameObject go)
	{

		AudioController.Play("24001");
		// With enough diamonds, the balance is reduced locally before saving, so the saved value
		// is the new total (for example 50 - 20 = 30). Otherwise a purchase is started through
		// gunshiTest.YDMMBuy.
		if(Global.CurrentRole.DiamondNum >= costDiamond)
		{
			Global.CurrentRole.DiamondNum -= costDiamond;
			saveDiamond();
		}
		else{
			mGunshiTest.YDMMBuy("PAYCODE_PLACEHOLDER", 1);
		}
	}

	void NoBtn(GameObject go)
	{
		AudioController.Play("24001");
		InstanceNoComplete();
		Destroy(gameObject);
	}
	
	void saveDiamond(){
		SaveGoldConfig config = new SaveGoldConfig()
		{
			Num = Global.CurrentRole.DiamondNum,
			RoleId = Global.CurrentRole._id,
			starNum = Global.CurrentRole.starNum
		};
		mGlobalMethod.SaveDiamond(config, CostDiamondCallback);
	}
	
	void CostDiamondCallback(Role mRole)
	{
		// Only a returned role with the same owner triggers the revive. Otherwise this window
		// stays open.
		if (Global.CurrentRole.owner.Equals(mRole.owner))
		{
			Global.CurrentRole = mRole;
			SetResurgence();
		}
	}

	
	/// <summary>
	/// 没有过关的赋值对象
	/// </summary>
	void InstanceNoComplete(){
		GameObject go = Instantiate(NoCompletePrefab) as GameObject;
		go.transform.parent = panelTransform;
		go.transform.localPosition = new Vector3(0f, 0f, -60f);
		go.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Clears Global.isOver and tells gameStartUI not to save. It then revives the runner through
	/// Parkour.Resurgence and destroys this window.
	/// </summary>
	public void SetResurgence()
	{
		Global.isOver = 0;
		mGameStartUi.SetIsSave(false);
		mParkour.Resurgence();
		Destroy(gameObject);
	}
	
}
