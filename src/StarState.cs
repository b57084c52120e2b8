/*
 * Fills one star. Start finds the sibling sprite named by the text after the first "-" in this
 * object's name, so "fx-star2" gives "star2". When the animation completes, it sets that sprite to
 * "starfull" and destroys this object.
 */
using UnityEngine;
using System;
using Spine;

public class StarState : MonoBehaviour
{
    private string starName;
    private UISprite mUiSprite;
    private SkeletonAnimation mSkeletonAnimation;
    
    void Awake()
    {
        mSkeletonAnimation = GetComponent<SkeletonAnimation>();
    }
    void Start()
    {
        mSkeletonAnimation.state.Complete += state_Complete;
        starName = name;
        starName = starName.Substring(starName.IndexOf("-") + 1, starName.Length - starName.IndexOf("-") - 1);
        mUiSprite = transform.parent.FindChild(starName).GetComponent<UISprite>();
        AudioController.Play("24008");
    }

    private void state_Complete(object sender, Spine.CompleteArgs e)
    {
        mUiSprite.spriteName = "starfull";
        Destroy(gameObject);
    }
}
