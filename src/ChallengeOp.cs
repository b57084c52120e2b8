using System;

/// <summary>
/// One challenge between two roles: the one who began it and the one challenged. A score of 0 means
/// that side has not run yet.
/// </summary>
public class ChallengeOp
{
    // The role whose result is being saved.
    public string mId;

    public string BeginId;
    public string BeginName;
    public int BeginScore;
    public int BeginIntegral;
    public DateTime BeginTime;

    public string EndId;
    public string EndName;
    public int EndScore;
    public int EndIntegral;

    // Number of the challenge scene, "Parkour" + SenceNum + ".PK".
    public int SenceNum;
}
