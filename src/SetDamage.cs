/*
 * Destroys its GameObject once its Spine animation completes; Awake caches the animation so Start
 * can subscribe.
 */
using UnityEngine;

public class SetDamage : MonoBehaviour
{
    private SkeletonAnimation mSkeletonAnimation;
    void Awake()
    {
        mSkeletonAnimation = GetComponent<SkeletonAnimation>();
    }
    void Start()
    {
        mSkeletonAnimation.state.Complete += state_Complete;
    }

    void state_Complete(object sender, Spine.CompleteArgs e)
    {
        Destroy(gameObject);
    }
}
