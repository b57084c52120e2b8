using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game server's calls: each POSTs its argument as JSON to ServerSource + the call's name and hands
/// the parsed reply to its callback, or null when the call failed.
/// </summary>
public class GlobalMethod : MonoBehaviour
{
    private GameObject mLoading;

    // Gives the stored account, or creates one when it is empty or unknown.
    public void createCountAuto(string account, Action<User> callback)
    {
        StartCoroutine(Send("createCountAuto", account, callback));
    }

    public void LoadRoleById(string roleId, Action<Role> callback)
    {
        StartCoroutine(Send("LoadRoleById", roleId, callback));
    }

    // The role is made for the signed-in account.
    public void createRole(string name, Action<Role> callback)
    {
        StartCoroutine(Send("createRole", new { name = name, owner = Global.myUser.name }, callback));
    }

    public void SaveUser(User user, Action<string> callback)
    {
        StartCoroutine(Send("SaveUser", user, callback));
    }

    public void SaveGold(SaveGoldConfig config, Action<Role> callback)
    {
        StartCoroutine(Send("SaveGold", config, callback));
    }

    public void SaveDiamond(SaveGoldConfig config, Action<Role> callback)
    {
        StartCoroutine(Send("SaveDiamond", config, callback));
    }

    public void SaveLoadGold(SaveGoldConfig config, Action<Role> callback)
    {
        StartCoroutine(Send("SaveLoadGold", config, callback));
    }

    // The current role buys the outfit.
    public void Cost(string fashionId, Action<Role> callback)
    {
        StartCoroutine(Send("Cost", new { RoleId = Global.CurrentRole._id, Id = fashionId }, callback));
    }

    public void saveAchievement(AchievementConfig config, Action<string> callback)
    {
        StartCoroutine(Send("saveAchievement", config, callback));
    }

    public void SaveFinshCostomConfig(FinshCostomConfig config, Action<Role> callback)
    {
        StartCoroutine(Send("SaveFinshCostomConfig", config, callback));
    }

    public void ChallengeResult(ChallengeOp challengeOp, Action<Role> callback)
    {
        StartCoroutine(Send("ChallengeResult", challengeOp, callback));
    }

    // The reply is the role's new power.
    public void AddPower(AddPowerConfig config, Action<string> callback)
    {
        StartCoroutine(Send("AddPower", config, callback));
    }

    public void getTenRole(Action<Dictionary<string, Role>> callback)
    {
        StartCoroutine(Send("getTenRole", null, callback));
    }

    // Challengers near the current role's ranking.
    public void getChallengeFriends(Action<Dictionary<int, Role>> callback)
    {
        StartCoroutine(Send("getChallengeFriends", Global.CurrentRole._id, callback));
    }

    public void GetAdConfig(string id, Action<AdModelConfig> callback)
    {
        StartCoroutine(Send("GetAdConfig", id, callback));
    }

    public void CreateLoading(Transform parent)
    {
        DeleteLoading();
        mLoading = new GameObject("Loading");
        mLoading.transform.parent = parent;
    }

    public void DeleteLoading()
    {
        if (mLoading != null)
        {
            Destroy(mLoading);
            mLoading = null;
        }
    }

    private IEnumerator Send<T>(string method, object arg, Action<T> callback) where T : class
    {
        WWW www = new WWW(Global.ServerSource + method, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(arg)));
        yield return www;
        T reply = null;
        if (string.IsNullOrEmpty(www.error))
        {
            try
            {
                reply = JsonConvert.DeserializeObject<T>(www.text);
            }
            catch (JsonException)
            {
            }
        }
        callback(reply);
    }
}
