/*
 * Quit-confirmation window. No calls Parkour.pause() when time is slowed and then closes. Yes
 * saves progress before loading "03mainView". buttonActivate blocks repeated Yes clicks. Outside
 * challenge mode, SaveGold sends the role's money, id and starNum, and SaveGoldCallback loads the
 * main view. In challenge mode (gameStyle 3), SaveChallengeScore first records the distance, and
 * ChallengeResultCallback then chains into SaveGold. The scene loads only from a callback.
 */
using UnityEngine;

public class gameStart_002_Win_Quit : MonoBehaviour 
{
	public GameObject yesBtnGameObject;
	public GameObject noBtnGameObject;

	private GlobalMethod mGlobalMethod;
	private bool buttonActivate;
	
	void Start()
	{
		mGlobalMethod = GetComponent<GlobalMethod>();
		UIEventListener.Get(yesBtnGameObject).onClick = YesBtn;
		UIEventListener.Get(noBtnGameObject).onClick = NoBtn;
	}

	void NoBtn(GameObject go)
	{
		print("Global.gameStyle: " + Global.gameStyle);
		AudioController.Play("24001");
		if (Time.timeScale < 1){
			GameObject.Find("Ren").GetComponent<Parkour>().pause();
		}
		Destroy(gameObject);
	}
	void YesBtn(GameObject go)
	{
		AudioController.Play("24001");
		if (buttonActivate)
		{
			return;
		}
		buttonActivate = true;
		
		// For level 99, an existing "firstloading" key of 0 is set to 1 and Global.LoadOnce is
		// set. If the key is missing, nothing changes.
		if(Global.noLevel.Equals(99)){
			if(PlayerPrefs.HasKey("firstloading")){
				if(PlayerPrefs.GetInt("firstloading").Equals(0)){
					PlayerPrefs.SetInt("firstloading", 1);
					Global.LoadOnce = 1;
				}
			}
		}
		
		if (Time.timeScale < 1){
			GameObject.Find("Ren").GetComponent<Parkour>().pause();
		}
		if(Global.gameStyle != 3){
			SaveGold();
		}else{
			SaveChallengeScore();
		}
		mGlobalMethod.CreateLoading(gameObject.transform);
	}
	
	/// <summary>
	/// Saves the gold callback.
	/// </summary>
	void SaveGoldCallback(Role mRole)
	{
		// The role is replaced only when the owners match, but the flag is cleared and the scene
		// loads either way.
		if (Global.CurrentRole.owner.Equals(mRole.owner))
		{
			Global.CurrentRole = mRole;
		}
		buttonActivate = false;
		Application.LoadLevel("03mainView");
	}
	
	void SaveChallengeScore()
	{
		// The current role is the challenge's begin side when its id equals BeginId.
		// Convert.ToInt32 rounds the distance to the nearest integer, with halves going to even:
		// 152.5 gives 152 and 153.5 gives 154.
		if(Global.beginChallenge.BeginId.Equals(Global.CurrentRole._id))
		{
			Global.beginChallenge.BeginScore = System.Convert.ToInt32(Global.distance);
			Global.beginChallenge.mId = Global.beginChallenge.BeginId;
		}
		else
		{
			Global.beginChallenge.EndScore = System.Convert.ToInt32(Global.distance);
			Global.beginChallenge.mId = Global.beginChallenge.EndId;
		}
		mGlobalMethod.ChallengeResult(Global.beginChallenge, ChallengeResultCallback);
	}
	
	
	void ChallengeResultCallback(Role mRole)
	{
		print(Global.CurrentRole.owner + ":" + mRole.owner);
		// When the owners differ, SaveGold is not called, buttonActivate stays true and no scene
		// is loaded.
		if (Global.CurrentRole.owner.Equals(mRole.owner))
		{
			Global.CurrentRole = mRole;
			SaveGold();
		}
		
	}
	
	void SaveGold()
	{
		SaveGoldConfig config = new SaveGoldConfig()
		{
			Num = Global.CurrentRole.money,
			RoleId = Global.CurrentRole._id,
			starNum = Global.CurrentRole.starNum
		};
		mGlobalMethod.SaveGold(config, SaveGoldCallback);
	}
	
	void newSaveGold(){
		FinshCostomConfig config = new FinshCostomConfig();
		config.RoleId = Global.CurrentRole._id;
		config._id = "13304";
		config.AchievementId = "13304";
		config.Number = 0f;
		config._id2 = "12104";
		config.AchievementId2 = "12104";
		config.Number2 = 0f;
		config._id3 = "13101";
		config.AchievementId3 = "13101";
		config.Number3 = 0f;
		config._id4 = "0";
		config.AchievementId4 = "0";
		config.Number4 = 0f;
		config.completeList = Global.CurrentRole.completeList;
		config.Num = Global.CurrentRole.money;
		config.starNum = Global.CurrentRole.starNum;
		mGlobalMethod.SaveFinshCostomConfig(config, SaveFinshCostomConfigCallback);
	}
	
	/// <summary>
	/// Saves the finsh costom config callback.
	/// </summary>
	/// <param name='mRole'>
	/// M role.
	/// </param>
	void SaveFinshCostomConfigCallback(Role mRole){
		Global.CurrentRole = mRole;
		buttonActivate = false;
		Application.LoadLevel("03mainView");
	}
}
