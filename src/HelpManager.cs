/*
 * Shows one help page image. Awake finds the child sprite "001_win", and Start takes the atlas and
 * sprite names from the Global.Helps entry keyed by this object's name.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour
{
    UISprite mUiSprite;
    UiHelp mUiHelp;
    string mName;
    void Awake()
    {
        mUiSprite= transform.FindChild("001_win").GetComponent<UISprite>();
    }
    // Use this for initialization
    void Start()
    {
        mName = name;
        mUiHelp = Global.Helps[mName];
        mUiSprite.atlas.name = mUiHelp.AtlasName;
        mUiSprite.spriteName = mUiHelp.SpriteName;
    }
}
