using UnityEngine;

/// <summary>
/// Plays the soundtrack on the Music prefab. It keeps itself across scene loads, so the menu, the
/// intro story and the levels all find the one copy as "Music(Clone)".
/// </summary>
public class MusicManager : MonoBehaviour {

	public AudioClip[] songs;
	public int songsnumber;
	public bool musicEnabled = true;

	public void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public void Start () {
		if(musicEnabled) PlaySong();
	}

	public void Update () {
		// When a song ends the next one starts.
		if(musicEnabled && !audio.isPlaying) NextSong();
	}

	public void NextSong () {
		songsnumber++;
		if(songsnumber >= songs.Length) songsnumber = 0;
		PlaySong();
	}

	public void PrevSong () {
		songsnumber--;
		if(songsnumber < 0) songsnumber = songs.Length - 1;
		PlaySong();
	}

	public void SetTrack (int val) {
		songsnumber = val;
		PlaySong();
	}

	/// <summary>
	/// The "Music ON" choice: music is enabled again, and the current song starts only when nothing
	/// plays, so calling it every GUI pass does not restart it.
	/// </summary>
	public void PlayMusic () {
		musicEnabled = true;
		if(!audio.isPlaying) PlaySong();
	}

	public void StopMusic () {
		audio.Stop();
	}

	/// <summary>
	/// val is the 0-10 scale of the "Music" setting.
	/// </summary>
	public void ChangeVolume (int val) {
		audio.volume = val * 0.1f;
	}

	void PlaySong () {
		audio.clip = songs[songsnumber];
		audio.Play();
	}
}
