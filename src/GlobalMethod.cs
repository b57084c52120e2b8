using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game server's calls; each hands the reply to its callback.
/// </summary>
public class GlobalMethod : MonoBehaviour
{
    // Declared for the build; behaviour comes with its job.
    public void createCountAuto(string account, Action<User> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void LoadRoleById(string roleId, Action<Role> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void createRole(string name, Action<Role> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SaveUser(User user, Action<string> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SaveGold(SaveGoldConfig config, Action<Role> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SaveDiamond(SaveGoldConfig config, Action<Role> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SaveLoadGold(SaveGoldConfig config, Action<Role> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void Cost(string fashionId, Action<Role> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void saveAchievement(AchievementConfig config, Action<string> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SaveFinshCostomConfig(FinshCostomConfig config, Action<Role> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void ChallengeResult(ChallengeOp challengeOp, Action<Role> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void AddPower(AddPowerConfig config, Action<string> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void getTenRole(Action<Dictionary<string, Role>> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void getChallengeFriends(Action<Dictionary<int, Role>> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void GetAdConfig(string id, Action<AdModelConfig> callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void CreateLoading(Transform parent)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void DeleteLoading()
    {
    }
}
