// The scenes of the game, built in code as Unity would load them from the scene files (which are
// not part of the scripts): the main menu ("Start") and a level ("Def0".."Def12"). Art and sound are
// blank placeholders. The example program and the tests build their scenes here.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every scene here is built the same way. Obj makes each object inactive, the builder wires it up
/// field by field, and one Activate call at the end wakes the objects together, so every script's
/// Awake and OnEnable see finished references. Menu and Level each end with that call; a builder
/// without it would leave its objects asleep for the next scene's Activate to wake.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The objects made by Obj since the last Activate, in creation order. That order is also the
	/// order in which the roots wake.
	/// </summary>
	static readonly List<GameObject> built = new List<GameObject>();

	public static void Register()
	{
		Host.Scenes["Start"] = () => Menu();
		// The loop runs i from 0 to 12, so thirteen names, "Def0" to "Def12", all map to the one
		// Level builder. A level tells them apart only through Host.LoadedLevel, as IntroText does
		// below. The lambdas drop the builders' return values.
		for (int i = 0; i <= 12; i++) Host.Scenes["Def" + i] = () => Level();
	}

	/// <summary>An object of the scene being built; it wakes in Activate.</summary>
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// The object is switched off before any component is added, so no script wakes while its
		// fields are still unset. MenuJoystick.OnEnable, for one, indexes buttons, which Menu3D
		// fills only after Obj has returned.
		go.SetActive(false);
		go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		built.Add(go);
		return go;
	}

	/// <summary>
	/// With no parent given, the object is a root.
	/// </summary>
	public static T Obj<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>Wakes every object built since the last call, in the order built, except those left off.</summary>
	public static void Activate(params GameObject[] leftOff)
	{
		// Children are switched on first. While their root is still off, they are only marked
		// active. The second loop then switches on the roots, and each root wakes its whole
		// subtree at once. A child whose parent is left off stays hidden: the continue menu's Yes
		// and No buttons are marked here but appear only once ContinueText and ContinueMenu are
		// switched on.
		foreach (GameObject go in built.ToArray())
			if (go.transform.parent != null && Array.IndexOf(leftOff, go) < 0) go.SetActive(true);
		foreach (GameObject go in built.ToArray())
			if (go.transform.parent == null && Array.IndexOf(leftOff, go) < 0) go.SetActive(true);
		// Clearing also drops the objects that were left off, so a later scene's Activate does not
		// wake them.
		built.Clear();
	}

	public static GameObject MusicPrefab()
	{
		// The prefab is never added to built, so Activate leaves it alone. AudioSource goes on
		// before MusicManager, whose Update and PlaySong use audio.
		GameObject music = Host.Prefab("Music");
		music.AddComponent<AudioSource>();
		MusicManager manager = music.AddComponent<MusicManager>();
		// Four songs: MusicManager.NextSong wraps from index 3 back to 0, and PrevSong wraps from
		// 0 to 3.
		manager.songs = new[] { Clip("Qubit", 180), Clip("Le degout", 200), Clip("All degrees", 150), Clip("Contact", 170) };
		return music;
	}

	public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

	/// <summary>A 3D menu entry that sends message to controller when pressed.</summary>
	public static ButtonScript Button(string label, Transform menu, Transform controller, string message)
	{
		// The label is both the object's name and its TextMesh text. The example program prints
		// that text and puts a star before the focused entry. Renderer and TextMesh are added
		// before ButtonScript.
		GameObject go = Obj(label, menu, typeof(Renderer), typeof(TextMesh), typeof(ButtonScript));
		go.GetComponent<TextMesh>().text = label;
		ButtonScript button = go.GetComponent<ButtonScript>();
		button.controllerObject = controller;
		button.messageToSend = message;
		// focusedScale is a fifth above baseScale, and focusedColor is white against mid grey.
		button.baseScale = 1;
		button.focusedScale = 1.2f;
		button.lerpTime = 0.2f;
		button.baseColor = new Color(0.5f, 0.5f, 0.5f);
		button.focusedColor = Color.white;
		return button;
	}

	public static MenuJoystick Menu3D(string name, Transform parent, Transform controller, params string[] labelsAndMessages)
	{
		MenuJoystick menu = Obj<MenuJoystick>(name, parent);
		// The strings alternate label and message, so integer division gives the button count and
		// an odd last label is dropped. The scores menu below passes 16 strings, which makes 8
		// buttons; the first shows "Local scores" and sends "leaderBoardAll".
		menu.buttons = new Transform[labelsAndMessages.Length / 2];
		for (int i = 0; i < menu.buttons.Length; i++)
			menu.buttons[i] = Button(labelsAndMessages[2 * i], menu.transform, controller, labelsAndMessages[2 * i + 1]).transform;
		return menu;
	}

	static CameraFade Fader(string name, Color color, float time)
	{
		// A Renderer is added because CameraFade fades through renderer. The overlay is a root:
		// white with fadeTime 0.4 for the menu, black with 0.5 for a level.
		CameraFade fade = Obj(name, null, typeof(Renderer), typeof(CameraFade)).GetComponent<CameraFade>();
		fade.fadeColor = color;
		fade.fadeTime = time;
		return fade;
	}

	static GameObject Displacement(string name)
	{
		GameObject go = Obj(name, null, typeof(Renderer), typeof(Displacement));
		Displacement d = go.GetComponent<Displacement>();
		d.minScale = 1;
		d.maxScale = 2;
		d.minDistortion = 10;
		d.maxDistortion = 60;
		return go;
	}

	/// <summary>The main menu: StartScript with its on-screen menu, and a 3D menu of the score tables and data.</summary>
	public static StartScript Menu()
	{
		// StartScript is built first, so it is the first root to wake.
		StartScript menu = Obj<StartScript>("Menu");
		menu.showGUI = true;
		menu.Music = MusicPrefab();
		ShipAnimationStart ship = Obj<ShipAnimationStart>("Ship");
		ship.start = ship.transform;
		ship.pos = new Vector3(0, 0, 200);
		ship.vel = 1;
		menu.ship = ship.gameObject;
		menu.capitalShip = Obj("CapitalShip", null);
		menu.futuLogo = Obj("Logo", null);
		menu.copyrightText = Obj("Copyright", null);
		menu.creditsText = Obj("CreditsText", null);
		menu.mainMenuObj = Obj("MainMenu3D", null);
		menu.leader = Obj("Leaderboard", null);
		HighScoreTable table = Obj<HighScoreTable>("HighScores");
		// The table's texts are children of Leaderboard, so they show and hide with it.
		table.columnOneText = Obj<TextMesh>("Names", menu.leader.transform);
		table.columnTwoText = Obj<TextMesh>("Scores", menu.leader.transform);
		table.titleText = Obj<GUIText>("TableTitle", menu.leader.transform);
		table.myHighScore = Obj<TextMesh>("BestScore", menu.leader.transform);
		table.cubeKilledPlayer = Obj<GUIText>("CubesKilled", menu.leader.transform);
		menu.linkToHighScoreTable = table;
		menu.gameCenterText = Obj<GUIText>("GameCenterText");
		menu.creditsMesh = Obj<TextMesh>("Welcome");
		CreditsRoll roll = Obj<CreditsRoll>("CreditRoll");
		roll.transform.position = new Vector3(0, 6, -4);
		roll.start = roll.transform;
		roll.pos = new Vector3(0, 400, 0);
		roll.vel = 20;
		menu.creditRoll = roll.gameObject;
		menu.coverQubit = Obj("CoverQubit", null);
		menu.coverledegout = Obj("CoverLeDegout", null);
		menu.coverAlldegrees = Obj("CoverAllDegrees", null);
		menu.coverContact = Obj("CoverContact", null);
		menu.displacementPlane = Displacement("DisplacementPlane");
		menu.displacementTitle = Displacement("DisplacementTitle");
		menu.whitePlane = Fader("WhitePlane", Color.white, 0.4f).transform;
		// This menu sends its messages to the StartScript's object. It is awake from the start,
		// because Activate does not leave it off.
		Menu3D("ScoresMenu", null, menu.transform, "Local scores", "leaderBoardAll", "Online scores", "leaderBoardAllOnline",
			"Last week", "leaderBoardLastWeek", "Today", "leaderBoardToday", "My scores", "leaderBoardPlayer",
			"Unlock all", "UnlockAll", "Delete data", "DeleteData", "Back", "leaderBoardExit");
		// Only the capital ship and the credit roll stay off; everything else built here wakes.
		Activate(menu.capitalShip, menu.creditRoll);
		return menu;
	}

	/// <summary>A level: the ship, the score and energy display, the pause menu and the continue prompt.</summary>
	public static Player Level()
	{
		// MusicManager keeps its object across scene loads, so a copy left over from the menu is
		// found by the name Instantiate gives it. Only a level reached with no copy makes its own
		// instance.
		if (!GameObject.Find("Music(Clone)")) UnityEngine.Object.Instantiate(MusicPrefab());
		Obj("CapitalShipExplosion", null, typeof(ParticleSystem));
		// With "Def3" loaded, the intro reads "entering Def3".
		Obj<IntroText>("IntroText").introText = "entering " + Host.LoadedLevel;
		Player player = Obj("Player", null, typeof(Rigidbody), typeof(Collider), typeof(Animation), typeof(Player)).GetComponent<Player>();

		ScoreController score = Obj<ScoreController>("ScoreController");
		score.scoreText = Obj<TextMesh>("ScoreText");
		score.lifeText = Obj<TextMesh>("LifeText");
		score.chainScoreText = Obj<TextMesh>("ChainScoreText");
		// These four banners also carry TextScale, which takes the scale it has on waking as its
		// full size.
		score.multiText = Obj("MultiText", null, typeof(TextMesh), typeof(TextScale)).GetComponent<TextMesh>();
		score.chainText = Obj("ChainText", null, typeof(TextMesh), typeof(TextScale)).GetComponent<TextMesh>();
		score.customText = Obj("CustomText", null, typeof(TextMesh), typeof(TextScale)).GetComponent<TextMesh>();
		score.centerText = Obj("CenterText", null, typeof(TextMesh), typeof(TextScale)).GetComponent<TextMesh>();
		score.multiObj = score.multiText.transform;
		score.chainObj = score.chainText.transform;
		score.customObj = score.customText.transform;
		score.centerObj = score.centerText.transform;
		score.energyLine = Obj<LineRenderer>("EnergyBar");
		score.energyLowAudio = Obj<AudioSource>("EnergyLowSound");
		score.chainEndSound = Obj<AudioSource>("ChainEndSound");
		score.chainUpSound = Obj<AudioSource>("ChainUpSound");
		score.energyColorBlue = new Color(0, 0.6f, 1);
		score.energyColorYellow = new Color(1, 0.9f, 0);
		score.energyColorRed = new Color(1, 0, 0);
		score.lifeUpTier = new[] { 50000, 150000, 300000 };
		score.linkToPlayer = player;

		PauseMenu pause = Obj<PauseMenu>("Pause");
		// The pause menu stays off until the Player pauses, so during play its OnGUI draws no
		// Resume button on touch platforms.
		pause.enabled = false;
		pause.linkToPlayer = player;
		MenuJoystick pauseMenu = Menu3D("PauseMenu3D", null, pause.transform, "Resume", "Resume");
		foreach (Transform button in pauseMenu.buttons) button.GetComponent<ButtonScript>().inPause = true;
		pause.pauseMenu = pauseMenu.gameObject;

		player.vel = 40;
		player.autoShotTiming = 0.1f;
		player.canFire = true;
		player.singleFire = true;
		player.linktoScoreController = score;
		player.linktoPauseMenu = pause;
		player.gameCamera = Obj<Camera>("GameCamera").transform;
		player.ship = Obj("ShipModel", null).transform;
		player.shipMesh = Obj<Renderer>("ShipMesh").transform;
		player.scoreTransform = score.scoreText.transform;
		player.energyTransform = score.energyLine.transform;
		player.playerSpeedParticles = Obj("SpeedParticles", null).transform;
		player.playerEngineParticles = Obj<ParticleSystem>("EngineParticles");
		player.shootParticle = Obj<ParticleSystem>("ShootParticles");
		player.rebornEffect = Obj<ParticleSystem>("RebornEffect");
		player.endLevelEffect = Obj<ParticleSystem>("EndLevelEffect");
		player.shootSound = Obj<AudioSource>("ShootSound");
		player.turnSound = Obj<AudioSource>("TurnSound");
		player.shot = ShotPrefab();
		player.playerExplosion = Host.Prefab("PlayerExplosion").AddComponent<ParticleSystem>();
		player.playerExplosionNoEffect = Host.Prefab("PlayerExplosionNoEffect").AddComponent<ParticleSystem>();
		player.explosionSound = SoundPrefab("ExplosionSound");
		player.sciaAliMov = TrailPrefab("WingTrail");
		player.scia = TrailPrefab("ShotTrail");
		// The fade overlay is left off by Activate below. CameraFade.FadeIn switches its own
		// object on, so it does not need to start active.
		player.fadeCamera = Fader("FadeCamera", new Color(0, 0, 0), 0.5f).gameObject;
		player.endGameObj = Obj<TextMesh>("ContinueText").gameObject;
		player.endGameObj.GetComponent<TextMesh>().text = "continue?";
		// ContinueMenu is a child of ContinueText and sends "Continue" or "GameEnd" to the
		// Player's object. CreditsText below also sits under ContinueText and shows with it.
		player.endGameJoystick = Menu3D("ContinueMenu", player.endGameObj.transform, player.transform, "Yes", "Continue", "No", "GameEnd").gameObject;
		player.gameOverObj = Obj<TextMesh>("GameOver").gameObject;
		player.gameOverObj.GetComponent<TextMesh>().text = "game over";
		player.creditsMesh = Obj<TextMesh>("CreditsText", player.endGameObj.transform);
		player.displacementEffect = Obj("DisplacementEffect", null);

		// The Player was created before everything it links to. Moving it to the end of built
		// makes it the last root to wake, after the score controller, the pause menu and the rest.
		built.Remove(player.gameObject);
		built.Add(player.gameObject);
		// Left off: the fade overlay, the continue prompt and its menu, the game-over text, the
		// displacement effect and the pause menu. CameraFade.FadeIn and PauseMenu.InPause each
		// switch theirs on.
		Activate(player.fadeCamera, player.endGameObj, player.endGameJoystick, player.gameOverObj, player.displacementEffect, pause.pauseMenu);
		return player;
	}

	static Transform ShotPrefab()
	{
		GameObject shot = Host.Prefab("Shot");
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<Collider>();
		PlayerShot s = shot.AddComponent<PlayerShot>();
		s.shotTimer = 1;
		s.impact = Host.Prefab("Impact").AddComponent<ParticleSystem>();
		return shot.transform;
	}

	static Transform SoundPrefab(string name)
	{
		GameObject sound = Host.Prefab(name);
		// Each sound prefab gets a clip named after itself, 1.5 long, and its SoundDespawn gets
		// the pool name "Audio".
		sound.AddComponent<AudioSource>().clip = Clip(name, 1.5f);
		sound.AddComponent<SoundDespawn>().poolName = "Audio";
		return sound.transform;
	}

	static Transform TrailPrefab(string name)
	{
		GameObject trail = Host.Prefab(name);
		trail.AddComponent<SciaAli>().timeOut = 0.5f;
		return trail.transform;
	}
}
