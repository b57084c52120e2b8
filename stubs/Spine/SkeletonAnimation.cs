// Stand-in for spine-unity's SkeletonAnimation, written from the scripts' calls: nothing is drawn;
// it plays a loop of loopLength seconds and raises state.Complete at the end of each loop.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public float timeScale = 1f;
    public float loopLength = 1f;

    // Not a public field: each instance, clones too, has its own state.
    Spine.AnimationState mState = new Spine.AnimationState();
    float mTime;

    public Spine.AnimationState state
    {
        get { return mState; }
    }

    void Update()
    {
        if (loopLength <= 0f)
        {
            return;
        }
        mTime += Time.deltaTime * timeScale;
        if (mTime >= loopLength)
        {
            // At most one Complete a frame, however long the frame.
            mTime %= loopLength;
            mState.OnComplete();
        }
    }
}
