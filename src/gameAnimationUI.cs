/*
 * Plays a level-intro Spine animation with a random tip, then loads "014gameStart" either when the
 * animation completes or when the skip button is clicked. Start picks a tip and chooses the
 * animation and voice clip from Global.noLevel: levels 0, 3 and 6 use Animations[0] to [2], and
 * every other level uses Animations[3]. AnimationEnd listens for the chosen skeleton's Complete
 * event. When it fires, it shows a loading overlay under TargeTransform, unsubscribes and starts
 * the scene load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Spine;
public class gameAnimationUI : MonoBehaviour {

	public GameObject[] Animations;
	private SkeletonAnimation mSkeletonAnimation;

	public SkeletonDataAsset[] SkeletonDatas;
	public GameObject btnSkin;
	public Transform TargeTransform;

	private GlobalMethod mGlobalMethod;

	public UILabel TipUiLabel;
	public UISprite AnimationSprite;

	void Awake(){
		mGlobalMethod = GetComponent<GlobalMethod>();
		UIEventListener.Get(btnSkin).onClick = onBtnSkin;
	}
	
	void Start(){
		// Random.Range for ints excludes its maximum, so the +1 below yields 1..Count. For
		// example, 5 tips give keys "T1" to "T5". The dictionary must hold contiguous keys from
		// "T1", or the lookup throws.
		int randomId = Random.Range(0, Global.TipDictionary.Count);
		randomId ++;
		string tipIndex = "T" + randomId;
		string tipName = Global.TipDictionary[tipIndex].Name;
		TipUiLabel.text = tipName;
		string levelIndex = string.Empty;
		switch(Global.noLevel){
			case 0 :
				levelIndex = "V1-01";
				AudioController.Play("V1.1");
				mSkeletonAnimation = Animations[0].GetComponent<SkeletonAnimation>();
				NGUITools.SetActive(Animations[0], true);
				break;
			case 3 :
				levelIndex = "V2-01";
				AudioController.Play("V2.1");
				mSkeletonAnimation = Animations[1].GetComponent<SkeletonAnimation>();
				NGUITools.SetActive(Animations[1], true);
				break;
			case 6 :
				levelIndex = "V3-01";
				AudioController.Play("V3.1");
				mSkeletonAnimation = Animations[2].GetComponent<SkeletonAnimation>();
				NGUITools.SetActive(Animations[2], true);
				break;
			default :
				levelIndex = "other";
				mSkeletonAnimation = Animations[3].GetComponent<SkeletonAnimation>();
				NGUITools.SetActive(Animations[3], true);
				break;
		}
		// Every Animations entry that can be chosen needs a SkeletonAnimation, and the array needs
		// at least four entries.
		mSkeletonAnimation.state.Complete += AnimationEnd;
	}
	

	/// <summary>
	/// On button click to skin.
	/// </summary>
	void onBtnSkin(GameObject mGameObject)
	{
		AudioController.Play("24001");
		// Any coroutines running on this behaviour are stopped before the scene load starts.
		StopAllCoroutines();
		Application.LoadLevelAsync("014gameStart");
	}
	
	
	/// <summary>
	/// Loads the scene.
	/// </summary>
	IEnumerator LoadScene(){
		yield return Application.LoadLevelAsync("014gameStart");
	}

	private void AnimationEnd(object sender, Spine.CompleteArgs e){
		mGlobalMethod.CreateLoading(TargeTransform);
		// Unsubscribing keeps a later completion, such as a loop, from starting the load again.
		mSkeletonAnimation.state.Complete -= AnimationEnd;
		Application.LoadLevelAsync("014gameStart");
	}
}
