/// <summary>
/// A tip row of the "Tip" table, keyed "T1", "T2", ...
/// </summary>
public class UiTip
{
    public string ID;
    public string Name;
    public string AtlasName;
    public string SpriteName;
}
