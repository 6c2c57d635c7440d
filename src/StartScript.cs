/*
 * Runs the title menu. Awake writes default settings that are missing from PlayerPrefs and loads
 * them into fields. Start resets the per-game keys, works out the cube-count reward tier and signs
 * in to the platform leaderboard service. OnGUI draws link buttons and, on iPhone or when showGUI
 * is set, a menu whose flags choose which panel is drawn each frame. Picking a speed or level sets
 * timer values through ChangeTimeForRun, saves them with savePrefs, then fades out and loads a
 * "Def" scene. PlayerPrefs is the state these methods share, and most int-taking methods ignore
 * their argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class StartScript : MonoBehaviour
{
	/// <summary>
	/// Created by LoadPlayerHiScore and read back only inside its LoadScores callback.
	/// </summary>
	public ILeaderboard gc_leaderboard;

	/// <summary>
	/// Created by LoadPlayerCubesDestroyed for the "totalCube" board, with an all-time scope.
	/// </summary>
	public ILeaderboard gc_leaderboardCubes;

	/// <summary>
	/// Holds the stored "playerName", or "AAA" when that key is missing, and becomes the signed-in
	/// user's name after authentication succeeds. savePrefs writes it back, so it must be set
	/// before any call that saves.
	/// </summary>
	public string playerName;

	public string playerSpeed;

	public float playerSpeedFloat;

	/// <summary>
	/// Speed index from 0 to 3 as picked in the menu, saved as "Run" by savePrefs.
	/// </summary>
	public int run;

	/// <summary>
	/// 0 for a full run started by GameStart, 1 for a single level started by GameStartSingleLevel.
	/// </summary>
	public int singleLevel;

	public int isTimer;

	/// <summary>
	/// Set to "0" by Play and to "1" by Single Level and by both game-start coroutines.
	/// </summary>
	public string isTimerString;

	/// <summary>
	/// Along with timerUp, maxTimer, continueTimer, yellowTimer and redTimer, this is filled per
	/// speed by ChangeTimeForRun and saved under a pref key of the same name.
	/// </summary>
	public int timer;

	public string timerString;

	public int timerDown;

	public string timerDownString;

	public int timerUp;

	public string timerUpString;

	public int maxTimer;

	public int continueTimer;

	/// <summary>
	/// Derived from totalCubesNumber by CheckProgress, and shown by NewText.
	/// </summary>
	public int creditsNumber;

	/// <summary>
	/// Text about the next cube goal, picked by CheckProgress.
	/// </summary>
	public string progressText;

	/// <summary>
	/// True only when a "playerName" pref existed when Start ran.
	/// </summary>
	public bool playerExist;

	/// <summary>
	/// Panel flags: when all of them are false the main panel (or the Start button) is drawn, and
	/// each true flag draws its own panel.
	/// </summary>
	public bool selectRun;

	public bool selectLevel;

	public bool selectSpeedSingle;

	public bool options;

	public bool leaderboard;

	public bool credits;

	/// <summary>
	/// ORed into the visibility checks of the speed and level buttons.
	/// </summary>
	public bool debug;

	public GUISkin mySkin;

	public GUISkin buttonSkin;

	public GUISkin skinMobile;

	public GameObject ship;

	public GameObject capitalShip;

	public GameObject leader;

	public GameObject creditsText;

	public GameObject futuLogo;

	public GameObject copyrightText;

	public GameObject creditRoll;

	public GameObject coverQubit;

	public GameObject coverledegout;

	public GameObject coverAlldegrees;

	public GameObject coverContact;

	public Texture2D button1Texture;

	public Texture2D button2Texture;

	/// <summary>
	/// Filled from the downloaded text by Banner, and opened when the banner button is clicked.
	/// </summary>
	public string button2Link;

	public Texture2D gcTexture;

	public Texture2D scTexture;

	public Texture2D twitterTexture;

	public Texture2D fbTexture;

	public Texture2D lanleliaTexture;

	public HighScoreTable linkToHighScoreTable;

	public GUIText gameCenterText;

	public string userInfo;

	public Vignetting colourShift;

	public CameraMotionBlur MotionBlur;

	public AntialiasingAsPostEffect FXAA;

	/// <summary>
	/// Read from "MobileControl" in Awake, whose default is 0.
	/// </summary>
	public int mobileControl;

	public GameObject Music;

	/// <summary>
	/// Found by name in Awake after the music object is ensured to exist.
	/// </summary>
	public MusicManager linkToMusicManager;

	public GameObject displacementPlane;

	public GameObject displacementTitle;

	/// <summary>
	/// When true, sign-in, score reporting and the OSX leaderboard button are skipped.
	/// </summary>
	public bool noGC;

	/// <summary>
	/// Each of these ints is the selected index into the label array below it, and the same value
	/// is stored as the pref. For example, AAButtons 2 selects "AA 2X".
	/// </summary>
	public int AAButtons;

	public string[] AAStrings;

	public int shadowButton;

	public string[] shadowStrings;

	public int motionButton;

	public string[] motionStrings;

	public int cshiftButton;

	public string[] cshiftStrings;

	public int musicButton;

	public string[] musicStrings;

	public int axisButton;

	public string[] axisStrings;

	public int AudioEffects;

	public int Bloom;

	/// <summary>
	/// Read in Awake without a default, so both are 0 until something writes the keys, as UnlockAll
	/// does.
	/// </summary>
	public int runUnlocked;

	public int lvlUnlocked;

	/// <summary>
	/// Zero-based level index, used to form the scene name "Def" + lvlNumber.
	/// </summary>
	public int lvlNumber;

	public string totalCubes;

	public string higestScore;

	/// <summary>
	/// Kept as long, but stored through an int cast wherever it is written to PlayerPrefs.
	/// </summary>
	public long totalCubesNumber;

	public long highestScoreNumber;

	public TextMesh creditsMesh;

	public int progress;

	public Transform whitePlane;

	/// <summary>
	/// Cleared when a game starts, so OnGUI stops drawing the menu during the fade-out.
	/// </summary>
	public bool GUIVisible;

	public int yellowTimer;

	public int redTimer;

	/// <summary>
	/// Lets the menu panels draw on any platform, and makes Awake hide mainMenuObj.
	/// </summary>
	public bool showGUI;

	public GameObject mainMenuObj;

	/// <summary>
	/// Set by the Start button so that the main panel with Play, Options and the rest is shown.
	/// </summary>
	public bool mainGUImenu;

	/// <summary>
	/// The toolbar label arrays. A toolbar returns the index of the chosen label, and that index is
	/// what gets persisted.
	/// </summary>
	public StartScript()
	{
		AAStrings = new string[]
		{
			"NoAA",
			"FXAA",
			"AA 2X",
			"AA 4X",
			"AA 8X"
		};
		shadowStrings = new string[]
		{
			"Low",
			"Normal",
			"High",
			"Very high"
		};
		motionStrings = new string[]
		{
			"Motion blur - OFF",
			"Motion blur - ON"
		};
		cshiftStrings = new string[]
		{
			"Colour shift - OFF",
			"Colour shift - ON"
		};
		musicStrings = new string[]
		{
			"Music OFF",
			"Music ON"
		};
		axisStrings = new string[]
		{
			"Y axis - Normal",
			"Y axis - Invert"
		};
	}

	/// <summary>
	/// Unity calls Awake before Start, so the defaults and loaded fields here are ready for Start
	/// and the first OnGUI.
	/// </summary>
	public virtual void Awake()
	{
		GUIVisible = true;
		Screen.showCursor = true;
		if (showGUI)
		{
			mainMenuObj.SetActive(false);
		}
		// 60 fps everywhere except iPhone, which also hides the displacement objects, drops to 30
		// fps and uses a 0.016 s physics step.
		Application.targetFrameRate = 60;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			displacementPlane.SetActive(false);
			displacementTitle.SetActive(false);
			Application.targetFrameRate = 30;
			Time.fixedDeltaTime = 0.016f;
		}
		// Instantiate names the copy "Music(Clone)", so checking that name reuses a music object
		// already present instead of adding a second one.
		if (!GameObject.Find("Music(Clone)"))
		{
			UnityEngine.Object.Instantiate(Music);
		}
		// This lookup must come after the instantiate above, or Find would return null on the
		// first run.
		linkToMusicManager = (MusicManager)GameObject.Find("Music(Clone)").GetComponent(typeof(MusicManager));
		// Each default is written only when its key is absent, so choices the player already saved
		// are kept.
		if (!PlayerPrefs.HasKey("Antialiasing"))
		{
			PlayerPrefs.SetInt("Antialiasing", 2);
		}
		if (!PlayerPrefs.HasKey("creditsUnlockable"))
		{
			PlayerPrefs.SetInt("creditsUnlockable", 0);
		}
		if (!PlayerPrefs.HasKey("Shadows"))
		{
			PlayerPrefs.SetInt("Shadows", 1);
		}
		if (!PlayerPrefs.HasKey("MotionBlur"))
		{
			PlayerPrefs.SetInt("MotionBlur", 1);
		}
		if (!PlayerPrefs.HasKey("Colourshift"))
		{
			PlayerPrefs.SetInt("Colourshift", 1);
		}
		if (!PlayerPrefs.HasKey("Music"))
		{
			PlayerPrefs.SetInt("Music", 10);
		}
		if (!PlayerPrefs.HasKey("AudioEffects"))
		{
			PlayerPrefs.SetInt("AudioEffects", 10);
		}
		if (!PlayerPrefs.HasKey("Bloom"))
		{
			PlayerPrefs.SetInt("Bloom", 1);
		}
		if (!PlayerPrefs.HasKey("yAxis"))
		{
			PlayerPrefs.SetInt("yAxis", 0);
		}
		if (!PlayerPrefs.HasKey("Credits"))
		{
			PlayerPrefs.SetInt("Credits", 0);
		}
		if (!PlayerPrefs.HasKey("totalCubes"))
		{
			PlayerPrefs.SetInt("totalCubes", 0);
		}
		if (!PlayerPrefs.HasKey("highestScore"))
		{
			PlayerPrefs.SetInt("highestScore", 0);
		}
		if (!PlayerPrefs.HasKey("Progress"))
		{
			PlayerPrefs.SetInt("Progress", 0);
		}
		if (!PlayerPrefs.HasKey("MobileControl"))
		{
			PlayerPrefs.SetInt("MobileControl", 0);
		}
		singleLevel = 0;
		// Adding a zero score only fills missing slots, since no stored score is below 0. On a
		// first run this seeds all 20 slots with (0, "lanlelia"); on later runs it changes nothing.
		AddScoreLocal("lanlelia", 0);
		// Saved before the reads below, so those reads see the defaults just written.
		PlayerPrefs.Save();
		AAButtons = PlayerPrefs.GetInt("Antialiasing");
		shadowButton = PlayerPrefs.GetInt("Shadows");
		motionButton = PlayerPrefs.GetInt("MotionBlur");
		cshiftButton = PlayerPrefs.GetInt("Colourshift");
		musicButton = PlayerPrefs.GetInt("Music");
		axisButton = PlayerPrefs.GetInt("yAxis");
		AudioEffects = PlayerPrefs.GetInt("AudioEffects");
		Bloom = PlayerPrefs.GetInt("Bloom");
		totalCubesNumber = PlayerPrefs.GetInt("totalCubes");
		highestScoreNumber = PlayerPrefs.GetInt("highestScore");
		progress = PlayerPrefs.GetInt("Progress");
		mobileControl = PlayerPrefs.GetInt("MobileControl");
		// GetInt returns 0 when a key is missing, and these two keys get no default above.
		lvlUnlocked = PlayerPrefs.GetInt("lvlUnlocked");
		runUnlocked = PlayerPrefs.GetInt("runUnlocked");
		coverQubit.SetActive(false);
		coverledegout.SetActive(false);
		coverAlldegrees.SetActive(false);
		coverContact.SetActive(false);
	}

	/// <summary>
	/// Runs each time this menu loads, after Awake. It clears the per-game keys so a new game
	/// starts from 2 lives, multiplier 1, speed 100 and no continue.
	/// </summary>
	public virtual IEnumerator Start()
	{
		leader.active = false;
		if (PlayerPrefs.HasKey("playerName"))
		{
			playerName = PlayerPrefs.GetString("playerName");
			playerExist = true;
		}
		else
		{
			playerExist = false;
			playerName = "AAA";
		}
		PlayerPrefs.SetInt("Run", 0);
		PlayerPrefs.SetInt("Lives", 2);
		PlayerPrefs.SetInt("hiScore", 0);
		PlayerPrefs.SetFloat("multi", 1f);
		PlayerPrefs.SetInt("cubeCount", 0);
		PlayerPrefs.SetInt("lifeTier", 0);
		PlayerPrefs.SetFloat("Speed", 100f);
		PlayerPrefs.SetInt("isTimer", 1);
		PlayerPrefs.SetInt("continued", 0);
		PlayerPrefs.Save();
		// CheckProgress comes before NewText so the text shows the current tier. MusicVolume saves
		// through savePrefs, which relies on playerName having already been set above.
		CheckProgress();
		MusicVolume(musicButton);
		StartCoroutine(Banner());
		NewText();
		userInfo = "Loading";
		// One second passes before sign-in is tried.
		yield return new WaitForSeconds(1f);
		// Sign-in runs on OSX and iPhone when noGC is false, as SaveCubes requires.
		if ((Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.IPhonePlayer) && !noGC)
		{
			if (!Social.localUser.authenticated)
			{
				Social.localUser.Authenticate(ProcessAuthentication);
			}
			// A player already signed in reports at once; otherwise ProcessAuthentication calls
			// SaveCubes on success.
			else
			{
				SaveCubes();
			}
		}
		yield return null;
	}

	/// <summary>
	/// "Next" and "Prev" are input-manager buttons that step the music manager's playlist.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetButtonDown("Next"))
		{
			linkToMusicManager.NextSong();
		}
		else if (Input.GetButtonDown("Prev"))
		{
			linkToMusicManager.PrevSong();
		}
	}

	/// <summary>
	/// The thresholds are checked in ascending order and each satisfied check overwrites the
	/// values, so the highest one reached wins. For example, 1600 cubes passes 100, 250, 500 and
	/// 1500, giving progress 4, credits 3 and the 5,000 text. From 20,000 up progress stays 8, and
	/// credits stop rising at 9 from 100,000.
	/// </summary>
	public virtual void CheckProgress()
	{
		progressText = "at 100 cubes you get 1 credit";
		if (totalCubesNumber >= 100)
		{
			progressText = "at 250 cubes you get 1 credit";
			progress = 1;
			creditsNumber = 1;
		}
		if (totalCubesNumber >= 250)
		{
			progressText = "at 500 cubes you get a new skin";
			progress = 2;
			creditsNumber = 2;
		}
		if (totalCubesNumber >= 500)
		{
			progressText = "at 1.500 cubes you get 1 credit";
			progress = 3;
			creditsNumber = 2;
		}
		if (totalCubesNumber >= 1500)
		{
			progressText = "at 5.000 cubes you get a 1 credit";
			progress = 4;
			creditsNumber = 3;
		}
		if (totalCubesNumber >= 5000)
		{
			progressText = "at 10.000 cubes you get a new skin";
			progress = 5;
			creditsNumber = 4;
		}
		if (totalCubesNumber >= 10000)
		{
			progressText = "at 15.000 cubes you get 1 credit";
			progress = 6;
			creditsNumber = 4;
		}
		if (totalCubesNumber >= 15000)
		{
			progressText = "at 20.000 cubes you get 1 credit";
			progress = 7;
			creditsNumber = 5;
		}
		if (totalCubesNumber >= 20000)
		{
			progressText = "at 25.000 cubes you get 1 credit";
			progress = 8;
			creditsNumber = 6;
		}
		if (totalCubesNumber >= 25000)
		{
			progressText = "at 50.000 cubes you get 1 credit";
			progress = 8;
			creditsNumber = 7;
		}
		if (totalCubesNumber >= 50000)
		{
			progressText = "at 100.000 cubes you get 1 credit";
			progress = 8;
			creditsNumber = 8;
		}
		if (totalCubesNumber >= 100000)
		{
			progressText = "at 1.000.000 cubes you get...";
			progress = 8;
			creditsNumber = 9;
		}
		if (totalCubesNumber >= 1000000)
		{
			progressText = "...hey you really got to 1 milion???";
			progress = 8;
			creditsNumber = 9;
		}
		// Written on every call, so the stored tier always matches the last computed one.
		PlayerPrefs.SetInt("Progress", progress);
		PlayerPrefs.SetInt("Credits", creditsNumber);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Range(0, 4) on ints excludes 4, so it picks one of four banners from 0 to 3. The text and
	/// the image download one after the other. If either fails, the previous link and texture stay
	/// as they were.
	/// </summary>
	public virtual IEnumerator Banner()
	{
		int rnd = UnityEngine.Random.Range(0, 4);
		WWW wwwText = new WWW("https://banner.example/files/buttonText" + rnd + ".txt");
		yield return wwwText;
		WWW wwwButton = new WWW("https://banner.example/files/button" + rnd + ".png");
		yield return wwwButton;
		if (!string.IsNullOrEmpty(wwwText.error) || !string.IsNullOrEmpty(wwwButton.error))
		{
			yield break;
		}
		button2Link = wwwText.text;
		button2Texture = wwwButton.textureNonReadable;
	}

	/// <summary>
	/// The argument is ignored, and the result arrives in ProcessAuthentication.
	/// </summary>
	public virtual void AuthGameCenter(int val)
	{
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	/// <summary>
	/// Callback for Authenticate. On success the platform user name replaces playerName and the
	/// cube total is reported.
	/// </summary>
	public virtual void ProcessAuthentication(bool success)
	{
		if (success)
		{
			UnityEngine.Debug.Log("Authenticated, checking achievements");
			playerName = Social.localUser.userName;
			SaveCubes();
		}
		else
		{
			UnityEngine.Debug.Log("Failed to authenticate");
		}
	}

	/// <summary>
	/// Each platform reports to its own leaderboard id, and the result callbacks do nothing.
	/// </summary>
	public virtual void SaveCubes()
	{
		if (Application.platform == RuntimePlatform.OSXPlayer && !noGC)
		{
			Social.ReportScore(totalCubesNumber, "totalCube", delegate(bool success)
			{
			});
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer && !noGC)
		{
			Social.ReportScore(totalCubesNumber, "totalCubesiOS", delegate(bool success)
			{
			});
		}
	}

	/// <summary>
	/// Only waits one second.
	/// </summary>
	public virtual IEnumerator LoadPlayerData()
	{
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// LoadScores finishes later through its callback, while NewText runs at once with the old
	/// values. The new score only shows once NewText runs again, which OnGUI does on every call.
	/// </summary>
	public virtual void LoadPlayerHiScore()
	{
		gc_leaderboard = Social.CreateLeaderboard();
		gc_leaderboard.id = "hiscore";
		gc_leaderboard.LoadScores(delegate(bool loaded)
		{
			if (loaded)
			{
				highestScoreNumber = gc_leaderboard.localUserScore.value;
				higestScore = gc_leaderboard.localUserScore.formattedValue;
			}
		});
		NewText();
	}

	public virtual void LoadPlayerCubesDestroyed()
	{
		gc_leaderboardCubes = Social.CreateLeaderboard();
		gc_leaderboardCubes.id = "totalCube";
		gc_leaderboardCubes.timeScope = TimeScope.AllTime;
		gc_leaderboardCubes.LoadScores(delegate(bool loaded)
		{
			if (loaded)
			{
				totalCubesNumber = gc_leaderboardCubes.localUserScore.value;
				// The board value overwrites the local cube count, cast to int.
				PlayerPrefs.SetInt("totalCubes", (int)totalCubesNumber);
				totalCubes = gc_leaderboardCubes.localUserScore.formattedValue;
			}
		});
		NewText();
	}

	/// <summary>
	/// Format "0" prints totalCubesNumber as a whole number with no separators.
	/// </summary>
	public virtual void NewText()
	{
		creditsMesh.text = "Welcome back, " + playerName + "\n\ncubes destroyed: " + totalCubesNumber.ToString("0") + "\n" + progressText + "\n\nCredits: " + creditsNumber;
	}

	/// <summary>
	/// Unity can call OnGUI more than once per frame, and each call rebuilds the text mesh and
	/// every control.
	/// </summary>
	public virtual void OnGUI()
	{
		NewText();
		GUI.skin = buttonSkin;
		if (GUIVisible)
		{
			// The banner button sits lower on iPhone, where the row of social buttons below it is
			// not drawn.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (GUI.Button(new Rect(Screen.width - 230, Screen.height - 100, 222, 112), button2Texture))
				{
					Application.OpenURL(button2Link);
				}
			}
			else if (GUI.Button(new Rect(Screen.width - 230, Screen.height - 178, 222, 112), button2Texture))
			{
				Application.OpenURL(button2Link);
			}
			// On OSX with the service enabled, the leftmost small button opens the leaderboard UI.
			// Otherwise it opens an external score site.
			if (Application.platform != RuntimePlatform.IPhonePlayer)
			{
				if (Application.platform == RuntimePlatform.OSXPlayer && !noGC)
				{
					if (GUI.Button(new Rect(Screen.width - 230, Screen.height - 56, 48, 48), gcTexture))
					{
						Social.ShowLeaderboardUI();
					}
				}
				else if (GUI.Button(new Rect(Screen.width - 230, Screen.height - 56, 48, 48), scTexture))
				{
					Application.OpenURL("http://scoreoid.net");
				}
				if (GUI.Button(new Rect(Screen.width - 172, Screen.height - 56, 48, 48), lanleliaTexture))
				{
					Application.OpenURL("http://www.video.example/user/studiochannel");
				}
				if (GUI.Button(new Rect(Screen.width - 114, Screen.height - 56, 48, 48), fbTexture))
				{
					Application.OpenURL("https://www.social.example/studiogames");
				}
				if (GUI.Button(new Rect(Screen.width - 56, Screen.height - 56, 48, 48), twitterTexture))
				{
					Application.OpenURL("https://www.microblog.example/studiogames");
				}
			}
			if (Application.platform == RuntimePlatform.IPhonePlayer || showGUI)
			{
				GUI.skin = skinMobile;
				// No panel flag is set and Start has not been pressed, so only the Start button
				// shows.
				if (!selectRun && !selectLevel && !selectSpeedSingle && !options && !leaderboard && !credits && !mainGUImenu)
				{
					if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 100, 200, 50), "Start"))
					{
						mainGUImenu = true;
					}
				}
				else if (!selectRun && !selectLevel && !selectSpeedSingle && !options && !leaderboard && !credits && mainGUImenu)
				{
					if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 - 100, 200, 40), "Play"))
					{
						isTimerString = "0";
						// Stopping by name and then starting by name restarts the 60-second idle
						// timer in Rotation. Stopping by name only affects coroutines that were
						// started by name, which is why Rotation is always started with a string.
						StopCoroutine("Rotation");
						StartCoroutine("Rotation");
						selectRun = true;
					}
					if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 - 40, 200, 40), "Single Level"))
					{
						isTimerString = "1";
						StopCoroutine("Rotation");
						StartCoroutine("Rotation");
						selectLevel = true;
					}
					if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 + 20, 200, 40), "GameCenter"))
					{
						Social.ShowLeaderboardUI();
					}
					if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 + 80, 200, 40), "Options"))
					{
						// Rotation is stopped without a restart, so the scene is not swapped while
						// options are open.
						StopCoroutine("Rotation");
						ship.active = false;
						futuLogo.active = false;
						options = true;
					}
					if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 - 100, 200, 40), "Credits"))
					{
						credits = true;
						// ShowCredits hides the logo and ship; HideCredits, via the Back button,
						// restores them.
						StartCoroutine(ShowCredits(0));
					}
					if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 - 40, 200, 40), "Space Jukeboxe"))
					{
						Application.Quit();
					}
					if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 + 20, 200, 40), "Visual groove"))
					{
						Application.Quit();
					}
					if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 + 80, 200, 40), "Support"))
					{
						Application.Quit();
					}
				}
				// Each speed button passes its index, 0 to 3, to GameStart.
				if (selectRun)
				{
					if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 50), "Normal"))
					{
						StartCoroutine(GameStart(0));
					}
					if (selectRun || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 40, 200, 50), "Insane"))
						{
							StartCoroutine(GameStart(1));
						}
					}
					if (selectRun || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 20, 200, 50), "SoundSpeed"))
						{
							StartCoroutine(GameStart(2));
						}
					}
					if (selectRun || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 80, 200, 50), "Futuridium"))
						{
							StartCoroutine(GameStart(3));
						}
					}
					// Leaving a panel restarts the idle timer and shows the logo and ship again.
					if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 70, 200, 50), "Back"))
					{
						StopCoroutine("Rotation");
						StartCoroutine("Rotation");
						futuLogo.active = true;
						ship.active = true;
						selectRun = false;
					}
				}
				if (selectLevel)
				{
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 - 200, 200, 50), "Level 1"))
						{
							// LevelSelect stores the zero-based index. The panel then switches to
							// the speed choice, which starts the level.
							LevelSelect(0);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 - 140, 200, 50), "Level 2"))
						{
							LevelSelect(1);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 - 80, 200, 50), "Level 3"))
						{
							LevelSelect(2);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 - 20, 200, 50), "Level 4"))
						{
							LevelSelect(3);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 + 40, 200, 50), "Level 5"))
						{
							LevelSelect(4);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 + 100, 200, 50), "Level 6"))
						{
							LevelSelect(5);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 + 160, 200, 50), "Level 7"))
						{
							LevelSelect(6);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 - 200, 200, 50), "Level 8"))
						{
							LevelSelect(7);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 - 140, 200, 50), "Level 9"))
						{
							LevelSelect(8);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 - 80, 200, 50), "Level 10"))
						{
							LevelSelect(9);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 - 20, 200, 50), "Level 11"))
						{
							LevelSelect(10);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 + 40, 200, 50), "Level 12"))
						{
							LevelSelect(11);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					if (lvlUnlocked >= 0 || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 + 50, Screen.height / 2 + 100, 200, 50), "Level 13"))
						{
							LevelSelect(12);
							selectSpeedSingle = true;
							selectLevel = false;
						}
					}
					// Returns to the main panel.
					if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 70, 200, 50), "Back"))
					{
						StopCoroutine("Rotation");
						StartCoroutine("Rotation");
						futuLogo.active = true;
						ship.active = true;
						selectLevel = false;
					}
				}
				if (selectSpeedSingle)
				{
					if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 50), "Normal"))
					{
						SpeedSelectSingleLevel(0);
					}
					if (selectSpeedSingle || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 40, 200, 50), "Insane"))
						{
							SpeedSelectSingleLevel(1);
						}
					}
					if (selectSpeedSingle || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 20, 200, 50), "SoundSpeed"))
						{
							SpeedSelectSingleLevel(2);
						}
					}
					if (selectSpeedSingle || debug)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 80, 200, 50), "Futuridium"))
						{
							SpeedSelectSingleLevel(3);
						}
					}
					// Returns to the level list rather than to the main panel.
					if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 70, 200, 50), "Back"))
					{
						StopCoroutine("Rotation");
						StartCoroutine("Rotation");
						futuLogo.active = true;
						ship.active = true;
						selectLevel = true;
						selectSpeedSingle = false;
					}
				}
				if (credits && GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 70, 200, 50), "Back"))
				{
					// HideCredits already clears credits, so the assignment after it repeats that.
					HideCredits(0);
					credits = false;
				}
				// Each toolbar returns the clicked index, or the current one when nothing is
				// clicked, so the fields always hold the visible choice.
				if (options)
				{
					GUI.Label(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 280, 600, 30), "AntiAliasing");
					AAButtons = GUI.Toolbar(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 250, 600, 50), AAButtons, AAStrings);
					GUI.Label(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 190, 600, 50), "Shadow distance");
					shadowButton = GUI.Toolbar(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 160, 600, 50), shadowButton, shadowStrings);
					GUI.Label(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 100, 600, 50), "Special effects");
					cshiftButton = GUI.Toolbar(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 70, 600, 50), cshiftButton, cshiftStrings);
					motionButton = GUI.Toolbar(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 10, 600, 50), motionButton, motionStrings);
					GUI.Label(new Rect(Screen.width / 2 - 300, Screen.height / 2 + 50, 600, 30), "Music");
					musicButton = GUI.Toolbar(new Rect(Screen.width / 2 - 300, Screen.height / 2 + 80, 600, 50), musicButton, musicStrings);
					GUI.Label(new Rect(Screen.width / 2 - 300, Screen.height / 2 + 140, 600, 30), "Control axis");
					axisButton = GUI.Toolbar(new Rect(Screen.width / 2 - 300, Screen.height / 2 + 170, 600, 50), axisButton, axisStrings);
					if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 230, 200, 50), "Back"))
					{
						StopCoroutine("Rotation");
						StartCoroutine("Rotation");
						futuLogo.active = true;
						ship.active = true;
						options = false;
					}
					// 0 stops the music and marks it disabled, 1 plays it, and any other value
					// leaves the music as it is.
					switch (musicButton)
					{
					case 0:
						linkToMusicManager.musicEnabled = false;
						linkToMusicManager.StopMusic();
						break;
					case 1:
						linkToMusicManager.PlayMusic();
						break;
					}
					// These writes and the Save run on every OnGUI call while options are open,
					// not only when a value changes.
					PlayerPrefs.SetInt("Antialiasing", AAButtons);
					PlayerPrefs.SetInt("Shadows", shadowButton);
					PlayerPrefs.SetInt("MotionBlur", motionButton);
					PlayerPrefs.SetInt("Colourshift", cshiftButton);
					PlayerPrefs.SetInt("Music", musicButton);
					PlayerPrefs.SetInt("yAxis", axisButton);
					PlayerPrefs.SetInt("Bloom", Bloom);
					PlayerPrefs.SetInt("AudioEffects", AudioEffects);
					PlayerPrefs.Save();
				}
				if (leaderboard)
				{
					leader.active = true;
					if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 230, 200, 50), "Back"))
					{
						StopCoroutine("Rotation");
						StartCoroutine("Rotation");
						leader.active = false;
						futuLogo.active = true;
						ship.active = true;
						leaderboard = false;
						// The table is cleared on exit so the next opening starts empty.
						linkToHighScoreTable.EraseAll();
					}
					if (GUI.Button(new Rect(Screen.width / 2 - 300, Screen.height / 2 + 230, 200, 50), "Player Scores"))
					{
						StartCoroutine(linkToHighScoreTable.GetPlayerScores(playerName));
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes the settings and the current run setup together. It also forces hiScore to 0, isTimer
	/// to 1 and continued to 0 on every call.
	/// </summary>
	public virtual void savePrefs()
	{
		PlayerPrefs.SetInt("Antialiasing", AAButtons);
		PlayerPrefs.SetInt("Shadows", shadowButton);
		PlayerPrefs.SetInt("MotionBlur", motionButton);
		PlayerPrefs.SetInt("Colourshift", cshiftButton);
		PlayerPrefs.SetInt("Music", musicButton);
		PlayerPrefs.SetInt("yAxis", axisButton);
		PlayerPrefs.SetInt("Bloom", Bloom);
		PlayerPrefs.SetInt("AudioEffects", AudioEffects);
		PlayerPrefs.SetString("playerName", playerName);
		PlayerPrefs.SetInt("hiScore", 0);
		PlayerPrefs.SetInt("totalCubes", (int)totalCubesNumber);
		PlayerPrefs.SetInt("Run", run);
		PlayerPrefs.SetInt("singleLevel", singleLevel);
		PlayerPrefs.SetInt("isTimer", 1);
		PlayerPrefs.SetInt("timer", timer);
		PlayerPrefs.SetInt("timerDown", timerDown);
		PlayerPrefs.SetInt("timerUp", timerUp);
		PlayerPrefs.SetInt("maxTimer", maxTimer);
		PlayerPrefs.SetInt("continueTimer", continueTimer);
		PlayerPrefs.SetInt("Credits", creditsNumber);
		PlayerPrefs.SetInt("yellowTimer", yellowTimer);
		PlayerPrefs.SetInt("redTimer", redTimer);
		PlayerPrefs.SetInt("continued", 0);
		PlayerPrefs.Save();
		UnityEngine.Debug.Log("Preferenze salvate");
	}

	/// <summary>
	/// After 60 s idle, loads one of three intro scenes. Range(0, 3) on ints gives 0 to 2, so
	/// exactly one branch always runs.
	/// </summary>
	public virtual IEnumerator Rotation()
	{
		yield return new WaitForSeconds(60f);
		int randomScene = UnityEngine.Random.Range(0, 3);
		if (randomScene == 0)
		{
			Application.LoadLevel("Intro");
		}
		else if (randomScene == 1)
		{
			Application.LoadLevel("Intro1");
		}
		else if (randomScene == 2)
		{
			Application.LoadLevel("Intro2");
		}
	}

	public virtual void LevelSelect(int val)
	{
		lvlNumber = val;
		savePrefs();
	}

	/// <summary>
	/// ChangeTimeForRun saves too, and GameStart repeats the same setup with the same index, so the
	/// stored values match.
	/// </summary>
	public virtual void SpeedSelect(int val)
	{
		run = val;
		ChangeTimeForRun(val);
		savePrefs();
		StartCoroutine(GameStart(val));
	}

	public virtual void SpeedSelectSingleLevel(int val)
	{
		run = val;
		ChangeTimeForRun(val);
		savePrefs();
		// GameStartSingleLevel does not set run, so run must be set here before it starts.
		StartCoroutine(GameStartSingleLevel());
	}

	/// <summary>
	/// Maps the speed index to timer values. For example, val 1 gives timer 45, timerUp 15,
	/// maxTimer 120, continueTimer 45, yellow 30 and red 15. Any value outside 0 to 3 leaves all
	/// fields unchanged but still saves.
	/// </summary>
	public virtual void ChangeTimeForRun(int val)
	{
		switch (val)
		{
		case 0:
			timer = 60;
			timerUp = 20;
			maxTimer = 180;
			continueTimer = 60;
			yellowTimer = 45;
			redTimer = 20;
			UnityEngine.Debug.Log("Time 1");
			break;
		case 1:
			timer = 45;
			timerUp = 15;
			maxTimer = 120;
			continueTimer = 45;
			yellowTimer = 30;
			redTimer = 15;
			UnityEngine.Debug.Log("Time 2");
			break;
		case 2:
			timer = 30;
			timerUp = 10;
			maxTimer = 60;
			continueTimer = 30;
			yellowTimer = 25;
			redTimer = 15;
			UnityEngine.Debug.Log("Time 3");
			break;
		case 3:
			timer = 20;
			timerUp = 10;
			maxTimer = 60;
			continueTimer = 20;
			yellowTimer = 25;
			redTimer = 15;
			UnityEngine.Debug.Log("Time 4");
			break;
		}
		savePrefs();
	}

	public virtual void Quit(int val)
	{
		Application.Quit();
	}

	/// <summary>
	/// Hides the cursor and the menu, saves the run setup, starts the ship animation, waits 0.5 s,
	/// starts the fade, waits another 0.5 s and then loads "Def0". A full run always begins at
	/// Def0.
	/// </summary>
	public virtual IEnumerator GameStart(int val)
	{
		Screen.showCursor = false;
		GUIVisible = false;
		run = val;
		singleLevel = 0;
		isTimerString = "1";
		ChangeTimeForRun(val);
		savePrefs();
		ship.SendMessage("AnimActiv");
		yield return new WaitForSeconds(0.5f);
		displacementPlane.SetActive(false);
		whitePlane.SendMessage("FadeOut");
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Def0");
	}

	/// <summary>
	/// Loads the chosen level directly. For example, lvlNumber 4 loads "Def4".
	/// </summary>
	public virtual IEnumerator GameStartSingleLevel()
	{
		Screen.showCursor = false;
		GUIVisible = false;
		singleLevel = 1;
		isTimerString = "1";
		savePrefs();
		ship.SendMessage("AnimActiv");
		yield return new WaitForSeconds(0.5f);
		displacementPlane.SetActive(false);
		whitePlane.SendMessage("FadeOut");
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Def" + lvlNumber);
	}

	/// <summary>
	/// Applies the volume through the music manager before storing and saving the value.
	/// </summary>
	public virtual void MusicVolume(int val)
	{
		linkToMusicManager.ChangeVolume(val);
		musicButton = val;
		savePrefs();
	}

	public virtual void SoundVolume(int val)
	{
		AudioEffects = val;
		savePrefs();
	}

	public virtual void InvertY(int val)
	{
		axisButton = val;
		savePrefs();
	}

	public virtual void AA(int val)
	{
		AAButtons = val;
		savePrefs();
	}

	public virtual void Shadows(int val)
	{
		shadowButton = val;
		savePrefs();
	}

	public virtual void Cshift(int val)
	{
		cshiftButton = val;
		savePrefs();
	}

	public virtual void Motionblur(int val)
	{
		motionButton = val;
		savePrefs();
	}

	public virtual void setBloom(int val)
	{
		Bloom = val;
		savePrefs();
	}

	/// <summary>
	/// These leaderboard methods ignore their argument. They show or hide the scene objects or
	/// forward to HighScoreTable, with "0" passed to the online queries.
	/// </summary>
	public virtual void leaderBoard(int val)
	{
		futuLogo.active = false;
		ship.active = false;
		leader.active = true;
	}

	public virtual void leaderBoardAll(int val)
	{
		futuLogo.active = false;
		ship.active = false;
		leader.active = true;
		linkToHighScoreTable.GetLocalScores();
	}

	public virtual void leaderBoardAllOnline(int val)
	{
		linkToHighScoreTable.GetAllScores("0");
	}

	public virtual void instructionEnter(int val)
	{
		futuLogo.active = false;
		ship.active = false;
	}

	public virtual void instructionExit(int val)
	{
		futuLogo.active = true;
		ship.active = true;
	}

	public virtual void leaderBoardLocal(int val)
	{
		linkToHighScoreTable.GetLocalScores();
	}

	public virtual void leaderBoardLastWeek(int val)
	{
		linkToHighScoreTable.GetLastWeekScores("0");
	}

	public virtual void leaderBoardToday(int val)
	{
		linkToHighScoreTable.GetTodayScores("0");
	}

	public virtual void leaderBoardFriends(int val)
	{
		linkToHighScoreTable.GetFriendScores("0");
	}

	public virtual void leaderBoardPlayer(int val)
	{
		StartCoroutine(linkToHighScoreTable.GetPlayerScores(playerName));
	}

	public virtual void leaderBoardExit(int val)
	{
		futuLogo.active = true;
		ship.active = true;
	}

	public virtual void showGC(int val)
	{
		Social.ShowLeaderboardUI();
	}

	public virtual void CapitalShipOn(int val)
	{
		// Swaps the normal ship for the capital ship, and CapitalShipOff swaps them back.
		ship.SetActive(false);
		capitalShip.SetActive(true);
	}

	public virtual void CapitalShipOff(int val)
	{
		ship.SetActive(true);
		capitalShip.SetActive(false);
	}

	/// <summary>
	/// Wipes every pref, reseeds the 20 local score slots, then loads "Start".
	/// </summary>
	public virtual void DeleteData(int val)
	{
		PlayerPrefs.DeleteAll();
		AddScoreLocal("lanlelia", 0);
		Application.LoadLevel("Start");
	}

	/// <summary>
	/// These values are set but not saved here. They are only read back once some later call to
	/// PlayerPrefs.Save or a GetInt picks them up.
	/// </summary>
	public virtual void UnlockAll(int val)
	{
		PlayerPrefs.SetInt("lvlUnlocked", 20);
		PlayerPrefs.SetInt("runUnlocked", 20);
		PlayerPrefs.SetInt("Progress", 10);
		// 30000 cubes puts CheckProgress at progress 8 and credits 7.
		PlayerPrefs.SetInt("totalCubes", 30000);
		Application.LoadLevel("Start");
	}

	/// <summary>
	/// Hides the title objects, shows the credit roll and tells it to move after 3 s.
	/// </summary>
	public virtual IEnumerator ShowCredits(int val)
	{
		displacementTitle.SetActive(false);
		creditRoll.SetActive(true);
		copyrightText.SetActive(false);
		futuLogo.SetActive(false);
		ship.SetActive(false);
		yield return new WaitForSeconds(3f);
		creditRoll.SendMessage("MoveObj");
	}

	public virtual void HideCredits(int val)
	{
		credits = false;
		displacementTitle.SetActive(true);
		creditRoll.SetActive(false);
		copyrightText.SetActive(true);
		futuLogo.SetActive(true);
		ship.SetActive(true);
		// Puts the roll back at its start position so the next showing begins from the top.
		creditRoll.transform.position = new Vector3(0, 6, -4f);
	}

	/// <summary>
	/// Every cover is hidden first so only one is visible. Tracks 0 to 13 each map to one cover,
	/// and any other number leaves none shown.
	/// </summary>
	public virtual void SoundtrackOn(int val)
	{
		ship.SetActive(false);
		coverQubit.SetActive(false);
		coverledegout.SetActive(false);
		coverAlldegrees.SetActive(false);
		coverContact.SetActive(false);
		switch (linkToMusicManager.songsnumber)
		{
		case 0:
			coverQubit.SetActive(true);
			break;
		case 1:
			coverledegout.SetActive(true);
			break;
		case 2:
			coverAlldegrees.SetActive(true);
			break;
		case 3:
			coverledegout.SetActive(true);
			break;
		case 4:
			coverQubit.SetActive(true);
			break;
		case 5:
			coverQubit.SetActive(true);
			break;
		case 6:
			coverledegout.SetActive(true);
			break;
		case 7:
			coverledegout.SetActive(true);
			break;
		case 8:
			coverAlldegrees.SetActive(true);
			break;
		case 9:
			coverledegout.SetActive(true);
			break;
		case 10:
			coverQubit.SetActive(true);
			break;
		case 11:
			coverledegout.SetActive(true);
			break;
		case 12:
			coverQubit.SetActive(true);
			break;
		case 13:
			coverContact.SetActive(true);
			break;
		}
	}

	public virtual void SoundtrackOff(int val)
	{
		ship.SetActive(true);
		coverQubit.SetActive(false);
		coverledegout.SetActive(false);
		coverAlldegrees.SetActive(false);
		coverContact.SetActive(false);
	}

	public virtual void SetMusicTrack(int val)
	{
		// SetTrack must run before songsnumber is read, so that the cover matches the new track.
		linkToMusicManager.SetTrack(val);
		coverQubit.SetActive(false);
		coverledegout.SetActive(false);
		coverAlldegrees.SetActive(false);
		coverContact.SetActive(false);
		// The same covers as in SoundtrackOn, for 0 to 10 only.
		switch (linkToMusicManager.songsnumber)
		{
		case 0:
			coverQubit.SetActive(true);
			break;
		case 1:
			coverledegout.SetActive(true);
			break;
		case 2:
			coverAlldegrees.SetActive(true);
			break;
		case 3:
			coverledegout.SetActive(true);
			break;
		case 4:
			coverQubit.SetActive(true);
			break;
		case 5:
			coverQubit.SetActive(true);
			break;
		case 6:
			coverledegout.SetActive(true);
			break;
		case 7:
			coverledegout.SetActive(true);
			break;
		case 8:
			coverAlldegrees.SetActive(true);
			break;
		case 9:
			coverledegout.SetActive(true);
			break;
		case 10:
			coverQubit.SetActive(true);
			break;
		}
	}

	public virtual void LoadSupport(int val)
	{
		Application.OpenURL("http://www.game-support.example/support");
	}

	/// <summary>
	/// Keeps 20 slots sorted from highest to lowest by carrying one entry downward. A slot whose
	/// score is strictly lower takes the carried entry and hands its own old entry down. With 100,
	/// 80, 50 at the top, adding 90 keeps 100, writes 90 into slot 1 and carries 80 down, which
	/// then displaces 50. Equal scores are not displaced, and whatever is carried past slot 19 is
	/// dropped.
	/// </summary>
	public virtual void AddScoreLocal(string name, int score)
	{
		int currentScore = score;
		string currentName = name;
		for (int slot = 0; slot < 20; slot++)
		{
			if (PlayerPrefs.HasKey(slot + "HScore"))
			{
				if (PlayerPrefs.GetInt(slot + "HScore") < currentScore)
				{
					int oldScore = PlayerPrefs.GetInt(slot + "HScore");
					string oldName = PlayerPrefs.GetString(slot + "HScoreName");
					PlayerPrefs.SetInt(slot + "HScore", currentScore);
					PlayerPrefs.SetString(slot + "HScoreName", currentName);
					currentScore = oldScore;
					currentName = oldName;
				}
			}
			else
			{
				// An empty slot takes the carried entry. The carry then becomes (0, "lanlelia"), so
				// every later empty slot is filled with that filler. One call therefore always
				// leaves all 20 slots present.
				PlayerPrefs.SetInt(slot + "HScore", currentScore);
				PlayerPrefs.SetString(slot + "HScoreName", currentName);
				currentScore = 0;
				currentName = "lanlelia";
			}
		}
		PlayerPrefs.Save();
	}
}
