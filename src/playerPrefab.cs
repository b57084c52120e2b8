/*
 * Fills one row of the challenge panel. The GameObject's name is its key into
 * CompleteChallengeList, and the row works out which side of the record is the current player. It
 * shows both names, scores and points. It then shows either the result marks or the start button,
 * and the start button launches a PK run of the recorded scene.
 */
using UnityEngine;


//挑战面板
public class playerPrefab : MonoBehaviour {

    public GameObject StartBtn;

    /// <summary>
    /// Index 0 is the name, 1 the match score, 2 the points and 3 the result mark.
    /// ChallengeUiLabels uses the same layout.
    /// </summary>
    public UILabel[] MyUiLabels;

    public UILabel[] ChallengeUiLabels;

    private string challengeId;

    private int myResults;
    private int challengeResults;

    private int challengeScore;

    //挑战id的姓名
    private string challengeName;

    //在线积分
    private string challengeIntegral;

    private ChallengeOp mChallengeOp;

    // Use this for initialization
    void Start () {
        Initialization();
    }

    void Initialization() {
        challengeId = this.name;
        InitializeLabels();
        InitializeEvent();
        DetermineResultOfMatch();
    }

    void InitializeLabels() {
        Global.beginChallenge = Global.CurrentRole.CompleteChallengeList[challengeId];

        // When the current role started the challenge, the Begin fields are its own and the End
        // fields belong to the opponent. Otherwise the two sides swap.
        if(Global.beginChallenge.BeginId.Equals(Global.CurrentRole._id)){
            myResults = Global.beginChallenge.BeginScore;
            challengeResults = Global.beginChallenge.EndScore;
            challengeName = Global.beginChallenge.EndName;
            challengeIntegral = Global.beginChallenge.EndIntegral.ToString();
        }else{
            
                     
            myResults = Global.beginChallenge.EndScore;
            challengeResults = Global.beginChallenge.BeginScore;
            challengeName = Global.beginChallenge.BeginName;
            challengeIntegral = Global.beginChallenge.BeginIntegral.ToString();

        }
        

        MyUiLabels[0].text = Global.CurrentRole.name;
        MyUiLabels[1].text = myResults.ToString();
        MyUiLabels[2].text = Global.CurrentRole.Score.ToString();

        ChallengeUiLabels[0].text = challengeName;
        ChallengeUiLabels[1].text = challengeResults.ToString();
        ChallengeUiLabels[2].text = challengeIntegral;
        
    }

    void DetermineResultOfMatch() {
        // A non-"0" score for the player counts as played: the result marks show and the start
        // button hides. A score of "0" shows only the start button.
        SetResultLabelState(MyUiLabels[1].text != "0");

        // When either score is 0, no mark is written.
        if (myResults == 0 || challengeResults == 0) {
            return;
        }

        // Example: 1200 against 900 puts the mark on the player's side and blanks the opponent's.
        // Equal scores write the same mark on both sides.
        if (myResults - challengeResults > 0)
        {
            MyUiLabels[3].text = "胜";
            ChallengeUiLabels[3].text = string.Empty;
        }
        else if (myResults - challengeResults < 0)
        {
            MyUiLabels[3].text = string.Empty;
            ChallengeUiLabels[3].text = "胜";
        }
        else 
        {
            MyUiLabels[3].text = "平";
            ChallengeUiLabels[3].text = "平";
        }
    }

    string GetMyScore(int myRanking, int challengeRanking) {
        Scores mScores = Global.returnScore(myRanking, challengeRanking);

        return "+" + mScores.WinScore +" / "+ mScores.LoseScore;
    }

    void InitializeEvent() {
        UIEventListener.Get(StartBtn).onClick = OnClick;
    }

    void OnClick(GameObject go) {
        AudioController.Play("24001");
        Global.challengeRoleId = challengeId;
        // Stores the chosen record in Global and removes it from AcceptedChallengeList, if
        // present, before the scene switch.
        Global.beginChallenge = Global.CurrentRole.CompleteChallengeList[challengeId];
        if (Global.CurrentRole.AcceptedChallengeList.ContainsKey(challengeId)) {
            Global.CurrentRole.AcceptedChallengeList.Remove(challengeId);
        }

        Global.gameStyle = 3;
        Global.noLevel = -1;

        // Builds the scene name from the record. Example: SenceNum 3 gives "Parkour3.PK".
        Global.SceneName = "Parkour" + Global.beginChallenge.SenceNum + ".PK";
        Application.LoadLevel("06gameAnimate");
    }

    void SetResultLabelState(bool state) {
        NGUITools.SetActive(MyUiLabels[3].gameObject, state);
        NGUITools.SetActive(ChallengeUiLabels[3].gameObject, state);
        NGUITools.SetActive(StartBtn, !state);
    }

}
