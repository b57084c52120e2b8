/// <summary>
/// A help page row of the "help" table.
/// </summary>
public class UiHelp
{
    public string ID;
    public string Name;
    public string AtlasName;
    public string SpriteName;
    public string Type;
}
