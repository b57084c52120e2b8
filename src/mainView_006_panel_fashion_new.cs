using UnityEngine;

/// <summary>
/// The outfit shop window.
/// </summary>
public class mainView_006_panel_fashion_new : MonoBehaviour
{
    public static mainView_006_panel_fashion_new Init;

    void Awake()
    {
        Init = this;
    }

    // Declared for the build; behaviour comes with its job.
    public void MovePanel(Vector2 delta, float minDelta, float strength)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void ShowRecharge(bool isDiamond)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SetCurrentMoney()
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SetCurrentAnimation(UiFashion fashion, bool dress)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SetFashion(UiFashion fashion, GameObject item)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SetBuffs(string type, int[] buffs, bool state)
    {
    }
}
