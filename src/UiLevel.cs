/// <summary>
/// A chapter row of the "customs" table (ids shorter than four characters).
/// </summary>
public class UiLevel
{
    public string ID;
    public string Name;
    public int Level;
    public string AtlasName;
    public string SpriteName;
    public int Gold;
    public int Diamond;

    // Scene bundles of the chapter, high and standard definition.
    public string Hdscene;
    public string Sdscene;
}
