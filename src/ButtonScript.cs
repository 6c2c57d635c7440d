/*
 * Drives one menu item: colour and scale animations for focus changes, a press that opens another
 * menu or sends a message to a controller object, optional gating by a saved PlayerPrefs value,
 * and an optional row of option objects stepped with Left and Right. Focus, press and option
 * changes travel between objects as SendMessage calls. focusOption and param record which option
 * of the row is current.
 */
using UnityEngine;
using System.Collections;

public class ButtonScript : MonoBehaviour {

	/// <summary>
	/// When true, focus changes snap colour and scale within the same call instead of animating
	/// over frames.
	/// </summary>
	public bool inPause;
	public MenuJoystick linkToMenuJoystick;
	public GameObject newMenu;
	public Transform controllerObject;
	public string messageToSend;
	public int valueToSend;
	public float baseScale;
	public float focusedScale;
	public float pressedScale;
	public Color baseColor;
	public Color focusedColor;
	public Color pressedColor;
	public Color optionBase;
	public float lerpTime;
	public bool focused;
	public Transform thisTransform;
	public bool isOption;
	public bool hasOptions;
	public string paramToCheck;
	public int param;
	public int startParam;
	public Transform[] options;
	public int[] optValue;
	public Transform focusOption;
	public bool checkValue;
	public string valueToCheck;
	public int valValue;
	public string textValueTrue;
	public string textValueFalse;
	/// <summary>
	/// Result of the last CheckifOk; Pressed only looks at it while checkValue is set.
	/// </summary>
	public bool valueOK;

	public void Awake () {
		thisTransform = transform;
		renderer.material.color = baseColor;
		if(hasOptions){
			// GetInt gives 0 for a missing key, so the first option is the default; the stored
			// value must be a valid index into options or the next line throws.
			startParam = PlayerPrefs.GetInt(paramToCheck);
			param = startParam;
			focusOption = options[param];
			// Puts the saved option into its unselected look at start.
			focusOption.SendMessage("OffFocusOption");
		}
		if(checkValue) CheckifOk();
	}

	public void OnEnable(){
		if(checkValue) CheckifOk();
	}

	public void CheckifOk(){
		// Passes once the saved value reaches the threshold: with valValue 3, a stored 5 shows
		// textValueTrue and a stored 2 shows textValueFalse. OnEnable reruns this each time the
		// object is enabled.
		if (valValue<=PlayerPrefs.GetInt(valueToCheck)){
			(GetComponent(typeof(TextMesh)) as TextMesh).text = textValueTrue;
			valueOK = true;
		}
		else{
			(GetComponent(typeof(TextMesh)) as TextMesh).text = textValueFalse;
			valueOK = false;
		}
	}

	public void Pressed(){
		// Each action is skipped when its target is unassigned, or when checkValue is set and the
		// last check failed.
		if (newMenu)
			if(checkValue && valueOK || !checkValue)
				linkToMenuJoystick.GoToMenu(newMenu);
		if(controllerObject)
			if(checkValue && valueOK || !checkValue)
				controllerObject.SendMessage(messageToSend,valueToSend);
	}

	public IEnumerator OnFocus()
	{
		if(hasOptions)
			focusOption.SendMessage("OnFocus");
		if(inPause){
			renderer.material.color = focusedColor;
			transform.localScale = new Vector3(focusedScale,focusedScale,focusedScale);
			focused = true;
		}
		else{
			// Marked focused before the animation, so an OffFocus sent while it runs still
			// animates back; the later animation ends last and wins.
			focused = true;
			// Each frame lerps from the current colour and scale toward the target by a growing i,
			// which eases the move and lands on the target once i reaches 1; with lerpTime 0.25 at
			// 60 fps, i grows by about 0.067 a frame, about 15 frames. A lerpTime of 0 makes rate
			// infinite, so the first step lands at once.
			float i = 0.0f;
			float rate = 1.0f/lerpTime;
			while (i < 1.0f) {
				i += Time.deltaTime * rate;
				renderer.material.color = Color.Lerp(renderer.material.color,focusedColor, i);
				transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(focusedScale,focusedScale,focusedScale),i);
				// No yield after the final step, so the coroutine ends in the frame it reaches the
				// target.
				if(i < 1.0f) yield return null;
			}
		}
	}

	public IEnumerator OffFocus()
	{
		// Does nothing unless focused, so a repeated OffFocus doesn't restart the animation.
		if(focused){
			if(hasOptions)
				focusOption.SendMessage("OffFocusOption");
			if(inPause){
				renderer.material.color = baseColor;
				transform.localScale = new Vector3(baseScale,baseScale,baseScale);
				focused = false;
			}
			else{
				focused = false;
				float i = 0.0f;
				float rate = 1.0f/lerpTime;
				while (i < 1.0f) {
					i += Time.deltaTime * rate;
					renderer.material.color = Color.Lerp(renderer.material.color,baseColor, i);
					transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(baseScale,baseScale,baseScale),i);
					if(i < 1.0f) yield return null;
				}
			}
		}
	}

	/// <summary>
	/// Look of an option that isn't the current one in its row; it uses optionBase rather than
	/// baseColor.
	/// </summary>
	public IEnumerator OffFocusOption ()
	{
		if(inPause){
			renderer.material.color = optionBase;
			transform.localScale = new Vector3(baseScale,baseScale,baseScale);
		}
		else{
			float i = 0.0f;
			float rate = 1.0f/lerpTime;
			while (i < 1.0f) {
				i += Time.deltaTime * rate;
				renderer.material.color = Color.Lerp(renderer.material.color,optionBase, i);
				transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(baseScale,baseScale,baseScale),i);
				if(i < 1.0f) yield return null;
			}
		}
	}

	public void Right()
	{
		if(hasOptions)
			ChangeOption(1);
	}

	public void Left ()
	{
		if(hasOptions)
			ChangeOption(-1);
	}

	public void ChangeOption(int val)
	{
		param += val ;
		// Clamps rather than wraps: with three options and param 2, Right keeps param at 2, and
		// that same option is sent OffFocus, OnFocus and Pressed again.
		if(param<0) param = 0;
		if(param>options.Length-1) param = options.Length-1;
		focusOption.SendMessage("OffFocus");
		focusOption = options[param];
		focusOption.SendMessage("OnFocus");
		// Pressing the new option fires its own message, so moving the selection also applies it.
		focusOption.SendMessage("Pressed");
	}

	/// <summary>
	/// Flashes the renderer: shows it, fades material 0 linearly from startColor to endColor over
	/// time seconds, holds 0.2 seconds, then hides it.
	/// </summary>
	public IEnumerator ButtonLerp (Color startColor, Color endColor, float time)
	{
		renderer.enabled = true;
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			renderer.materials[0].color = Color.Lerp(startColor, endColor, i);
			if(i < 1.0f) yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		renderer.enabled = false;
	}
}
