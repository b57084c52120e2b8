/*
 * Fills one leaderboard row from a Role: the name, the score drawn as digit sprites, and a crown
 * for the top three. Awake caches the crown's SkeletonAnimation, which SetRoleConfig needs.
 */
using System;
using UnityEngine;
using Spine;
public class RankingManager : MonoBehaviour {
    public UILabel NameUiLabel;
    public UILabel RankingUiLabel;
    public UILabel ScoreUiLabel;
    public UISprite MUiSprite;
    private string thisName;
    public StringToNumimage mStringToNumimage;
    public GameObject Huangguan;
    private SkeletonAnimation mSkeletonAnimation;
    void Awake()
    {
        mSkeletonAnimation = Huangguan.GetComponent<SkeletonAnimation>();
    }
    void Start()
    {
        thisName = name;
    }
    void Update()
    {
    }
    public void SetRoleConfig(Role mRole)
    {
        NameUiLabel.text = mRole.name;
		mStringToNumimage.SetNumToImage (mRole.Score.ToString());
        // A random time scale between 0.5 and 1 makes each row's crown animate at its own speed.
        mSkeletonAnimation.timeScale = UnityEngine.Random.Range(0.5f,1f);
        // Ranks above 3 show the number and hide the crown; ranks 1 to 3 keep the crown sprite and
        // hide the number label.
        if (mRole.rankings > 3)
        {
            RankingUiLabel.text = mRole.rankings.ToString();
            MUiSprite.enabled = false;
            NGUITools.SetActive(Huangguan, false);
        }
        else
        {
            if (mRole.rankings == 1)
            {
                MUiSprite.spriteName = "golden-crown";
            }
            else if (mRole.rankings == 2)
            {
                MUiSprite.spriteName = "silver-crown";
            }
            else if (mRole.rankings == 3)
            {
                MUiSprite.spriteName = "bronze-crown";
            }
            RankingUiLabel.enabled = false;
        }

    }
}
