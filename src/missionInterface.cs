/*
 * Controls the mission screen. Start plays an opening squeeze-and-expand tween, and the back
 * button loads the system scene. Mission rewards are saved in two chained requests: diamonds
 * first, then gold from inside the diamond callback. saveGoldNum carries the gold amount between
 * the two requests.
 */
using UnityEngine;

public class missionInterface : MonoBehaviour {
    
    public Transform ContentTransform;
    public GameObject backBtn;

    //控件
    private GlobalMethod mGlobalMethod;

    /// <summary>
    /// Holds the gold still to be saved while the diamond request is pending. It is reset to 0 once
    /// the gold request is sent.
    /// </summary>
    private int saveGoldNum;

	void Awake () {
        mGlobalMethod = GetComponent<GlobalMethod>();

        UIEventListener.Get(backBtn).onClick = OnClick;
	}

    void Start() {
       TweenScale ts = TweenScale.Begin(ContentTransform.gameObject, 0.2f, new Vector3(0.01f, 1, 1));
       ts.onFinished += delegate(UITweener tween)
       {
           TweenScale.Begin(ContentTransform.gameObject, 0.2f, Vector3.one);
       };
    }

    void OnClick(GameObject go) {
        Application.LoadLevel("015systemInterface");
    }

    public void SaveGoldDiamond(int gold, int diamond) {
        SaveDiamond(diamond, gold);
    }

    private void SaveDiamond(int diamondNum, int goldNum) {
        saveGoldNum = goldNum;
        SaveDiamond(diamondNum);
    }

    private void SaveDiamond(int diamondNum) {

        // Sends the new total, not the increase. Example: 5 reward plus 20 owned gives Num 25.
        int newDiamond = diamondNum + Global.CurrentRole.DiamondNum;
        
        SaveGoldConfig config = new SaveGoldConfig { Num = newDiamond, RoleId = Global.CurrentRole._id };
		config.starNum = Global.CurrentRole.starNum;
        mGlobalMethod.SaveDiamond(config, saveDiamondCallback);
    }

    private void saveDiamondCallback(Role mRole) {

        // A reply updates Global.CurrentRole only when its owner matches the current role.
        if (mRole.owner.Equals (Global.CurrentRole.owner)) {
			Global.CurrentRole = mRole;
			// When the mission gives no gold, the second request is skipped.
			if(saveGoldNum != 0){
				// The gold total is built from the role returned by the diamond save.
				SaveGoldConfig config = new SaveGoldConfig { Num = Global.CurrentRole.money + saveGoldNum, RoleId = Global.CurrentRole._id };
				config.starNum = Global.CurrentRole.starNum;
				saveGoldNum = 0;
				mGlobalMethod.SaveGold(config, saveGoldCallback);
			}else{
				UpdateNum();
			}
		}
    }

    private void saveGoldCallback(Role mRole) {
		
		if (mRole.owner.Equals (Global.CurrentRole.owner)) {
			Global.CurrentRole = mRole;
			UpdateNum();
		}
    }

    public void UpdateNum() {

    }
}
