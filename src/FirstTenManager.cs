/*
 * Fills one row of the top-ten board from its object name, which must have at least three
 * '_'-separated parts: the second is the zero-based rank and the third is the key into
 * Global.TenRoles. Start sets the sprite first, then the role, then the labels. The labels need
 * the role, and the role needs the id parsed while the sprite is set.
 */
using UnityEngine;

public class FirstTenManager : MonoBehaviour
{

    public UISprite MUiSprite;

    public UILabel[] MUiLabels;

    public GameObject Huangguan;

    string id;

    Role mRole;
    SkeletonAnimation mSkeletonAnimation;

    void Awake()
    {
        // The crown's Spine animation is cached here so that InitializeSprite can change its speed
        // in Start.
        mSkeletonAnimation = Huangguan.GetComponent<SkeletonAnimation>();
    }
    // Use this for initialization
    void Start()
    {
        Initialization();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Initialization()
    {
        InitializeSprite();
        InitializeRole();
        InitializeLabels();
    }
    /// <summary>
    /// 初始化图片
    /// </summary>
    void InitializeSprite()
    {
        // Each row's crown gets its own random speed between half and full.
        mSkeletonAnimation.timeScale = Random.Range(0.5f,1f);
        string[] strs = name.Split('_');
        string sortId = strs[1];
        id = strs[2];
        NGUITools.SetActive(MUiLabels[2].gameObject, false);
        // Ranks 0 to 2 get the gold, silver and bronze crown sprites. Any other rank hides the
        // crown and shows a one-based number: the name "row_3_abc" shows "4" and looks up role
        // "abc".
        if (sortId.Equals("0"))
        {
            MUiSprite.spriteName = "golden-crown";
        }
        else if (sortId.Equals("1"))
        {
            MUiSprite.spriteName = "silver-crown";
        }
        else if (sortId.Equals("2"))
        {
            MUiSprite.spriteName = "bronze-crown";
        }
        else
        {
            MUiLabels[2].text = (System.Convert.ToInt32(sortId)+1).ToString();
            NGUITools.SetActive(MUiSprite.gameObject, false);
            NGUITools.SetActive(Huangguan, false);
            NGUITools.SetActive(MUiLabels[2].gameObject, true);
        }
    }
    /// <summary>
    /// 初始化角色
    /// </summary>
    void InitializeRole()
    {
        mRole = Global.TenRoles[id];
    }
    /// <summary>
    /// 初始化文本
    /// </summary>
    void InitializeLabels()
    {
        // With no role, the name label (index 0) and score label (index 1) keep their existing
        // text.
        if (mRole == null)
            return;
        MUiLabels[0].text = mRole.name;
        MUiLabels[1].text = mRole.Score.ToString();
    }
}
