using System.Collections.Generic;

/// <summary>
/// Request to save a finished stage: up to four achievements, the completed stages, gold and stars.
/// </summary>
public class FinshCostomConfig
{
    public string RoleId;

    public string _id;
    public string AchievementId;
    public float Number;

    public string _id2;
    public string AchievementId2;
    public float Number2;

    public string _id3;
    public string AchievementId3;
    public float Number3;

    public string _id4;
    public string AchievementId4;
    public float Number4;

    public Dictionary<string, List<int>> completeList = new Dictionary<string, List<int>>();
    public int Num;
    public int starNum;
}
