using UnityEngine;

/// <summary>
/// Drives one 3D menu with the joystick or keys: the Vertical axis moves the focus between the
/// buttons, the Horizontal axis sends Right/Left to the focused one and Fire presses it. Nothing
/// here depends on Time.deltaTime, so it also works in the pause menu.
/// </summary>
public class MenuJoystick : MonoBehaviour {

	public Transform[] buttons;
	public int focus;
	// One step per push: the axis must return to rest before it moves again.
	private bool verticalHeld;
	private bool horizontalHeld;

	public void OnEnable () {
		// The entry that was focused when the menu was left is still lit.
		buttons[focus].SendMessage("OffFocus");
		focus = 0;
		buttons[focus].SendMessage("OnFocus");
	}

	public void Update () {
		float vertical = Input.GetAxis("Vertical");
		float horizontal = Input.GetAxis("Horizontal");
		if(vertical == 0) verticalHeld = false;
		else if(!verticalHeld){
			verticalHeld = true;
			// Up is positive and the buttons are listed from the top.
			MoveFocus(vertical > 0 ? -1 : 1);
		}
		if(horizontal == 0) horizontalHeld = false;
		else if(!horizontalHeld){
			horizontalHeld = true;
			buttons[focus].SendMessage(horizontal > 0 ? "Right" : "Left");
		}
		if(Input.GetButtonDown("Fire"))
			buttons[focus].SendMessage("Pressed");
	}

	public void MoveFocus (int step) {
		int next = focus + step;
		if(next < 0) next = 0;
		if(next > buttons.Length - 1) next = buttons.Length - 1;
		if(next == focus) return;
		buttons[focus].SendMessage("OffFocus");
		focus = next;
		buttons[focus].SendMessage("OnFocus");
	}

	public void GoToMenu (GameObject newMenu) {
		gameObject.SetActive(false);
		newMenu.SetActive(true);
	}
}
