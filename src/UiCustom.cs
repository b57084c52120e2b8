/// <summary>
/// A stage row of the "customs" table (ids of four or more characters).
/// </summary>
public class UiCustom
{
    public string ID;
    public string Name;
    public int Level;

    // The stage's story number, which becomes Global.noLevel.
    public string Customs;

    public string AtlasName;
    public string SpriteName;
    public string SceneName;
    public int Gold;
    public int Diamond;
}
