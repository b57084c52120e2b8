/*
 * Shows the story-mode chapter list as a horizontal grid and moves between chapters one cell at a
 * time. Start builds one button per Global.Levels entry, then a coroutine scrolls to the first
 * chapter with fewer than three completed entries. Drags and the arrow controls go through
 * MovePanel, which shifts the spring panel by one cell width and keeps index and currentTransform
 * on the centred button. Next reads that button's LevelsManager: a non-white sprite queues window
 * 2, and chapter 1 opens directly. Other chapters first go through the download loader with the
 * slider, whose callback FinishLoadScene opens the stage window and destroys this view.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class mainView_003_panel_start_new : MonoBehaviour
{
    public GameObject[] ControlsGameObjects;
    private float GridCell;
    private Transform[] levelsManagers;
    private int index;
    private Transform currentTransform;
    public GameObject LevelPrefab;       // !8级按钮prefab
    public Transform GridTransform;      // !存放8级按钮的grid
    private UIGrid mUiGrid;
    public UISlider MUiSlider;           // !加载界面的slider进度条
    private DownloadUpdatePanelScript mDownloadUpdatePanelScript;
    private bool isLoading;

    private GameObject startPanel;
	
    // !返回按钮
	public GameObject btnStartBack;

    // !下一步按钮
	public GameObject btnStartNext;

	public GameObject dragNor;
	
	public SpringPanel startSpringPanelNor;

    private GameObject mainViewStartLevelsWindows;
    private GameObject mainviewPanel;

    private bool isDrop = false;
    private Transform contectsTransform;

    void Awake ()
    {
        mainViewStartLevelsWindows = mainviewUI.Init.mainViewStartLevelsWindows;
        mainviewPanel = mainviewUI.Init.mainviewPanel;
		UIEventListener.Get(btnStartBack).onClick = BackBtnGameObjectOnClick;
		UIEventListener.Get(btnStartNext).onClick = NextBtnGameObjectOnClick;
		UIEventListener.Get(dragNor).onDrag = OnDragNor;
        // ControlsGameObjects needs at least three entries: index 0 steps left, 1 acts as Next and
        // 2 steps right, and all of them also forward drags.
        for (int i = 0, length = ControlsGameObjects.Length; i < length; i++)
        {
            UIEventListener.Get(ControlsGameObjects[i]).onDrag = OnDragNor;
        }
        UIEventListener.Get(ControlsGameObjects[0]).onClick = ClickLeft;
        UIEventListener.Get(ControlsGameObjects[1]).onClick = NextBtnGameObjectOnClick;
        UIEventListener.Get(ControlsGameObjects[2]).onClick = ClickRight;

        mDownloadUpdatePanelScript = DownloadUpdatePanelScript.Init;

        contectsTransform = mainviewUI.Init.contectsTransform;
        mUiGrid = GridTransform.GetComponent<UIGrid>();
        // One cell width is the distance each MovePanel step scrolls.
        GridCell = mUiGrid.cellWidth;
    }

    private void ClickRight(GameObject go)
    {
        AudioController.Play("24001");
        // A negative x shifts the content left to reveal the next chapter; 0.5 clears MovePanel's
        // 0.1 threshold.
        Vector2 delta = new Vector2(-0.5f, 0);
        MovePanel(delta, 30);
    }

    private void ClickLeft(GameObject go)
    {
        AudioController.Play("24001");
        Vector2 delta = new Vector2(0.5f, 0);
        MovePanel(delta, 30);
    }

    void OnDragNor(GameObject go, Vector2 delta)
    {
        MovePanel(delta, 30);
    }

    void Start()
    {
        Global.CurrentViewGo = this.gameObject;
        // Levels must exist before the coroutine runs, since it calls MovePanel on levelsManagers.
        InitializeLevels();
        Global.gameStyle = GameStyle.STORY;
        isLoading = false;
        StartCoroutine(SetTweenPosition());
    }

    public void FinishLoadScene()
    {
        GameObject go = GameObject.Instantiate(mainViewStartLevelsWindows) as GameObject;
        go.transform.parent = contectsTransform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        Destroy(this.gameObject);
    }

    // !下一步事件
    public void NextBtnGameObjectOnClick(GameObject go)
    {
        AudioController.Play("24001");
        // Blocks repeated presses while a chapter's download runs.
        if (isLoading)
        {
            return;
        }
        // If the centred item has no LevelsManager, Global.levels and Global.AssetName keep
        // whatever they held before.
        Color mColor = Color.gray;
        LevelsManager levelsManager = currentTransform.GetComponent<LevelsManager>();
        if (levelsManager != null)
        {
            mColor = levelsManager.MUiSprite.color;
            // Only a white sprite counts as unlocked; any other colour adds 2 to
            // WindowConstans.windowList and stops.
            if (mColor != Color.white)
            {
                WindowConstans.windowList.Add(2);
                return;
            }

            Global.levels = levelsManager.MUiLevel.Level;
            Global.AssetName = levelsManager.MUiLevel.Sdscene;
        }

        if (Global.levels != 1)
        {
            // isLoading stays true after this, blocking Next and MovePanel until FinishLoadScene
            // destroys the view.
            isLoading = true;
            mDownloadUpdatePanelScript.LoadScene(Global.AssetName, MUiSlider, FinishLoadScene);
        }
        else
        {
            FinishLoadScene();
        }
    }
	

    // !返回事件
    private void BackBtnGameObjectOnClick(GameObject go)
    {
        AudioController.Play("24001");

        NGUITools.SetActive(mainviewPanel, true);
        Destroy(this.gameObject);
    }
	
	// !创建关卡个数
    private void InitializeLevels()
    {
        int count = Global.Levels.Count;
        // Buttons are stored in the enumeration order of the Global.Levels keys; MovePanel's index
        // is a position in this array.
        levelsManagers = new Transform[count];
        int levelIndex = 0;
        foreach (var item in Global.Levels.Keys)
        {
            GameObject mGameObject = GameObject.Instantiate(LevelPrefab) as GameObject;
			mGameObject.name = item.ToString();
            mGameObject.transform.parent = GridTransform;
            mGameObject.transform.localPosition = Vector3.zero;
            mGameObject.transform.localScale = Vector3.one;
            levelsManagers[levelIndex] = mGameObject.transform;
            levelIndex++;
        }
        mUiGrid.repositionNow = true;

        // index is still 0 here, so the first button starts as current; with no levels the array
        // is empty and this indexing throws.
        currentTransform = levelsManagers[index];
    }
    // !拖动面板调到关卡
    public void MovePanel(Vector2 delta, float strength)
    {
        if (Mathf.Abs(delta.x) < 0.1f)
        {
            return;
        }
        if (isLoading)
        {
            return;
        }
        Vector3 dragVector3 = startSpringPanelNor.transform.localPosition;
        // isDrop allows one step per spring animation; it is released by onFinished or when a
        // bound is hit.
        if (!isDrop)
        {
            isDrop = true;
            // Rightmost scroll bound: with a 200-wide cell and 8 buttons the panel can reach x =
            // -1400.
            float scrollLimit = GridCell * (mUiGrid.transform.childCount - 1);

            if (delta.x < 0)
            {
                if (dragVector3.x <= -scrollLimit)
                {
                    isDrop = false;
                    return;
                }
                index++;
                if (index > levelsManagers.Length - 1)
                {
                    index = levelsManagers.Length - 1;
                }
                currentTransform = levelsManagers[index];
                SpringPanel.Begin(startSpringPanelNor.gameObject, new Vector3(dragVector3.x - GridCell, dragVector3.y, dragVector3.z), strength).onFinished = delegate() { isDrop = false; };
            }
            else
            {
                if (dragVector3.x >= 0)
                {
                    isDrop = false;
                    return;
                }
                index--;

                if (index < 0)
                {
                    index = 0;
                }

                currentTransform = levelsManagers[index];
                SpringPanel.Begin(startSpringPanelNor.gameObject, new Vector3(dragVector3.x + GridCell, dragVector3.y, dragVector3.z), strength).onFinished = delegate() { isDrop = false; };
            }
        }
    }

    IEnumerator SetTweenPosition()
    {
        yield return new WaitForSeconds(.3f);
        int moveTime = 0;
        foreach (var item in Global.CurrentRole.completeList)
        {
            Debug.Log("Key:" + item.Key + "Value:" + item.Value);
        }
        // When chapter 1 has fewer than three entries, the view stays on the first chapter;
        // otherwise it looks for the first chapter in Global.Levels order whose entry is missing,
        // null or shorter than three. For example, chapters 1 and 2 full and chapter 3 holding two
        // entries gives moveTime 2.
        if (Global.CurrentRole.completeList.Count == 0 || Global.CurrentRole.completeList["1"].Count < 3)
        {
            moveTime = 0;
        }
        else
        {
            foreach (var item in Global.Levels.Values)
            {
                if (!Global.CurrentRole.completeList.ContainsKey(item.Level.ToString()) || Global.CurrentRole.completeList[item.Level.ToString()] == null || Global.CurrentRole.completeList[item.Level.ToString()].Count < 3)
                {
                    moveTime = item.Level - 1;
                    break;
                }
            }
        }
        for (int i = 0; i < moveTime; i++)
        {
            // Steps come 0.1 s apart with spring strength 200; a step that arrives while isDrop is
            // still held is ignored.
            MovePanel(new Vector2(-0.5f, 0), 200);
            yield return new WaitForSeconds(.1f);
        }
    }
}
