/*
 * Shows a first-purchase panel: Back reloads the 03mainView scene, and Buy calls YDMMBuy on Main
 * Camera2's gunshiTest, then hides the panel.
 */
using UnityEngine;

public class mainView_013_shouchong : MonoBehaviour {
	public GameObject BackBtn;
	public GameObject BuyBtn;
	gunshiTest mGunshiTest;
	// Use this for initialization
	void Awake () {	
		mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
		UIEventListener.Get(BackBtn).onClick=
			delegate(GameObject go) {
			Application.LoadLevel("03mainView");
		};
		UIEventListener.Get(BuyBtn).onClick = 
			delegate(GameObject go) {
			mGunshiTest.YDMMBuy("PAYCODE_PLACEHOLDER",1);
			NGUITools.SetActive(gameObject,false);
		};
	}
}
