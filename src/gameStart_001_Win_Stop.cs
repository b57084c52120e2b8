/*
 * Pause window with continue, retry and back buttons. Awake caches "Panel_Stop" as the parent for
 * the quit confirmation and wires the buttons. Start hides retry when Global.gameStyle is 3. Retry
 * picks between "005buyAction" and "03mainView" by remaining role power.
 */
using UnityEngine;

/// <summary>
/// 游戏暂停界面;
/// </summary>
public class gameStart_001_Win_Stop : MonoBehaviour {
	public GameObject continueBtnGameObject;
	public GameObject returnBtnGameObject;
	public GameObject backBtnGameObject;

	public GameObject quitWinPrefab;
	
	private Transform mTransform;
	
	void Awake(){
		mTransform = GameObject.Find("Panel_Stop").transform;
		UIEventListener.Get(continueBtnGameObject).onClick = ContinueBtn;
		UIEventListener.Get(returnBtnGameObject).onClick = ReturnBtn;
		UIEventListener.Get(backBtnGameObject).onClick = BackBtn;
	}
	// Use this for initialization
	void Start () {
		if(Global.gameStyle == 3){
			NGUITools.SetActive(returnBtnGameObject, false);
		}
	}
	
	/// <summary>
	/// On button click to back btn.
	/// </summary>
	private void BackBtn(GameObject go){
		AudioController.Play("24001");
		// Back does not leave the game. It opens quitWinPrefab under Panel_Stop at z -60 and unit
		// scale, then closes this window, so the game stays paused.
		GameObject quitWin = Instantiate(quitWinPrefab) as GameObject;
		quitWin.transform.parent = mTransform;
		quitWin.transform.localPosition = new Vector3(0f, 0f, -60f);
		quitWin.transform.localScale = Vector3.one;
		Destroy(gameObject);
	}
	
	/// <summary>
	/// On button click to return btn.
	/// </summary>
	private void ReturnBtn(GameObject go){
		AudioController.Play("24001");
		if(Global.CurrentRole.power > 0){
			
			// Parkour.pause() on "Ren" is called only while Time.timeScale is below 1; at full
			// speed it is skipped.
			if(Time.timeScale < 1){
				GameObject.Find("Ren").GetComponent<Parkour>().pause();
			}
			Application.LoadLevel("005buyAction");
		}else{
			if(Time.timeScale < 1){
				GameObject.Find("Ren").GetComponent<Parkour>().pause();
			}
			Application.LoadLevel("03mainView");
		}
	}
	
	/// <summary>
	/// On button click to continue btn.
	/// </summary>
	void ContinueBtn(GameObject go){
		AudioController.Play("24001");
		if(Time.timeScale < 1){
			GameObject.Find("Ren").GetComponent<Parkour>().pause();
		}
		Destroy(gameObject);
	}
}
