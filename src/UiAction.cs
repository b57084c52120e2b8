/// <summary>
/// A runner move row of the "actions" table.
/// </summary>
public class UiAction
{
    public string ID;
    public string Name;
    public int Level;
    public string Customs;
    public int Price;
    public string AtlasName;
    public string SpriteName;
    public string AnimationName;
    public string SkeletionName;
}
