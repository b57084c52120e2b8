using UnityEngine;

/// <summary>
/// The run scene's UI.
/// </summary>
public class gameStartUI : MonoBehaviour
{
    public static gameStartUI Init;

    // The first-charge offer window (mainView_013_shouchong).
    public GameObject ShouchongPrefab;

    void Awake()
    {
        Init = this;
    }

    public void ShowShouchong()
    {
        GameObject go = Instantiate(ShouchongPrefab) as GameObject;
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(0f, 0f, -60f);
        go.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Records whether the run's results are saved; the scoring window's buttons wait for it.
    /// </summary>
    public void SetIsSave(bool isSave)
    {
        Global.WinScoringNum = isSave ? 1 : 0;
    }
}
