/*
 * Draws Yes and No buttons, only on iPhone, which send Continue or GameEnd to the controller
 * object.
 */
using UnityEngine;

public class ContinueTouch : MonoBehaviour {

	public Transform controller;
	public GUISkin buttonSkin;

	public void OnGUI ()
	{
			GUI.skin = buttonSkin;
			if (Application.platform == RuntimePlatform.IPhonePlayer) //supported platforms for touch detection
			{
				// Both buttons are 200 by 40 and sit left of screen centre: Yes 80 pixels above
				// the bottom edge, No 160.
				if (GUI.Button (new Rect (Screen.width /2 - 520,Screen.height - 80, 200, 40), "Yes"))
					controller.SendMessage("Continue");
				if (GUI.Button (new Rect (Screen.width /2 - 310,Screen.height - 160, 200, 40), "No"))
					controller.SendMessage("GameEnd");
			}
	}
}
