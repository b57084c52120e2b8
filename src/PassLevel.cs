/*
 * Holds three level buttons and their sprites. Initialization registers a click handler on each
 * button and tints each sprite white through completeList lookups under keys "1", "2" and "3".
 */
using UnityEngine;
public class PassLevel : MonoBehaviour
{
	public UISprite LevelOneUiSprite;
	public UISprite LevelTwoUiSprite;
	public UISprite LevelThreeUiSprite;
	public GameObject LevelOneGameObject;
	public GameObject LevelTwoGameObject;
	public GameObject LevelThreeGameObject;
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}

	private void Initialization ()
	{
		UIEventListener.Get (LevelOneGameObject).onClick = LevelOneGameObjectOnClick;
		UIEventListener.Get (LevelTwoGameObject).onClick = LevelTwoGameObjectOnClick;
		UIEventListener.Get (LevelThreeGameObject).onClick = LevelThreeGameObjectOnClick;

		if (Global.CurrentRole.completeList ["1"].Count >= 0) {
			LevelOneUiSprite.color = Color.white;
		}
		if (Global.CurrentRole.completeList ["2"].Count >= 0) {
			LevelTwoUiSprite.color = Color.white;
		}
		if (Global.CurrentRole.completeList ["3"].Count >= 0) {
			LevelThreeUiSprite.color = Color.white;
		}
	}

	private void LevelThreeGameObjectOnClick (GameObject go)
	{
		// Clicks on level three stop here while the level one sprite is not white; the tint serves
		// as the unlocked marker.
		if (LevelOneUiSprite.color != Color.white) {
			return;
		}
	}

	private void LevelTwoGameObjectOnClick (GameObject go)
	{
	}

	private void LevelOneGameObjectOnClick (GameObject go)
	{
	}
}
