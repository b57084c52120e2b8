/// <summary>
/// A mission row of the "mission" table with its rewards.
/// </summary>
public class UiMission
{
    public string ID;
    public string Name;
    public string Diamond;
    public string Gold;
}
