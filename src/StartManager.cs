/*
 * Runs the start menu: it makes sure one music object exists, seeds default graphics and control
 * settings in PlayerPrefs, and resets the per-game values each time the menu opens. Menu buttons
 * pick a mode first (arcade or one practice level), which sets levelToLoad and singleLevel. A
 * speed button then sets run, writes every field to PlayerPrefs through savePrefs and loads
 * levelToLoad, so the mode must be chosen before the speed. If nothing is picked for 30 seconds,
 * the Rotation coroutine replaces the menu with one of three intro scenes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartManager : MonoBehaviour {
    public string playerName;
    public string playerSpeed;

    public float playerSpeedFloat;
    public int run;
    public int singleLevel;
    public int isTimer;
    public string isTimerString;

    public int timer;
    public string timerString;
    public int timerDown;
    public string timerDownString;
    public int timerUp;
    public string timerUpString;

    public bool playerExist;
    public bool selectRun;
    public bool options;
    public bool leaderboard;
    public bool credits;
    public bool debug;
    public GUISkin mySkin;
    public GameObject ship;

    public GameObject leader;
    public GameObject creditsText;
    public GameObject melvinexLogo;
    public Texture2D button1Texture;
    public Texture2D button2Texture;

    public HighScoreTable linkToHighScoreTable;
    public Vignetting colourShift;
    public CameraMotionBlur MotionBlur;
    public AntialiasingAsPostEffect FXAA;
    public GameObject Music;
    public MusicManager linkToMusicManager;
    public string levelToLoad;

    public int AAButtons;
    /// <summary>
    /// Each option button stores an index into its string array. For example, the default
    /// Antialiasing value of 2 selects "AA 2X".
    /// </summary>
    public string[] AAStrings = new string[] {"NoAA","FXAA","AA 2X","AA 4X","AA 8X"};

    public int shadowButton;
    public string[] shadowStrings = new string[] {"Low","Normal","High","Very high"};
    public int motionButton;
    public string[] motionStrings = new string[] {"Motion blur - OFF","Motion blur - ON"};
    public int cshiftButton;
    public string[] cshiftStrings = new string[] {"Colour shift - OFF","Colour shift - ON"};
    public int musicButton;
    public string[] musicStrings = new string[] {"Music OFF","Music ON"};
    public int axisButton;
    public string[] axisStrings = new string[] {"Y axis - Normal","Y axis - Invert"};

    public int runUnlocked;
    public int lvlUnlocked;

    public void Awake () {
        // A copy made by Instantiate is named "Music(Clone)", so this check stops a second music
        // object being made when the menu scene loads again.
        if(!GameObject.Find("Music(Clone)")) Instantiate(Music);

        // The lookup runs after the possible Instantiate, so it finds either the existing music
        // object or the one just made.
        linkToMusicManager = (MusicManager)GameObject.Find("Music(Clone)").GetComponent(typeof(MusicManager));
		
		Screen.showCursor = true;
		
        // A key is written only when it is missing, so choices the player saved earlier survive
        // every later Awake.
        if (!PlayerPrefs.HasKey("Antialiasing")) PlayerPrefs.SetInt ("Antialiasing",2);
        if (!PlayerPrefs.HasKey("Shadows")) PlayerPrefs.SetInt ("Shadows",1);
        if (!PlayerPrefs.HasKey("MotionBlur")) PlayerPrefs.SetInt ("MotionBlur",1);
        if (!PlayerPrefs.HasKey("Colourshift")) PlayerPrefs.SetInt ("Colourshift",1);
        if (!PlayerPrefs.HasKey("Music")) PlayerPrefs.SetInt ("Music",1);
        if (!PlayerPrefs.HasKey("yAxis")) PlayerPrefs.SetInt ("yAxis",0);
        singleLevel = 0;
        PlayerPrefs.Save();

        // The defaults are saved above before this read, so on a first launch these reads return
        // the seeded values.
        AAButtons = PlayerPrefs.GetInt ("Antialiasing");
        shadowButton = PlayerPrefs.GetInt ("Shadows");
        motionButton = PlayerPrefs.GetInt ("MotionBlur");
        cshiftButton = PlayerPrefs.GetInt ("Colourshift");
        musicButton = PlayerPrefs.GetInt ("Music");
        axisButton = PlayerPrefs.GetInt ("yAxis");
        // The unlock keys are never seeded here, so GetInt returns 0 until some other code writes
        // them.
        lvlUnlocked = PlayerPrefs.GetInt ("lvlUnlocked");
        runUnlocked = PlayerPrefs.GetInt ("runUnlocked");
	}
	
	public void Start () {
        // With no saved name, "AAA" is used and playerExist is false.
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

        // These per-game values are reset every time the menu starts, so a new game never inherits
        // lives, score or timers from the previous one.
        PlayerPrefs.SetInt("Run",0);
        PlayerPrefs.SetInt("Lives",2);
        PlayerPrefs.SetFloat("hiScore",0);
        PlayerPrefs.SetFloat("multi", 1);
        PlayerPrefs.SetInt("cubeCount", 0);
        PlayerPrefs.SetInt("lifeTier", 0);
        PlayerPrefs.SetFloat("Speed", 100);

        PlayerPrefs.SetInt("isTimer", 0);
        PlayerPrefs.SetInt("timer", 900);
        PlayerPrefs.SetInt("timerDown", 300);
        PlayerPrefs.SetInt("timerUp", 150);
        
        PlayerPrefs.Save();
        // The coroutine is started by name, so renaming Rotation without changing this string
        // stops the idle timeout.
        StartCoroutine("Rotation");
	}

    /// <summary>
    /// This only sets the mode; nothing loads until a speed button calls LoadGame.
    /// </summary>
    public void StartArcade()
    {
        isTimerString = "0";
        singleLevel = 0;
        levelToLoad = "Instruction";
    }
    /// <summary>
    /// Each practice method sets singleLevel to 1 and picks one scene, from "Def0" up to "Def6".
    /// </summary>
    public void PracticeLevelOne()
    {
        singleLevel = 1;
        levelToLoad = "Def0";
    }
    public void PracticeLevelTwo()
    {
        singleLevel = 1;
        levelToLoad = "Def1";
    }
    public void PracticeLevelThree()
    {
        singleLevel = 1;
        levelToLoad = "Def2";
    }
    public void PracticeLevelFour()
    {
        singleLevel = 1;
        levelToLoad = "Def3";
    }
    public void PracticeLevelFive()
    {
        singleLevel = 1;
        levelToLoad = "Def4";
    }
    public void PracticeLevelSix()
    {
        singleLevel = 1;
        levelToLoad = "Def5";
    }
    public void PracticeLevelSeven()
    {
        singleLevel = 1;
        levelToLoad = "Def6";
    }

    /// <summary>
    /// The speed methods differ only in the run value, 0 to 5, that savePrefs stores under "Run".
    /// </summary>
    public void StartSpeedNormal()
    {
        run = 0;
        savePrefs();
        LoadGame();
    }
    public void StartSpeedFast()
    {
        run = 1;
        savePrefs();
        LoadGame();
    }
    public void StartSpeedFastest()
    {
        run = 2;
        savePrefs();
        LoadGame();
    }
    public void StartSpeedInsane()
    {
        run = 3;
        savePrefs();
        LoadGame();
    }
    public void StartSpeedSound()
    {
        run = 4;
        savePrefs();
        LoadGame();
    }
    public void StartSpeedLight()
    {
        run = 5;
        savePrefs();
        LoadGame();
    }
    /// <summary>
    /// Whatever levelToLoad holds at this point is loaded. savePrefs runs again here, so calling
    /// LoadGame directly still stores the current fields.
    /// </summary>
    public void LoadGame()
    {
        savePrefs();
		Application.LoadLevel(levelToLoad);
    }

    public void GameQuit()
    {
        Application.Quit();
	}
    /// <summary>
    /// Every field is written back as it stands, so values the menu never set still overwrite what
    /// Start stored.
    /// </summary>
    public void savePrefs()
    {
        PlayerPrefs.SetString("playerName", playerName);
        PlayerPrefs.SetFloat("Speed", playerSpeedFloat);
        PlayerPrefs.SetInt("Run", run);
        PlayerPrefs.SetInt("singleLevel", singleLevel);

        PlayerPrefs.SetInt("isTimer", isTimer);
        PlayerPrefs.SetInt("timer", timer);
        PlayerPrefs.SetInt("timerDown", timerDown);
        PlayerPrefs.SetInt("timerUp", timerUp);
        PlayerPrefs.Save();
	}
    /// <summary>
    /// Leaving the scene ends this coroutine with the menu, so the intro switch only happens if the
    /// menu stays open for the full 30 seconds.
    /// </summary>
    public IEnumerator Rotation()
    {
        yield return new WaitForSeconds(30);
        // With integer arguments the upper bound is excluded, so the result is 0, 1 or 2, one for
        // each intro scene.
        int randomScene = Random.Range(0, 3);
        if (randomScene == 0) Application.LoadLevel("Intro");
        else if (randomScene == 1) Application.LoadLevel("Intro1");
        else if (randomScene == 2) Application.LoadLevel("Intro2");
    }
}
