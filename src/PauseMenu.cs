using UnityEngine;

/// <summary>
/// Enabled by the Player, which stops time and then calls InPause. Its menu is a MenuJoystick menu
/// whose buttons have inPause set, so it works while Time.timeScale is 0. On the touch platforms
/// it also draws a Resume button.
/// </summary>
public class PauseMenu : MonoBehaviour {

	// The "AudioEffects" setting, 0 to 10; SoundDespawn scales it by 0.1.
	public static int AudioEffectsVolume;
	public GameObject pauseMenu;
	public Player linkToPlayer;

	public void Awake () {
		AudioEffectsVolume = PlayerPrefs.GetInt("AudioEffects");
	}

	public void InPause () {
		pauseMenu.SetActive(true);
	}

	public void OnGUI () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			if (GUI.Button (new Rect (Screen.width /2 - 100,Screen.height /2 - 20, 200, 40), "Resume"))
				Resume(0);
	}

	/// <summary>
	/// Sent by the pause menu's button.
	/// </summary>
	public void Resume (int val) {
		pauseMenu.SetActive(false);
		Time.timeScale = 1;
		linkToPlayer.paused = false;
		linkToPlayer.pauseButtonDown = false;
		enabled = false;
	}
}
