using System.Collections.Generic;

/// <summary>
/// A player's role as the game server keeps it.
/// </summary>
public class Role
{
    public string _id;
    public string name;
    public string owner;
    public string serverId;
    public string cards;

    public int money;
    public int DiamondNum;
    public int power;
    public int starNum;
    public int LoadNum;

    // Challenge points, and the place they give in the ranking.
    public int Score;
    public int rankings;

    public string maxGold;
    public string maxMeter;
    public string maxScore;
    public string maxAction;
    public int challengeTime;

    // Outfit id to anything; a key here means the outfit is owned.
    public Dictionary<string, string> Entitys = new Dictionary<string, string>();

    // Outfit type to the id of the outfit worn.
    public Dictionary<string, string> HoldEntitys = new Dictionary<string, string>();

    public Dictionary<string, string> achievements = new Dictionary<string, string>();

    // Chapter (level) to its completed stages.
    public Dictionary<string, List<int>> completeList = new Dictionary<string, List<int>>();

    public Dictionary<string, string> ChallengeList = new Dictionary<string, string>();
    public Dictionary<string, string> WaitForAcceptChallenge = new Dictionary<string, string>();
    public Dictionary<string, string> AcceptedChallengeList = new Dictionary<string, string>();
    public Dictionary<string, ChallengeOp> CompleteChallengeList = new Dictionary<string, ChallengeOp>();
}
