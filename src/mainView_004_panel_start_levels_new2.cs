/*
 * Shows the stages of the chapter in Global.levels as a horizontal carousel and starts the chosen
 * stage. Start instantiates one button per Global.Customs entry with that Level, hands the same
 * filtered UiCustom records to the buttons' CustomManager components in order, shows the chapter
 * name and scrolls toward the player's next stage. MovePanel shifts the spring panel by one cell
 * width, updates index and currentTransform and lets SetCenterScale enlarge the centred button.
 * Next copies the centred stage into Global and loads the "005buyAction" scene if the stage is
 * open and the role has power; otherwise it queues window 4 or 3. Back reopens the chapter window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class mainView_004_panel_start_levels_new2 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static mainView_004_panel_start_levels_new2 Init;
    public GameObject CustomTipPrefab;   // !金币对话框
    private bool CustomTipState; // !关卡奖励金币对话框状态
    private bool CustomTipInstantiateState; // !是否实例化了关卡奖励金币对话框
    private GameObject CustomTipGameObject;  // !金币object
    private UISprite CustomTipUiSprite;  // !金币UiSprite
    #region 头部

    // !下一步按钮
    public GameObject nextBtnGameObject;

    // !返回按钮
    public GameObject backBtnGameObject;

    #endregion
    #region 中间部分1

    // !中间panel每次到相应位置UiGrid
    public UIGrid level1UiGrid;

    // !中间panel的gird的Transform
    private Transform level1Transform;

    // !中间panel的gird的子个数
    private int level1ChildCount;

    // !中间panel的UiGrid的prefab
    public GameObject CustomPrefab;

    #endregion

    private GameObject mainViewStartWindows;
    private Transform contentsTransform;

    // !每次调用SpringPanel的主体
    private SpringPanel level1SpringPanel;

    // !每次UIGrid到屏幕中央的对象
    private Transform currentTransform;
    public UILabel levelUiLabel;
    public GameObject mUiDragPanelContents;

    private bool isDrop = false;

    public GameObject LeftBtnGameObject;
    public GameObject RightGameObject;
    public GameObject CenterBtnGameObject;
    // !focus性能优化
    private float level1LeftRange;
    // !UIGrid的刻度
    private float level1CellWidth;

    private int index;
    //!level 1的cutomsTransform数组
    private Transform[] levelsManagers;
    //! 每个物体的MonoBehaviour数组
    private CustomManager[] customManagers;

    private int CustomCount;

    void Awake()
    {
        Init = this;
        UIEventListener.Get(nextBtnGameObject).onClick = ClickNext;
        UIEventListener.Get(backBtnGameObject).onClick = ClickBack;
        level1Transform = level1UiGrid.transform;

        mainViewStartWindows = mainviewUI.Init.mainViewStartWindows;
        contentsTransform = mainviewUI.Init.contectsTransform;
        // The spring panel sits on the grid's parent, so moving it scrolls every button together.
        level1SpringPanel = level1Transform.parent.GetComponent<SpringPanel>();
        UIEventListener.Get(mUiDragPanelContents).onDrag = OnDrag;

        UIEventListener.Get(LeftBtnGameObject).onClick = ClickLeft;
        UIEventListener.Get(LeftBtnGameObject).onDrag = OnDrag;

        UIEventListener.Get(RightGameObject).onClick = ClickRight;
        UIEventListener.Get(RightGameObject).onDrag = OnDrag;

        UIEventListener.Get(CenterBtnGameObject).onClick = ClickNext;
        UIEventListener.Get(CenterBtnGameObject).onDrag = OnDrag;
    }

    private void ClickRight(GameObject go)
    {
        Vector2 delta = new Vector2(-0.5f, 0);
        MovePanel(delta, 30);
    }

    private void ClickLeft(GameObject go)
    {
        Vector2 delta = new Vector2(0.5f, 0);
        MovePanel(delta, 30);
    }

    private void OnDrag(GameObject go, Vector2 delta)
    {
        MovePanel(delta, 30);
    }

    // !返回按钮事件，change 下panel
    private void ClickBack(GameObject go)
    {
        AudioController.Play("24001");

        GameObject window = GameObject.Instantiate(mainViewStartWindows) as GameObject;
        window.transform.parent = contentsTransform;
        window.transform.localPosition = new Vector3(0, 0, 1);
        window.transform.localScale = Vector3.one;
        Destroy(this.gameObject);
    }

    // !触发next按钮事件
    private void ClickNext(GameObject go)
    {        
        AudioController.Play("24001");

        // currentTransform is the centred button, first set in InitializeCustoms and then by
        // MovePanel.
        CustomManager customManager = currentTransform.GetComponent<CustomManager>();
        bool isOpen = customManager.GetOpen();
        if (isOpen)
        {
            Global.levels = customManager.MUiCustom.Level;
            Global.noLevel = Convert.ToInt32(customManager.MUiCustom.Customs);
            Global.customId = customManager.MUiCustom.ID;
            Global.SceneName = customManager.MUiCustom.SceneName;
            Global.LevelName = customManager.MUiCustom.Name;
            // A stage opens only while the role's power is above zero; otherwise window 4 is
            // queued and no scene loads.
            if (Global.CurrentRole.power > 0)
            {
            }
            else
            {
                WindowConstans.windowList.Add(4);
                return;
            }
            Application.LoadLevelAsync("005buyAction");
        }
        else
        {
            WindowConstans.windowList.Add(3);
        }        
    }

    void Start() {
        Global.CurrentViewGo = this.gameObject;
        // index must be 0 before InitializeCustoms, which uses it to pick the first current
        // button.
        index = 0;
        InitializeCustoms();
        // The loop below pairs these components with records by position, relying on both
        // following the filtered Global.Customs.Values order.
        customManagers = level1UiGrid.GetComponentsInChildren<CustomManager>();
        int count = 0;
        foreach (UiCustom item in Global.Customs.Values.Where(uiCustom => uiCustom.Level.Equals(Global.levels)))
        {
            customManagers[count].MUiCustom = item;
            count++;
        }
        CustomCount = customManagers.Length;

        level1CellWidth = level1UiGrid.cellWidth;

        string levelName = string.Empty;
        // The last matching level's name wins; with no match the label shows an empty string.
        foreach (UiLevel item in Global.Levels.Values)
        {
            if (item.Level.Equals(Global.levels))
            {
                levelName = item.Name;
            }
        }
        levelUiLabel.text = levelName;
        SetTweenPosition();
    }

    private void InitializeCustoms()
    {
        GameObject mGameObject;
        int level = Global.levels;
        // Sized for all stages of all chapters, but only the first customIndex slots are filled;
        // the rest stay null, and MovePanel's scrollLimit, based on the grid's child count, stops
        // index before reaching them.
        levelsManagers = new Transform[Global.Customs.Count];
        int customIndex = 0;
        foreach (var item in Global.Customs.Values)
        {
            if (!level.Equals(item.Level))
            {
                continue;
            }
            mGameObject = GameObject.Instantiate(CustomPrefab) as GameObject;
            mGameObject.transform.parent = level1Transform;
            mGameObject.name = item.ID;
            mGameObject.transform.localPosition = Vector3.zero;
            // Buttons start at 0.8 scale; only the current one is tweened up to full size.
            mGameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            levelsManagers[customIndex] = mGameObject.transform;
            customIndex++;
        }
        level1UiGrid.repositionNow = true;
        currentTransform = levelsManagers[index];
        TweenScale.Begin(currentTransform.gameObject, 0.2f, Vector3.one);
    }

    // !拖动面板调到关卡
    public void MovePanel(Vector2 delta, float strength)
    {
        if (Mathf.Abs(delta.x) < .1f)
        {
            return;
        }

        Vector3 dragVector3 = level1SpringPanel.transform.localPosition;
        if (!isDrop)
        {
            isDrop = true;
            // Same bound as the chapter list: a cell width of 200 and 5 stages give a limit of
            // 800.
            float scrollLimit = level1CellWidth * (level1UiGrid.transform.childCount - 1);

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
                // Scaling starts before the spring, so the new centre grows while the panel moves.
                SetCenterScale();
                SpringPanel.Begin(level1SpringPanel.gameObject, new Vector3(dragVector3.x - level1CellWidth, dragVector3.y, dragVector3.z), strength).onFinished = delegate() { isDrop = false; };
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
                SetCenterScale();
                SpringPanel.Begin(level1SpringPanel.gameObject, new Vector3(dragVector3.x + level1CellWidth, dragVector3.y, dragVector3.z), strength).onFinished = delegate() { isDrop = false; };
            }
        }
    }

    /// <summary>
    /// Matches buttons by record ID against the current GameObject's name, which InitializeCustoms
    /// set to the ID; the match grows to full scale over 0.2 s and the rest shrink to 0.8.
    /// </summary>
    private void SetCenterScale()
    {
        for (int i = 0; i < CustomCount; i++)
        {
            if (customManagers[i].MUiCustom.ID.Equals(currentTransform.name))
            {
                TweenScale.Begin(currentTransform.gameObject, 0.2f, Vector3.one);				
            }
            else
            {
                TweenScale.Begin(customManagers[i].gameObject, 0.2f, new Vector3(0.8f, 0.8f, 0.8f));
            }
        }
    }

    void SetTweenPosition()
    {
        string mLevel = Global.levels.ToString();
        // A missing or null entry is replaced by an empty list, so this also writes into
        // CurrentRole.completeList.
        if (!Global.CurrentRole.completeList.ContainsKey(mLevel) || Global.CurrentRole.completeList[mLevel] == null)
        {
            Global.CurrentRole.completeList[mLevel] = new List<int>();
        }
        int completeCount = Global.CurrentRole.completeList[mLevel].Count;
        // Chapter 1 counts one extra step: with 3 completed, completeCount becomes 4 and a single
        // ClickRight step is taken; with 1 completed it becomes 2 and two steps are taken.
        if (Global.levels == 1)
        {
            completeCount += 1;
            if (Global.CurrentRole.completeList.Count == 0 || completeCount == 4)
            {
                ClickRight(this.gameObject);
            }
            else
            {
                // Counts above 3 are capped, so at most three steps are scripted; for example, 5
                // completed in chapter 1 gives 6, then 3 steps.
                if (completeCount > 3)
                {
                    completeCount = 3;
                }
                StartCoroutine(MoveCustom(completeCount));
            }
        }
        else
        {
            // Other chapters stay on the first stage when 0 or exactly 3 stages are complete; 1 or
            // 2 move that many steps.
            if (completeCount == 0 || completeCount == 3)
            {
            }
            else
            {
                if (completeCount > 3)
                {
                    completeCount = 3;
                }
                StartCoroutine(MoveCustom(completeCount));
            }
        }
    }

    IEnumerator MoveCustom(int count)
    {
        // Steps are 0.1 s apart at strength 200; any step arriving while isDrop is still held is
        // ignored by MovePanel.
        for (int i = 0; i < count; i++)
        {
            MovePanel(new Vector2(-0.5f, 0), 200);
            yield return new WaitForSeconds(.1f);
        }
    }

}
