/*
 * When its Spine animation completes, adds one heart to the grid under the object named
 * "006_Image_heart" and then destroys itself.
 */
using UnityEngine;

public class ReplyPower : MonoBehaviour
{
    public int i;
    public GameObject IdleLifeGameObject;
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
        Transform mTransform = GameObject.Find("006_Image_heart").transform;
        UIGrid mUiGrid = mTransform.GetComponent<UIGrid>();
        GameObject heart = Instantiate(IdleLifeGameObject) as GameObject;
        // The name is computed before the heart is parented, so with 3 existing hearts and i = 1
        // it becomes "2_life".
        heart.name = (mTransform.childCount - i)+"_life";
        heart.transform.parent = mTransform;
        heart.transform.localPosition = Vector3.zero;
        heart.transform.localScale = Vector3.one;
        mUiGrid.repositionNow = true;
        Destroy(gameObject);
    }
}
