/// <summary>
/// Request to record progress on an achievement.
/// </summary>
public class AchievementConfig
{
    public string _id;
    public string AchievementId;
    public int Number;
    public string RoleId;
}
