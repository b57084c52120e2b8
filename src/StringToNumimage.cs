/*
 * Draws a number string as a row of digit sprites under TargeTransform, reusing the children
 * already there. Awake reads the prefab's scale as the base digit size and default spacing, and
 * SetNumToImage relies on those values. SetNumToImage picks one of four cases by comparing the
 * existing child count with the string length. Children are named by position ("0", "1" and so
 * on), which is how later calls find them again.
 */
using UnityEngine;

public class StringToNumimage : MonoBehaviour
{
    public GameObject PrefabGameObject;
    public Transform TargeTransform;
    public float Interval;
    /// <summary>
    /// Keeps the spacing set in Awake so the shrink case can restore Interval.
    /// </summary>
    private float mInterval;
    public float FontSize=1f;
    private float _fontSizeX;
    private float _fontSizeY;
    void Awake()
    {
        _fontSizeX = PrefabGameObject.transform.localScale.x;
        _fontSizeY = PrefabGameObject.transform.localScale.y;
        // When Interval is left at 0, the spacing becomes the prefab's x scale, so digits sit one
        // prefab width apart.
        if (Interval.Equals(0))
        {
            Interval = PrefabGameObject.transform.localScale.x;
        }
        mInterval = Interval;
    }
    /// <summary>
    /// Draws num as one digit sprite per character, named "0", "1" and so on, and right-aligned so
    /// the last character sits at x=0. "." uses the "point" sprite, and every other character must
    /// match a sprite name. Example: "123" with Interval 20 puts children at x = -40, -20, 0.
    /// </summary>
    public void SetNumToImage(string num)
    {
        // A missing target or prefab makes the call draw nothing.
        if (TargeTransform == null)
        {
            return;
        }
        if (PrefabGameObject == null)
        {
            return;
        }
        // On the first call, each character gets a new child.
        if (TargeTransform.childCount.Equals(0))
        {
            for (int i = 0, length = num.Length; i < length; i++)
            {
                GameObject digit = Instantiate(PrefabGameObject) as GameObject;
                digit.name = i.ToString();
                digit.transform.parent = TargeTransform;
                // This gives a right-aligned slot: for "45" with Interval 20, i = 0 gives
                // -(2-1-0)*20 = -20 and i = 1 gives 0.
                float positionX = -(num.Length - 1 - i) * Interval;
                digit.transform.localPosition = new Vector3(positionX, 0, 0);
                // Each digit's scale is the prefab's x and y scale multiplied by FontSize.
                digit.transform.localScale = new Vector3(_fontSizeX * FontSize, _fontSizeY * FontSize, 1);
                UISprite digitSprite = digit.GetComponent<UISprite>();
                digitSprite.spriteName = num[i].ToString().Equals(".") ? "point" : num[i].ToString();
                digitSprite.MakePixelPerfect();
            }
        }
        else if (TargeTransform.childCount > num.Length)
        {
            // A shorter string rebuilds the row: each old child, found by its index name, is
            // destroyed, and the string is drawn from scratch with the Awake spacing.
            for (int i = 0, length = TargeTransform.childCount; i < length; i++)
            {
                GameObject go = TargeTransform.FindChild(i.ToString()).gameObject;
                Destroy(go);
            }
            Interval = mInterval;
            for (int i = 0, length = num.Length; i < length; i++)
            {
                GameObject digit = Instantiate(PrefabGameObject) as GameObject;
                digit.name = i.ToString();
                digit.transform.parent = TargeTransform;
                float positionX = -(num.Length - 1 - i) * Interval;
                digit.transform.localPosition = new Vector3(positionX, 0, 0);
                digit.transform.localScale = new Vector3(_fontSizeX * FontSize, _fontSizeY * FontSize, 1);
                UISprite digitSprite = digit.GetComponent<UISprite>();
                digitSprite.spriteName = num[i].ToString().Equals(".") ? "point" : num[i].ToString();
                digitSprite.MakePixelPerfect();
            }
        }
        else if (TargeTransform.childCount < num.Length)
        {
            // A longer string reuses the existing children for its first characters, moving them
            // left to their new slots, then adds children for the rest. For example, with Interval
            // 20, going from "12" to "345" moves children 0 and 1 to -40 and -20 and adds child 2
            // at 0.
            for (int i = 0; i < TargeTransform.childCount; i++)
            {
                var digitSprite = TargeTransform.FindChild(i.ToString()).GetComponent<UISprite>();
                float positionX = -(num.Length - 1 - i) * Interval;
                digitSprite.transform.localPosition = new Vector3(positionX, 0, 0);
                digitSprite.spriteName = num[i].ToString().Equals(".") ? "point" : num[i].ToString();
                digitSprite.MakePixelPerfect();
            }
            for (int i = TargeTransform.childCount; i < num.Length; i++)
            {
                GameObject digit = Instantiate(PrefabGameObject) as GameObject;
                digit.name = i.ToString();
                digit.transform.parent = TargeTransform;
                float positionX = -(num.Length - 1 - i) * Interval;
                digit.transform.localPosition = new Vector3(positionX, 0, 0);
                digit.transform.localScale = new Vector3(_fontSizeX * FontSize, _fontSizeY * FontSize, 1);
                UISprite digitSprite = digit.GetComponent<UISprite>();
                digitSprite.spriteName = num[i].ToString().Equals(".") ? "point" : num[i].ToString();
                digitSprite.MakePixelPerfect();
            }
        }
        else if (TargeTransform.childCount == num.Length)
        {
            // When the length is unchanged, positions are kept and only each sprite's name
            // changes.
            for (int i = 0; i < num.Length; i++)
            {
                var digitSprite = TargeTransform.FindChild(i.ToString()).GetComponent<UISprite>();
                digitSprite.spriteName = num[i].ToString().Equals(".") ? "point" : num[i].ToString();
                digitSprite.MakePixelPerfect();
            }
        }
    }
}
