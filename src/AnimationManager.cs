using UnityEngine;

/// <summary>
/// Plays an animation by number; when it completes, methodName is sent to targetObj.
/// </summary>
public class AnimationManager : MonoBehaviour
{
    // The animations by number, each with its SkeletonAnimation.
    public GameObject[] Animations;
    public GameObject targetObj;
    public string methodName;

    private SkeletonAnimation mPlaying;

    public void PlayAnimation(int index)
    {
        mPlaying = Animations[index].GetComponent<SkeletonAnimation>();
        mPlaying.state.Complete += AnimationEnd;
        NGUITools.SetActive(Animations[index], true);
    }

    private void AnimationEnd(object sender, Spine.CompleteArgs e)
    {
        mPlaying.state.Complete -= AnimationEnd;
        if (targetObj != null)
        {
            targetObj.SendMessage(methodName);
        }
    }
}
