/*
 * Plays a flipbook on a UISprite. Every distance seconds of real time it switches to the next
 * frame name, built as spriteName plus a two-digit index, and wraps from endIndex back to
 * starIndex.
 */
using UnityEngine;

public class FrameAnimation : MonoBehaviour
{
    /// <summary>
    /// 图片名
    /// </summary>
    public string spriteName;
    /// <summary>
    /// 开始下标
    /// </summary>
    public int starIndex;
    /// <summary>
    /// 结尾下标
    /// </summary>
    public int endIndex;
    /// <summary>
    /// 时间间距
    /// </summary>
    public float distance = 0.2f;
    /// <summary>
    /// 总数
    /// </summary>
    private int num;
    private UISprite mUiSprite;
    /// <summary>
    /// 最后时间
    /// </summary>
    private float lastTime;
    /// <summary>
    /// 现在的时间
    /// </summary>
    private float nowTime;
    void Awake()
    {
        mUiSprite = GetComponent<UISprite>();
    }
    // Use this for initialization
    void Start()
    {
        mUiSprite.enabled = true;
        num = starIndex;
        // realtimeSinceStartup ignores Time.timeScale, so the animation keeps running while the
        // game is paused.
        lastTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        run();
    }
    /// <summary>
    /// 运行
    /// </summary>
    void run()
    {
        nowTime = Time.realtimeSinceStartup;
        // At most one frame is advanced per Update, so a distance shorter than the frame time is
        // limited by the frame rate.
        if(nowTime - lastTime > distance){
            PlayFrameAnimation();
            lastTime = Time.realtimeSinceStartup;
        }
    }
    void PlayFrameAnimation()
    {
        string sprite2 = spriteName;
        // The wrap check comes before the name is built, so endIndex is shown once before
        // returning to starIndex. Example: spriteName "fx" with 8 to 11 shows fx08, fx09, fx10,
        // fx11, then fx08.
        if (num > endIndex)
        {
            num = starIndex;
        }
        if (num < 10)
        {
            sprite2 = sprite2 + "0" + num;
        }
        else
        {
            sprite2 += num;
        }
        mUiSprite.spriteName = sprite2;
        num++;
        // Resizes the sprite to the new frame's native pixel size, so frames of different sizes
        // are not stretched.
        mUiSprite.MakePixelPerfect();
    }
}
