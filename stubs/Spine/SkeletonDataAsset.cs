// Stand-in for spine-unity's SkeletonDataAsset, written from the scripts' calls: an asset that is
// only held in fields.
public class SkeletonDataAsset : UnityEngine.Object
{
}
