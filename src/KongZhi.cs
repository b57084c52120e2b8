/*
 * Reads player input and toggles pause for a Unity game. In key mode (Global.showKeys false),
 * LeftClicked and RightClicked return and clear the public isLeft/isRight flags; otherwise they
 * test touches against screen halves. ZanTing must be polled each frame so a Return press calls
 * pause.
 */
using UnityEngine;
public class KongZhi : MonoBehaviour
{
	GameObject m_Camera2;
	bool ControlPattern = false;
	
	bool returnKeyHeld = false;
	float resumeTimeScale = 0;

	public bool isLeft = false;
	public bool isRight = false;
	// Use this for initialization
	void Awake ()
	{
	}

	void Start () {
		m_Camera2 = GameObject.Find("Camera2");
		ControlPattern = Global.showKeys;
		// pause restores this scale; only a scale of exactly 0 counts as paused.
		resumeTimeScale = 1.25f;
	}
	
	public void ZanTing()
	{
		if (Input.GetKeyDown(KeyCode.Return))
		{
			// returnKeyHeld blocks another toggle until Return is released.
			if (!returnKeyHeld)
			{
				returnKeyHeld = true;
				pause();
			}
		}
		else if (Input.GetKeyUp(KeyCode.Return))
		{
			returnKeyHeld = false;
		}
	}

	public void pause()
	{
		if (Time.timeScale == 0)
		{	
			Time.timeScale = resumeTimeScale;
			m_Camera2.camera.enabled = true;
		}
		else
		{
			Time.timeScale = 0;
			m_Camera2.camera.enabled = false;
		}
	}
	
	public bool LeftClicked()
	{
		if(!ControlPattern)
		{
			bool b = isLeft;
			isLeft = false;
			return b;
		}
		foreach (Touch touch in Input.touches)
		{
			if(touch.position.x < Screen.width/2)
			{
				// Only touches up to 80% of screen height count, e.g. y ≤ 800 on a 1000-pixel
				// screen.
				double height = Screen.height * 0.8;
				if(touch.position.y <= height)
				{
           		     return true;
				}
			}
		}
       return false; 
	}

	public bool RightClicked()
	{
		if(!ControlPattern)
		{
			bool b = isRight;
			isRight = false;
			return b;
		}
		foreach (Touch touch in Input.touches)
		{
			// The right half has no height limit.
			if(touch.position.x >= Screen.width/2)
			{
                return true;
			}
		}
        return false; 
	}
	
	public bool Clicked()
	{
		// In the editor, holding the left mouse button also counts.
		if(Application.isEditor)
		{
			if(Input.GetKey(KeyCode.Mouse0))
			{
				return true;
			}
		}
		foreach (Touch touch in Input.touches)
		{
			if(touch.position.x >= Screen.width/2)
			{
                return true;
			}
		}
        return false; 
	}

	public bool Clicked1()
	{
		if (Application.isEditor) 
		{
			if(Input.GetKey(KeyCode.Mouse0))
			{
				return true;
			}
		}

		// Any touch anywhere returns true.
		foreach (Touch touch in Input.touches)
		{
			return true;
		}
		return false;
	}
 }
