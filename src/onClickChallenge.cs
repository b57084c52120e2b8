/*
 * Sets the sprite of the child challenge button from btnState, where 0, 1 and 2 each pick a
 * sprite, and attaches a click handler.
 */
using UnityEngine;

public class onClickChallenge : MonoBehaviour {

    GameObject btnChallenge;
    UISprite imageBtn;
    int btnState;


    // Use this for initialization
    void Start () {
        // Takes the first UIEventListener found among the children as the button, and its first
        // child UISprite as the image to change.
        btnChallenge = GetComponentInChildren<UIEventListener>().gameObject;
        imageBtn = btnChallenge.GetComponentInChildren<UISprite>();

        if (btnState == 0)
        {
            imageBtn.spriteName = "22challengeState";
        }
        else if (btnState == 1)
        {
            imageBtn.spriteName = "21accept";
        } else if(btnState ==2)
        {
            imageBtn.spriteName = "23challengeStated";
        }

        UIEventListener.Get(btnChallenge).onClick = onClickBtnChallenge;
    }

    // Update is called once per frame
    void Update () {
	
	}

    void onClickBtnChallenge(GameObject mGameObject)
    {
    }
}
