/*
 * Destroys its GameObject as soon as the attached Spine SkeletonAnimation reports a completed
 * animation, so a one-shot gold effect removes itself after playing once.
 */
using Spine;
using UnityEngine;

public class GoldAnimation : MonoBehaviour
{
    private SkeletonAnimation mSkeletonAnimation;
    void Awake()
    {
        mSkeletonAnimation =transform.GetComponent<SkeletonAnimation>();
    }
    // Use this for initialization
    void Start()
    {
        // Subscribed in Start, after Awake has cached the component. The first Complete event
        // destroys the object, and for a looping animation that is the end of its first loop.
        mSkeletonAnimation.state.Complete+= state_Complete;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void state_Complete(object sender, CompleteArgs e)
    {
        Destroy(gameObject);
    }
}
