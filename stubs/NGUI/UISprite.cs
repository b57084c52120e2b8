// Stand-in for NGUI's UISprite, written from the scripts' calls: names a sprite in an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    // No art here, so there is no size to take from the sprite.
    public void MakePixelPerfect()
    {
    }
}
