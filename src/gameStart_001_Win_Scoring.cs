/*
 * Shows the level-win result screen, with total gold, run stats, a random tip sprite and stars
 * that animate in. It also handles the back, retry, next and share buttons. Start hooks each
 * star's Spine Complete event to swap its sprite, then reveals one star animation per
 * Global.starNum. Each button handler plays a click sound and uses _isClickBtn to accept only the
 * first click. It then shows a loading overlay and records the choice in _btnEnum. Update acts on
 * that choice once Global.WinScoringNum is at least 1, resets the counter to 0 and loads the next
 * scene.
 */
using UnityEngine;
using System.Collections;

using Spine;

public class gameStart_001_Win_Scoring : MonoBehaviour {
	public GameObject BackBtnGameObject;
	public GameObject ReturnBtnGameObject;
	public GameObject NextBtnGameObject;
	public GameObject ShareBtnGameObject;

	public UISprite[] StarSprites;
	public SkeletonAnimation[] StarAnimations;

	public UILabel PowerLabel;
	public UILabel MeterLabel;
	public UILabel ActionLabel;

	public UILabel CurrentLevel;

	public UISprite TipUiSprite;
	private StringToNumimage _mStringToNumimage;
	private GlobalMethod _mGlobalMethod;
	
	private int _goldNum;
	private float _time;
	
	private int _totalGold;
	private int _tempGold;
	private bool _isClickBtn;
	private bool _waitAllSave;

	private BtnEnum _btnEnum;
	void Awake(){
		UIEventListener.Get(BackBtnGameObject).onClick = BackBtn;
		UIEventListener.Get(ReturnBtnGameObject).onClick = ReturnBtn;
		UIEventListener.Get(NextBtnGameObject).onClick = NextBtn;
		UIEventListener.Get(ShareBtnGameObject).onClick = ShareBtn;
		
		_mStringToNumimage = GetComponent<StringToNumimage>();
		_mGlobalMethod = GetComponent<GlobalMethod>();
	}
	
	void ShareBtn(GameObject go){
		Debug.Log("分享按钮!");
		// If no object is named "Main Camera2", Find returns null and GetComponent throws. The
		// check below only covers a missing component.
		gunshiTest mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
		if(mGunshiTest){
			StartCoroutine(mGunshiTest.ShareSina());
		}
	}
	
	public GameObject Tips;
	void Start () {
		
		_goldNum = Global.playingGold;
		// For example, playingGold 120 and RewardGold 30 give 150, which SetNumToImage shows
		// below.
		_totalGold = _goldNum + Global.RewardGold;

		// The handlers are attached before the star objects are deactivated. StarAnimations and
		// StarSprites each need at least three entries.
		CompleteStarAnimation();
		
		for(int i = 0; i < StarAnimations.Length; i ++){
			NGUITools.SetActive(StarAnimations[i].gameObject, false);
		}
		string tipSpriteName = string.Empty;
		if(Global.starNum != 3){
			// Range(1, 3) yields 1 or 2, picking one of two sprites when there are fewer than
			// three stars. Range(1, 4) below yields 1 to 3.
			int randInt = UnityEngine.Random.Range(1, 3);
			if(randInt == 1){
				tipSpriteName = "zaijiabajin";
			}else if(randInt == 2){
				tipSpriteName = "manxingdajiang";
			}
		}else{
			int randInt = UnityEngine.Random.Range(1, 4);
			if(randInt == 1){
				tipSpriteName = "ganzaijiyidianma";
			}else if(randInt == 2){
				tipSpriteName = "wodeshengyayipianwuhui";
			}else if(randInt == 3){
				tipSpriteName = "zaoshuizaoqi";
			}else{
				tipSpriteName = "zaoshuizaoqi";
			}
		}
		TipUiSprite.spriteName = tipSpriteName;
		TipUiSprite.MakePixelPerfect();
		_mStringToNumimage.SetNumToImage(_totalGold.ToString());
		
		PowerLabel.text = "剩余血量:    " + Global.power;
		// The "F0" format rounds to a whole number, so 152.6 shows as "153 m".
		MeterLabel.text = "完成路程:    " + Global.distance.ToString("F0") + " m";
		ActionLabel.text = "完成动作:    " + Global.ActionCompleteNum;
		
		CurrentLevel.text = "—— 当前关卡:    " + Global.LevelName + " ——";
		
		// With zero stars, both the star reveal and the Tips fade are skipped.
		if(Global.starNum.Equals(0)){
			return;
		}

		StartCoroutine(ActivateStars());
		
		// Tips fades in to alpha 1 over 0.5 s, then fades out over 1 s when that tween finishes.
		TweenAlpha.Begin(Tips, 0.5f, 1f).onFinished = delegate(UITweener tween) {
			TweenAlpha.Begin(Tips, 1f, 0f);
		};
	}
	private enum BtnEnum{
		Idle,
		BackBtn,
		ReturnBtn,
		NextBtn,
	}
	
	void Update(){
		// Until a click has been recorded and WinScoringNum is at least 1, the pending choice
		// waits and is checked again each frame. Each case resets WinScoringNum to 0 so it runs
		// only once.
		if (!_isClickBtn || Global.WinScoringNum < 1){
			return;
		}
		switch(_btnEnum){
			case BtnEnum.Idle:
				break;
			case BtnEnum.BackBtn:
				Global.WinScoringNum =0;
				// Levels 5, 11 and 17 set returnLevel. Every other level sets returnCustom and
				// clears returnLevel.
				if(Global.noLevel.Equals(5) || Global.noLevel.Equals(11) || Global.noLevel.Equals(17)){
					Global.returnLevel = true;
				}else{
					Global.returnCustom = true;
					Global.returnLevel = false;
				}	

				AddPowerConfig config = new AddPowerConfig();
				config.RoleID = Global.CurrentRole._id;
				config.PowerNum = 1;
				// One point of power is added, and the scene loads only inside the callback. The
				// callback first converts the returned string to the role's power, and
				// Convert.ToInt32 throws on text that is not numeric.
				_mGlobalMethod.AddPower(config, (s) =>
				{
					Global.CurrentRole.power = System.Convert.ToInt32(s);
					Application.LoadLevelAsync("03mainView");
				});
				break;
			case BtnEnum.ReturnBtn:
				Global.WinScoringNum =0;
				if(Global.CurrentRole.power > 0){
					Application.LoadLevelAsync("005buyAction");
				}else{
					Application.LoadLevelAsync("03mainView");
				}
				break;
			case BtnEnum.NextBtn:
				Global.WinScoringNum =0;
				
				if(Global.noLevel.Equals(99)){
					Global.noLevel = 0;
					Global.levels = 1;
					Application.LoadLevelAsync("005buyAction");
					return;
				}
				
				// Levels 3, 6 and 9 go back to the main view with returnLevel set. Otherwise,
				// while noLevel is below strLevels.Length, level 5 sets levels to 2 and level 11
				// sets it to 3. The level then advances, and customId is incremented as a number,
				// for example "11105" to "11106". At or past strLevels.Length no branch runs and
				// no scene loads.
				if(Global.noLevel.Equals(3) || Global.noLevel.Equals(6) || Global.noLevel.Equals(9)){
					Global.returnLevel = true;
					Application.LoadLevelAsync("03mainView");
				}else if(Global.noLevel < (Global.strLevels.Length)){
					if(Global.noLevel.Equals(5)){
						Global.levels = 2;
					}else if(Global.noLevel.Equals(11)){
						Global.levels = 3;
					}
					Global.noLevel++;
					int cId = System.Convert.ToInt32(Global.customId);
					cId ++;
					Global.customId = cId.ToString();
					if(Global.CurrentRole.power > 0){
						Application.LoadLevelAsync("005buyAction");
					}else{
						Application.LoadLevelAsync("03mainView");
					}
				}
				break;
		}
	}
	IEnumerator ActivateStars(){
		// Stars appear one every 0.5 s; with 2 stars, the first shows at once and the second 0.5 s
		// later. starNum must not exceed StarAnimations.Length.
		for(int i= 0; i < Global.starNum; i ++){
			NGUITools.SetActive(StarAnimations[i].gameObject, true);
			yield return new WaitForSeconds(.5f);
		}
	}

	
	/// <summary>
	/// On button click to NextBtn.
	/// </summary>
	void NextBtn(GameObject go){
		AudioController.Play("24001");
		if (_isClickBtn){
			return;
		}
		_isClickBtn = true;
		
		_mGlobalMethod.CreateLoading(gameObject.transform);
		
		// For level 99, the handler resets to level 0, tier 1 and customId "11101" and loads
		// synchronously. It returns before _btnEnum is set, so Update takes no action.
		if(Global.noLevel.Equals(99)){
			Global.noLevel = 0;
			Global.levels = 1;
			Global.customId = "11101";
			Application.LoadLevel("005buyAction");
			return;
		}
		_btnEnum = BtnEnum.NextBtn;
	}
	
	
	/// <summary>
	/// On button click to ReturnBtn.
	/// </summary>
	void ReturnBtn(GameObject go){
		AudioController.Play("24001");
		if (_isClickBtn){
			return;
		}
		_isClickBtn = true;
		
		_mGlobalMethod.CreateLoading(gameObject.transform);
		
		if(Global.noLevel.Equals(99)){
			Application.LoadLevel("005buyAction");
		}
		_btnEnum = BtnEnum.ReturnBtn;
	}
	
	/// <summary>
	/// On button click to BackBtn.
	/// </summary>
	void BackBtn(GameObject go){
		AudioController.Play("24001");
		if (_isClickBtn){
			return;
		}
		_isClickBtn = true;
		
		_mGlobalMethod.CreateLoading(gameObject.transform);
		
		// For level 99, both return flags are cleared. On the first visit, when the "shouchong"
		// key is absent, the key is stored, gameStartUI shows its ShowShouchong view and this
		// window is destroyed. On later visits the main view loads.
		if(Global.noLevel.Equals(99)){
			Global.returnCustom = false;
			Global.returnLevel = false;
			if(PlayerPrefs.HasKey("shouchong")){
				Application.LoadLevel("03mainView");
			}else{
				PlayerPrefs.SetInt("shouchong", 1);
				gameStartUI.Init.ShowShouchong();
				Destroy(gameObject);
				return;
			}
			Destroy(gameObject);
		}
		_btnEnum = BtnEnum.BackBtn;
	
	}
	
	/// <summary>
	/// When any of the first three star animations completes, the matching sprite switches to
	/// "star".
	/// </summary>
	private void CompleteStarAnimation(){
		StarAnimations[0].state.Complete += CompleteOne;
		StarAnimations[1].state.Complete += CompleteTwo;
		StarAnimations[2].state.Complete += CompleteThree;
	}
	private void CompleteOne(object sender, Spine.CompleteArgs e){
		StarSprites[0].spriteName = "star";
	}
	private void CompleteTwo(object sender, Spine.CompleteArgs e){
		StarSprites[1].spriteName = "star";
	}
	private void CompleteThree(object sender, Spine.CompleteArgs e){
		StarSprites[2].spriteName = "star";
	}	
}
