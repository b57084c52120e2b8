/*
 * Quit confirmation dialog: the yes button closes the application and the no button destroys the
 * dialog, both after playing sound 24001.
 */
using UnityEngine;

public class mainView_004_quitwindows : MonoBehaviour
{

    // !yesBtnGameObject
    public GameObject yesBtnGameObject;
    // !noBtnGameObject
    public GameObject noBtnGameObject;

    void Awake()
    {
        // The buttons are looked up by child name, replacing any references set in the inspector.
        yesBtnGameObject = transform.FindChild("004_btn_yes").gameObject;

        noBtnGameObject = transform.FindChild("005_btn_no").gameObject;

        UIEventListener.Get(yesBtnGameObject).onClick = yesBtnGameObjectOnClick;

        UIEventListener.Get(noBtnGameObject).onClick = noBtnGameObjectOnClick;
    }

    private void yesBtnGameObjectOnClick(GameObject mGameObject)
    {
        AudioController.Play("24001");

        Application.Quit();
    }

    private void noBtnGameObjectOnClick(GameObject mGameObject)
    {
        AudioController.Play("24001");
        Destroy(this.gameObject);
    }
}
