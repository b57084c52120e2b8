using System;
using UnityEngine;

/// <summary>
/// Stamina countdown of the current role: one point of power every PowerSeconds up to MaxPower,
/// counted from PlayerPrefs "LastTime" so that time away counts too.
/// </summary>
public class updatePower : MonoBehaviour
{
    public int MaxPower = 5;
    public int PowerSeconds = 600;

    private GlobalMethod mGlobalMethod;
    private DateTime mLastTime;
    private bool mCounting;
    private bool mAdding;

    void Awake()
    {
        mGlobalMethod = GetComponent<GlobalMethod>();
    }

    // Starts counting for Global.CurrentRole; LastTime is written from the next frame on. The loader
    // calls it for a saved role; a role signed in any other way starts it from Update.
    public void SetPower()
    {
        mLastTime = DateTime.Now;
        if (PlayerPrefs.HasKey("LastTime"))
        {
            mLastTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("LastTime")));
        }
        mCounting = true;
    }

    void Update()
    {
        if (!mCounting && Global.CurrentRole != null)
        {
            SetPower();
        }
        if (!mCounting || mAdding)
        {
            return;
        }
        Role role = Global.CurrentRole;
        DateTime now = DateTime.Now;
        if (role.power >= MaxPower)
        {
            mLastTime = now;
            Global.DaoShuShiJian = string.Empty;
        }
        else
        {
            int points = Math.Min((int)((now - mLastTime).TotalSeconds / PowerSeconds), MaxPower - role.power);
            if (points > 0)
            {
                mAdding = true;
                mLastTime = role.power + points >= MaxPower ? now : mLastTime.AddSeconds(points * PowerSeconds);
                mGlobalMethod.AddPower(new AddPowerConfig { RoleID = role._id, PowerNum = points }, AddPowerCallback);
            }
            TimeSpan left = mLastTime.AddSeconds(PowerSeconds) - now;
            Global.DaoShuShiJian = string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
        }
        PlayerPrefs.SetString("LastTime", mLastTime.Ticks.ToString());
    }

    private void AddPowerCallback(string power)
    {
        if (power != null)
        {
            Global.CurrentRole.power = Convert.ToInt32(power);
        }
        mAdding = false;
    }
}
