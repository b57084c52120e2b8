/*
 * Each time the panel is enabled while Global.LoadOnce is 0, the tip object is shown.
 */
using UnityEngine;

public class panel_mainview : MonoBehaviour {

    public GameObject TipGameObject;

    private void OnEnable()
    {
        if (Global.LoadOnce == 0)
        {
           NGUITools.SetActive(TipGameObject, true);
        }
    }
}
