/*
 * Runs the main menu: it shows the current role's money and wires the quit, start, shop, challenge
 * and system buttons, which mostly load other scenes. The quit and challenge windows are shown
 * together with the shared backGround overlay and hidden the same way. Global.CurrentRole must be
 * set before this scene starts.
 */
using UnityEngine;
using System.Collections;

public class mainInterfaceUI : MonoBehaviour
{
    public GameObject QuitBtn;
    public GameObject QuitWinYesBtn;
    public GameObject QuitWinNoBtn;
    public GameObject StartBtn;
    public GameObject ShopBtn;
    public GameObject ChallengeBtn;
    public GameObject SystemBtn;
    public GameObject ChallengeWin;
    public GameObject ChallengeYesBtn;
    public GameObject ChallengeNoBtn;
    public GameObject QuitWin;
    public GameObject backGround;
    public GameObject NameInput;
    public UILabel GoldNum;

    public GlobalMethod MyGlobalMethod;

    string strGold;

    void Start()
    {
        // Reads the role's money straight away, so a null CurrentRole would throw here before the
        // buttons are wired.
        GoldNum.text = System.Convert.ToString(Global.CurrentRole.money);
        InitializeBtnEventListener();

        // The lookup by object name replaces any GlobalMethod assigned in the inspector.
        MyGlobalMethod = GameObject.Find("UI_Script_Control").GetComponent<GlobalMethod>();
    }

    void Update()
    {

    }

    private void loadRoleTryCallback(Role mRole)
    {
        Global.CurrentRole = mRole;
        GoldNum.text = System.Convert.ToString(Global.CurrentRole.money);
    }

    void InitializeBtnEventListener()
    {
        UIEventListener.Get(QuitBtn).onClick = BtnQuit;
        UIEventListener.Get(QuitWinYesBtn).onClick = YesQuitWinBtn;
        UIEventListener.Get(QuitWinNoBtn).onClick = NoQuitWinBtn;
        UIEventListener.Get(StartBtn).onClick = StartViewBtn;
        UIEventListener.Get(ShopBtn).onClick = ShopViewBtn;
        UIEventListener.Get(ChallengeBtn).onClick = ChallengeViewBtn;
        UIEventListener.Get(SystemBtn).onClick = SystemViewBtn;
        UIEventListener.Get(ChallengeYesBtn).onClick = YesChallengeBtn;
        UIEventListener.Get(ChallengeNoBtn).onClick = NoChallengeBtn;
    }

    void BtnQuit(GameObject quitBtn)
    {
        NGUITools.SetActive(QuitWin, true);
        NGUITools.SetActive(backGround, true);
    }

    void YesQuitWinBtn(GameObject QuitWinYesBtn)
    {
    }

    void NoQuitWinBtn(GameObject QuitWinNoBtn)
    {
        NGUITools.SetActive(QuitWin, false);
        NGUITools.SetActive(backGround, false);
    }

    void StartViewBtn(GameObject StartBtn)
    {
        Application.LoadLevel("011startGameInterface");
    }

    void ShopViewBtn(GameObject ShopBtn)
    {
        Application.LoadLevel("006shopInterface");
    }

    /// <summary>
    /// With no current role, shows the challenge window and overlay; with a role, loads the
    /// challenge scene asynchronously.
    /// </summary>
    void ChallengeViewBtn(GameObject ChallengeBtn)
    {
        if (Global.CurrentRole == null)
        {
            NGUITools.SetActive(ChallengeWin, true);
            NGUITools.SetActive(backGround, true);
        }
        else
        {
            StartCoroutine(LoadChallengeInterface());
        }
    }

    void YesChallengeBtn(GameObject ChallengeYesBtn)
    {
        if (Global.CurrentRole == null)
        {
            // Takes the label text of the name input; an empty name is replaced with one built
            // from the graphics device id.
            string name = NameInput.GetComponent<UIInput>().label.text;
            if (string.IsNullOrEmpty(name))
            {
                name = "角色名:" + string.Format("{0}", SystemInfo.graphicsDeviceID);
            }
        }
        else
        {
            StartCoroutine(LoadChallengeInterface());
        }
    }

    /// <summary>
    /// Records the new role and makes it current, closes the challenge window and overlay, then
    /// opens the challenge scene.
    /// </summary>
    private void createRoleCallback(Role mRole)
    {
        Global.RoleList.Add(mRole);
        Global.CurrentRole = mRole;
        NGUITools.SetActive(backGround, false);
        NGUITools.SetActive(ChallengeWin, false);
        StartCoroutine(LoadChallengeInterface());
    }
    private void refreshShopCallback(System.Collections.Generic.List<Entitys> mList)
    {
    }
    /// <summary>
    /// Yielding the AsyncOperation keeps the coroutine alive until "004challengeInterface" has
    /// finished loading.
    /// </summary>
    IEnumerator LoadChallengeInterface()
    {
        AsyncOperation async = Application.LoadLevelAsync("004challengeInterface");

        yield return async;
    }

    void NoChallengeBtn(GameObject ChallengeNoBtn)
    {
        NGUITools.SetActive(backGround, false);
        NGUITools.SetActive(ChallengeWin, false);
    }

    void SystemViewBtn(GameObject SystemBtn)
    {
        Application.LoadLevel("015systemInterface");
    }
}
