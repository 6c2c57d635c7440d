using UnityEngine;

/// <summary>
/// Enabled by the Player, which stops time and then calls InPause. Its menu is a MenuJoystick menu
/// whose buttons have inPause set, so it works while Time.timeScale is 0.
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

	/// <summary>
	/// Sent by the pause menu's button.
	/// </summary>
	public void Resume (int val) {
		pauseMenu.SetActive(false);
		Time.timeScale = 1;
		linkToPlayer.paused = false;
		enabled = false;
	}
}
