using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class mainView_005_panel_shop_new : MonoBehaviour {

	// Use this for initialization
	void Start (){
	}
	
	// Update is called once per frame
	void Update (){
	
	}

}
