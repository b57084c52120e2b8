/// <summary>
/// An achievement row of the "achievement" table.
/// </summary>
public class UiAchievement
{
    public string ID;
    public string Name;
    public string AtlasName;
    public string SpriteName;
    public string AchievementId;
}
