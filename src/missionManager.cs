/*
 * Fills one mission row. The GameObject's name is its key into Global.Missions, and the row shows
 * the mission name and its gold and diamond rewards. A click disables the button and passes both
 * rewards to the missionInterface found on "UI_Script_Control".
 */
using UnityEngine;

public class missionManager : MonoBehaviour {
    public StringToNumimage GoldStringToNumimage;
    public StringToNumimage DiamondStringToNumimage;
    public GameObject btn;
    public UISprite MUiSprite;
    private UIButton uiButton;

    public UILabel missionContent;

    private string id;

    public UiMission Mission;

    private missionInterface mMissionInterface;

	// Use this for initialization
	void Awake () {
        UIEventListener.Get(btn).onClick = OnClick;

        uiButton = btn.GetComponent<UIButton>();

        mMissionInterface = GameObject.Find("UI_Script_Control").GetComponent<missionInterface>();
	}
	
	void Start () {
        // The row's GameObject name must match a key in Global.Missions, or the lookup below
        // throws.
        id = this.name;

        Mission =  Global.Missions [id];

        missionContent.text = Mission.Name;
        GoldStringToNumimage.SetNumToImage(Mission.Gold);
        DiamondStringToNumimage.SetNumToImage(Mission.Diamond);
        MUiSprite.enabled = true;
	}

    private void OnClick(GameObject go) {
        // A reward is claimed once: the button turns off.
        if (!uiButton.isEnabled) {
            return;
        }
        uiButton.isEnabled = false;
        // The reward values displayed in Start are converted to integers for the save.
        int gold = System.Convert.ToInt32(Mission.Gold);
        int diamond = System.Convert.ToInt32(Mission.Diamond);
        mMissionInterface.SaveGoldDiamond(gold, diamond);
    }
}
