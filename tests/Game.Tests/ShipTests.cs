/*
 * Tests flying the ship, its touch and tilt controls, pooled shots and effects, pause, death,
 * lives and continues, the 3D menus and screen fitting. Level writes the prefs of a run-1 level,
 * loads it through Scenes.Level and runs one frame. Active finds named objects that are active,
 * while Count also includes inactive pooled copies, so together they show whether pool objects are
 * reused. Inputs go through Host axes, presses, touches and clicks, followed by frames that let
 * the scripts react.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests : EngineTest
{
	/// <summary>A level entered from the menu's run 1 (ChangeTimeForRun(1) timers).</summary>
	static Player Level(int isTimer = 1, int lives = 2, int credits = 0, int singleLevel = 0)
	{
		// The timers are those of run 1; AudioEffects 7 is written along with them.
		foreach (var (key, value) in new[] { ("Run", 1), ("isTimer", isTimer), ("timer", 45), ("timerUp", 15), ("maxTimer", 120),
			("continueTimer", 45), ("yellowTimer", 30), ("redTimer", 15), ("Lives", lives), ("Credits", credits), ("singleLevel", singleLevel), ("AudioEffects", 7) })
			PlayerPrefs.SetInt(key, value);
		Player player = Scenes.Level();
		Host.Frame();
		return player;
	}

	static List<Transform> Active(string name) { return Host.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.transform).ToList(); }

	static int Count(string name) { return Host.Objects.Count(g => g.name == name); }

	/// <summary>
	/// The collision carries one contact; Death shows that a collision without contacts kills
	/// nothing.
	/// </summary>
	static void Crash(Player p) { p.SendMessage("OnCollisionEnter", new Collision { contacts = new ContactPoint[1] }); }

	static string Song() { return GameObject.Find("Music(Clone)").GetComponent<AudioSource>().clip.name; }

	static void Touch(int finger, float x, float y, TouchPhase phase, int frames = 1)
	{
		Host.Touch(new Touch(finger, new Vector2(x, y), phase));
		Host.RunFrames(frames);
	}

	/// <summary>
	/// Holds the axis for one frame and releases it for one, so a menu moves a single step.
	/// </summary>
	static void Push(string axis, float value)
	{
		Host.SetAxis(axis, value);
		Host.Frame();
		Host.SetAxis(axis, 0);
		Host.Frame();
	}

	static MusicManager Music() { return ((GameObject)Object.Instantiate(Scenes.MusicPrefab())).GetComponent<MusicManager>(); }

	static ButtonScript[] Buttons(MenuJoystick menu) { return menu.buttons.Select(b => b.GetComponent<ButtonScript>()).ToArray(); }

	/// <summary>Makes the button an option row of songs sent to the music as SetTrack.</summary>
	static void SongRow(ButtonScript row, MusicManager music, params string[] songs)
	{
		row.hasOptions = true;
		row.paramToCheck = "Song";
		row.controllerObject = null;
		row.options = songs.Select((s, i) =>
		{
			ButtonScript option = Scenes.Button(s, row.transform, music.transform, "SetTrack");
			option.valueToSend = i;
			return option.transform;
		}).ToArray();
	}

	/// <summary>An entry that plays "Contact" once runUnlocked reaches needed.</summary>
	static void Lock(ButtonScript b, int needed)
	{
		// valueToSend 3 is the track sent when the entry is unlocked; until runUnlocked reaches
		// needed, the text reads "locked" and Fire does nothing.
		b.valueToSend = 3;
		b.checkValue = true;
		b.valueToCheck = "runUnlocked";
		b.valValue = needed;
		b.textValueTrue = "Contact";
		b.textValueFalse = "locked";
	}

	/// <summary>
	/// Main has three rows: songs, a link to the More menu, and a locked entry. After 0.3 s the
	/// first row and its first option have focus. Right and left step the song, down moves focus,
	/// Fire on the locked entry plays nothing, and Fire on the link swaps menus.
	/// </summary>
	[Fact]
	public void J13_Menu3D_FocusMovesRowsChangeAndFirePresses()
	{
		MusicManager music = Music();
		MenuJoystick main = Scenes.Menu3D("Main", null, music.transform, "Songs", "", "More", "", "Locked", "SetTrack");
		MenuJoystick more = Scenes.Menu3D("More", null, music.transform, "Contact", "SetTrack");
		ButtonScript[] b = Buttons(main);
		SongRow(b[0], music, "Qubit", "Le degout");
		b[1].controllerObject = null;
		b[1].newMenu = more.gameObject;
		b[1].linkToMenuJoystick = main;
		Lock(b[2], 1);
		Buttons(more)[0].valueToSend = 3;
		Scenes.Activate(more.gameObject);
		Host.RunSeconds(0.3f);
		Assert.True(b[0].focused);
		Assert.True(b[0].options[0].GetComponent<ButtonScript>().focused);

		Push("Horizontal", 1);
		Assert.Equal("Le degout", Song());
		Push("Horizontal", -1);
		Assert.Equal("Qubit", Song());

		Push("Vertical", -1);
		Host.RunSeconds(0.3f);
		Assert.False(b[0].focused);
		Assert.True(b[1].focused);
		Assert.Equal(Color.white, b[1].renderer.material.color);

		Push("Vertical", -1);
		Assert.Equal("locked", b[2].GetComponent<TextMesh>().text);
		int plays = music.audio.plays;
		Host.Press("Fire");
		Host.Frame();
		Assert.Equal(plays, music.audio.plays);

		Push("Vertical", 1);
		Host.Press("Fire");
		Host.Frame();
		Assert.False(main.gameObject.activeSelf);
		Assert.True(more.gameObject.activeSelf);
		Host.Press("Fire");
		Host.Frame();
		Assert.Equal("Contact", Song());
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The row focus is clamped at both ends. The saved Song 2 selects the last option, so another
	/// step right keeps index 2 but sends the track again, while three steps left stop at 0.
	/// </summary>
	[Fact]
	public void MenuRows_ClampTheirOptions_LockedEntriesWaitForTheirValue()
	{
		PlayerPrefs.SetInt("Song", 2);
		PlayerPrefs.SetInt("runUnlocked", 1);
		MusicManager music = Music();
		MenuJoystick main = Scenes.Menu3D("Main", null, music.transform, "Locked", "SetTrack", "Songs", "");
		MenuJoystick sub = Scenes.Menu3D("Sub", null, music.transform, "Back", "SetTrack");
		ButtonScript[] b = Buttons(main);
		Lock(b[0], 2);
		b[0].newMenu = sub.gameObject;
		b[0].linkToMenuJoystick = main;
		SongRow(b[1], music, "Qubit", "Le degout", "All degrees");
		Scenes.Activate(sub.gameObject);
		Host.RunSeconds(0.3f);

		Assert.Equal("locked", b[0].GetComponent<TextMesh>().text);
		Host.Press("Fire");
		Host.Frame();
		Assert.True(main.gameObject.activeSelf);
		Assert.Equal("Qubit", Song());

		Push("Vertical", -1);
		Push("Vertical", 1);
		Host.RunSeconds(0.3f);
		Assert.Equal(new[] { true, false }, b.Select(x => x.focused));
		Assert.Equal(b[1].baseColor, b[1].renderer.material.color);
		Push("Vertical", 1);
		Assert.Equal(0, main.focus);
		Push("Vertical", -1);
		Push("Vertical", -1);
		Assert.Equal(1, main.focus);
		Assert.Same(b[1].options[2], b[1].focusOption);
		int plays = music.audio.plays;
		Push("Horizontal", 1);
		Assert.Equal(2, b[1].param);
		Assert.Equal(("All degrees", plays + 1), (Song(), music.audio.plays));
		for (int i = 0; i < 3; i++) Push("Horizontal", -1);
		Assert.Equal(0, b[1].param);
		Assert.Equal("Qubit", Song());

		// Reactivating the menu rechecks the lock and puts focus back on the first row.
		PlayerPrefs.SetInt("runUnlocked", 2);
		Host.RunSeconds(0.3f);
		main.gameObject.SetActive(false);
		main.gameObject.SetActive(true);
		Host.RunSeconds(0.3f);
		Assert.Equal(new[] { true, false }, b.Select(x => x.focused));
		Assert.Equal("Contact", b[0].GetComponent<TextMesh>().text);
		Host.Press("Fire");
		Host.Frame();
		Assert.True(sub.gameObject.activeSelf);
		Assert.False(main.gameObject.activeSelf);
		Assert.Equal("Contact", Song());
	}

	/// <summary>
	/// One second at full right and up moves about 39 in x and y and 140 in z. The ship banks 45 to
	/// 50 degrees and pitches 13 to 15.
	/// </summary>
	[Fact]
	public void J15_FlyingTheShip_KeysSteerBankFireTurnAndSwitchView()
	{
		Player p = Level();
		Vector3 start = p.transform.position;
		Assert.Equal(-14, p.scoreTransform.position.x);
		Host.SetAxis("Horizontal", 1);
		Host.SetAxis("Vertical", 1);
		Host.RunSeconds(1);
		Vector3 moved = p.transform.position - start;
		Assert.InRange(moved.x, 38, 40);
		Assert.InRange(moved.y, 38, 40);
		Assert.InRange(moved.z, 139, 141);
		Assert.InRange(p.ship.eulerAngles.z, 45, 50);
		Assert.InRange(p.ship.eulerAngles.x, 13, 15);

		// Each volley spawns two shots: one when held, another on the press, and eight in total
		// after a further quarter second.
		Host.Hold("Fire", true);
		Host.Frame();
		Assert.Equal(2, Active("Shot(Clone)").Count);
		Host.Press("Fire");
		Host.Frame();
		Assert.Equal(4, Active("Shot(Clone)").Count);
		Host.RunSeconds(0.25f);
		Assert.Equal(8, Active("Shot(Clone)").Count);
		Host.Hold("Fire", false);

		// The U-turn plays invertShip and yaws the camera by 180, after which x and z both
		// decrease. ChangeView gives a field of view of 83 and hides the ship mesh.
		Host.Press("UTurn");
		Host.RunSeconds(0.3f);
		Assert.Contains("invertShip", p.animation.played);
		Assert.True(p.rotate);
		Assert.Equal(180, p.gameCamera.eulerAngles.y, 3);
		Vector3 before = p.transform.position;
		Host.Frame();
		Assert.True(p.transform.position.x < before.x && p.transform.position.z < before.z);

		Host.Press("ChangeView");
		Host.Frame();
		Assert.Equal(83, p.gameCamera.camera.fieldOfView);
		Assert.False(p.shipMesh.renderer.enabled);
		Host.Press("RageQuit");
		Host.Frame();
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Finger 1 is a stick: a move of (30, 40) gives direction (0.6, 0.8), and lifting gives zero.
	/// A touch at x 1000, y 300 fires, and one at x 1000, y 740 pauses.
	/// </summary>
	[Fact]
	public void TouchZones_StickFireTurnPause_SwipesOnlyWhenQuickLongAndHorizontalFirst()
	{
		Host.Platform = RuntimePlatform.IPhonePlayer;
		Player p = Level();
		p.maxSwipeTime = 0.5f;
		p.minSwipeDistX = p.minSwipeDistY = 40;
		Vector3 start = p.transform.position;
		Touch(1, 200, 300, TouchPhase.Began);
		Touch(1, 230, 340, TouchPhase.Moved, 30);
		Assert.Equal(new Vector3(0.6f, 0.8f, 0), p.direction);
		Assert.True(p.transform.position.x > start.x + 10 && p.transform.position.y > start.y + 10);
		Touch(1, 230, 340, TouchPhase.Ended);
		Assert.Equal(Vector3.zero, p.direction);

		Touch(2, 1000, 300, TouchPhase.Began);
		Assert.Equal(2, Active("Shot(Clone)").Count);
		Touch(2, 1000, 300, TouchPhase.Stationary);
		Assert.Equal(4, Active("Shot(Clone)").Count);
		Touch(2, 1000, 300, TouchPhase.Ended);

		void Swipe(float dx, float dy, float seconds = 0.1f)
		{
			Touch(4, 600, 300, TouchPhase.Began, (int)(seconds * 60));
			Touch(4, 600 + dx, 300 + dy, TouchPhase.Ended);
		}
		// A diagonal swipe counts as horizontal. Swipes that are too slow (0.6 s over 0.5) or too
		// short (30 px under 40), and downward swipes, do nothing. An up swipe switches to first
		// person.
		Swipe(100, 0);
		Assert.Equal("Le degout", Song());
		Swipe(-100, 100);
		Assert.Equal("Qubit", Song());
		Assert.False(p.firstPerson);
		Swipe(100, 0, 0.6f);
		Swipe(30, 0);
		Swipe(0, -100);
		Assert.Equal("Qubit", Song());
		Assert.False(p.firstPerson);
		Swipe(0, 100);
		Assert.True(p.firstPerson);

		// A touch from x 800 to 600 over 15 frames starts a U-turn rather than changing the song.
		Touch(3, 800, 300, TouchPhase.Began, 15);
		Touch(3, 600, 300, TouchPhase.Ended);
		Assert.True(p.rotate);
		Assert.Equal("Qubit", Song());

		int shots = Count("Shot(Clone)");
		Touch(5, 1000, 740, TouchPhase.Began);
		Assert.True(p.paused);
		Assert.Equal(0, Time.timeScale);
		Assert.True(p.linktoPauseMenu.pauseMenu.activeSelf);
		Assert.Equal(shots, Count("Shot(Clone)"));
		Host.Frame();
		Assert.True(Host.Click("Resume"));
		Host.Frame();
		Assert.Equal((1f, false), (Time.timeScale, p.paused));
		Assert.False(p.linktoPauseMenu.pauseMenu.activeSelf);
		Touch(5, 1000, 740, TouchPhase.Began);
		Assert.True(p.paused);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The pose at start is taken as level, so x 0.05 stays in the dead zone, 0.06 already gives
	/// 0.36, and 0.5 gives full length 1.
	/// </summary>
	[Fact]
	public void TiltControl_CalibratedPoseIsLevel_DeadZoneThenFullDeflection()
	{
		Host.Platform = RuntimePlatform.IPhonePlayer;
		PlayerPrefs.SetInt("MobileControl", 1);
		Host.Acceleration = new Vector3(0, -0.5f, -0.866f);
		Player p = Level();
		Vector3 Tilt(float x)
		{
			Host.Acceleration = new Vector3(x, -0.5f, -0.866f);
			Host.RunFrames(40);
			return p.direction;
		}
		Assert.Equal(Vector3.zero, Tilt(0));
		Assert.Equal(Vector3.zero, Tilt(0.05f));
		Assert.Equal(0.36f, Tilt(0.06f).x, 2);
		Assert.Equal(1, Tilt(0.5f).magnitude, 3);
		Assert.True(p.ship.eulerAngles.z > 30);

		Touch(1, 100, 300, TouchPhase.Began, 20);
		Assert.True(p.rotate);
	}

	/// <summary>
	/// Bank below 30 degrees shows no trails, and 30 to 32 shows two trails at fixed points on the
	/// ship. Banking the other way shows them again, and Count stays 2 because the same pair is
	/// reused.
	/// </summary>
	[Fact]
	public void WingTrails_OnFrom30DegreesOfBankEitherWay_OffBelow30_PairReused()
	{
		Player p = Level();
		void Bank(float axis, float seconds) { Host.SetAxis("Horizontal", axis); Host.RunSeconds(seconds); }
		Bank(0.5f, 1.5f);
		Assert.Empty(Active("WingTrail(Clone)"));
		Bank(0.64f, 1.5f);
		Assert.InRange(p.ship.eulerAngles.z, 30, 32);
		List<Transform> trails = Active("WingTrail(Clone)");
		Assert.Equal(2, trails.Count);
		Assert.Equal(p.ship.TransformPoint(1.8f, 0.1f, 0.2574457f), trails[0].position);
		Bank(0.58f, 1.5f);
		Assert.Empty(Active("WingTrail(Clone)"));
		Bank(-1, 1);
		Assert.Equal(2, Active("WingTrail(Clone)").Count);
		Assert.Equal(2, Count("WingTrail(Clone)"));
	}

	/// <summary>
	/// A shot flies at 400 along z, which is 400/60 per frame. On a hit it spawns an impact 2 below
	/// itself, stops and goes inactive. All shots are gone after a second, and the next volley
	/// reuses them, so 4 active equals 4 in total.
	/// </summary>
	[Fact]
	public void J16_ShotsAndPooledEffects_ShotFliesHitsAndReturnsToThePool()
	{
		Player p = Level();
		Host.Press("Fire");
		Host.Frame();
		Transform shot = Active("Shot(Clone)")[0];
		Assert.Equal(new Vector3(0, 0, 400), shot.rigidbody.velocity);
		float z = shot.position.z;
		Host.Frame();
		Assert.Equal(z + 400 / 60f, shot.position.z, 3);

		shot.SendMessage("OnCollisionEnter");
		Assert.Equal(shot.TransformPoint(0, -2, 0), Active("Impact(Clone)").Single().position);
		Assert.False(shot.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, shot.rigidbody.velocity);
		Assert.Equal(3, Active("Shot(Clone)").Count);
		Host.RunSeconds(1);
		Assert.Empty(Active("Shot(Clone)"));
		Host.Press("Fire");
		Host.Frame();
		Assert.Equal(4, Active("Shot(Clone)").Count);
		Assert.Equal(4, Count("Shot(Clone)"));

		Transform trail = Active("ShotTrail(Clone)").Single();
		Host.SetAxis("Horizontal", 1);
		Host.RunSeconds(0.5f);
		Assert.Equal(p.ship.TransformPoint(0, 0.119f, 0.6964722f), trail.position);
		Assert.Equal(p.ship.rotation, trail.rotation);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// A bullet trail follows its target until CancelTrail. It then stays put and is returned after
	/// its 0.3 s timeOut, and the next spawn returns the same transform.
	/// </summary>
	[Fact]
	public void PooledEffects_TrailShieldAndSoundGoBackToTheirPools()
	{
		Transform target = new GameObject("Target").transform;
		SciaProiettili trailPrefab = Host.Prefab("BulletTrail").AddComponent<SciaProiettili>();
		trailPrefab.timeOut = 0.3f;
		SciaProiettili trail = PoolManager.Pools["Enemy"].Spawn(trailPrefab.transform, Vector3.zero, Quaternion.identity).GetComponent<SciaProiettili>();
		trail.ActivateTrail(target);
		target.position = new Vector3(1, 2, 3);
		Host.Frame();
		Assert.Equal(target.position, trail.transform.position);
		trail.StartCoroutine(trail.CancelTrail());
		target.position = Vector3.zero;
		Host.RunSeconds(0.2f);
		Assert.Equal(new Vector3(1, 2, 3), trail.transform.position);
		Assert.True(trail.gameObject.activeSelf);
		Host.RunSeconds(0.15f);
		Assert.False(trail.gameObject.activeSelf);
		Assert.Same(trail.transform, PoolManager.Pools["Enemy"].Spawn(trailPrefab.transform, Vector3.zero, Quaternion.identity));

		GameObject shieldPrefab = Host.Prefab("Shield");
		shieldPrefab.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		StaticShield s = shieldPrefab.AddComponent<StaticShield>();
		s.endScale = new Vector3(3, 3, 3);
		s.vel = 2;
		s.timer = 1;
		s.explodeParticle = Host.Prefab("ShieldBurst").AddComponent<ParticleSystem>();
		// The shield grows from 0.5 toward 3 and bursts after its 1-second timer. The burst
		// appears at its place and larger, and the shield is returned with its scale reset to 0.5.
		Transform shield = PoolManager.Pools["Enemy"].Spawn(shieldPrefab.transform, new Vector3(5, 0, 0), Quaternion.identity);
		Host.RunSeconds(0.5f);
		float grown = shield.localScale.x;
		Assert.InRange(grown, 1, 3);
		Host.RunSeconds(0.5f);
		Transform burst = Active("ShieldBurst(Clone)").Single();
		Assert.True(burst.localScale.x > grown);
		Assert.Equal(shield.position, burst.position);
		Assert.False(shield.gameObject.activeSelf);
		Assert.Equal(0.5f, shield.localScale.x);

		// AudioEffects 4 gives volume 0.4. The pooled sound is returned once its one-second clip
		// has played.
		PlayerPrefs.SetInt("AudioEffects", 4);
		Make<PauseMenu>("Pause");
		GameObject boom = Host.Prefab("Boom");
		boom.AddComponent<AudioSource>().clip = Scenes.Clip("Boom", 1);
		boom.AddComponent<SoundDespawn>().poolName = "Audio";
		Transform sound = PoolManager.Pools["Audio"].Spawn(boom.transform, Vector3.zero, Quaternion.identity);
		Host.RunSeconds(0.9f);
		Assert.Equal(0.4f, sound.audio.volume, 3);
		Assert.True(sound.gameObject.activeSelf);
		Host.RunSeconds(0.15f);
		Assert.False(sound.gameObject.activeSelf);
	}

	/// <summary>
	/// At time scale 0 the menu still works, while the ship and timer stay frozen for two seconds.
	/// Fire on the focused first button resumes without firing a shot.
	/// </summary>
	[Fact]
	public void J17_Pause_StopsTimeMenuWorksAtZeroScaleResumeRestoresPlay()
	{
		Player p = Level();
		ScoreController score = p.linktoScoreController;
		Host.Press("Pause");
		Host.Frame();
		GameObject menu = p.linktoPauseMenu.pauseMenu;
		Assert.Equal(0, Time.timeScale);
		Assert.True(menu.activeInHierarchy);
		Assert.True(menu.GetComponent<MenuJoystick>().buttons[0].GetComponent<ButtonScript>().focused);
		Vector3 at = p.transform.position;
		int timer = score.timer;
		Host.RunSeconds(2);
		Assert.Equal(at, p.transform.position);
		Assert.Equal(timer, score.timer);

		Host.Press("Fire");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(menu.activeSelf);
		Assert.False(p.paused);
		Assert.Empty(Active("Shot(Clone)"));
		Host.RunSeconds(1.05f);
		Assert.True(p.transform.position.z > at.z + 100);
		Assert.Equal(timer - 1, score.timer);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Lives mode with two lives and one credit. The first crash costs a life and the ship
	/// reappears at 1.1 s. The second shows the continue screen, where Fire spends the credit, sets
	/// the continue timer of 45 and returns to startPoint. The third ends in game over and loads
	/// ScoreScene after about 3 s.
	/// </summary>
	[Fact]
	public void J18_DeathLivesGameOverContinue_LivesRunOutACreditContinuesThenScoreScene()
	{
		Player p = Level(isTimer: 0, lives: 2, credits: 1);
		ScoreController score = p.linktoScoreController;
		Crash(p);
		Host.Frame();
		Assert.Equal("1", score.lifeText.text);
		Assert.False(p.shipMesh.renderer.enabled);
		Assert.Single(Active("PlayerExplosion(Clone)"));
		Host.RunSeconds(1.1f);
		Assert.True(p.shipMesh.renderer.enabled);
		Assert.False(p.endGameObj.activeSelf);

		Crash(p);
		Host.RunSeconds(2.2f);
		Assert.Equal("0", score.lifeText.text);
		Assert.True(p.endGameObj.activeSelf);
		Assert.Equal("Credits: 1", p.creditsMesh.text);
		Host.Press("Fire");
		Host.Frame();
		Assert.Equal(45, score.timer);
		Assert.Equal(0, p.credits);
		Assert.False(p.endGameObj.activeSelf);
		Assert.Equal(p.startPoint, p.transform.position);
		Assert.True(p.shipMesh.renderer.enabled);

		Crash(p);
		Host.RunSeconds(1.5f);
		Assert.True(p.gameOverObj.activeSelf);
		Assert.Null(Host.LoadedLevel);
		Host.RunSeconds(1.6f);
		Assert.Equal("ScoreScene", Host.LoadedLevel);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Two crashes in one frame count as one death. In timer mode the 45 seconds become 22 and the
	/// life count stays 2. The bar is 22 / 20 because maxTimer is 120.
	/// </summary>
	[Fact]
	public void Death_TimerModeHalvesTheTime_OneDeathPerCrash()
	{
		Player p = Level();
		ScoreController score = p.linktoScoreController;
		p.SendMessage("OnCollisionEnter", new Collision());
		Host.Frame();
		Assert.False(p.destroyed);
		Crash(p);
		Crash(p);
		Host.Frame();
		Assert.Equal(22, score.timer);
		Assert.Equal(22 / 20f, score.energyLine.positions[1].x, 3);
		Assert.Equal(2, p.lifeNumber);
		Assert.Single(Active("PlayerExplosion(Clone)"));
		Host.RunSeconds(1.1f);
		Assert.False(p.destroyed);
		Assert.Equal(21, score.timer);
		Assert.False(p.endGameObj.activeSelf);
	}

	/// <summary>
	/// The Yes and No buttons appear only on the continue screen. Yes spends a credit. No goes to
	/// game over, and because singleLevel is set, the Start scene loads.
	/// </summary>
	[Fact]
	public void ContinueTouch_YesContinuesNoEndsTheSingleLevelAtStart()
	{
		Host.Platform = RuntimePlatform.IPhonePlayer;
		Player p = Level(isTimer: 0, lives: 1, credits: 2, singleLevel: 1);
		Scenes.Obj<ContinueTouch>("ContinueTouch", p.endGameObj.transform).controller = p.transform;
		Scenes.Activate();
		Host.Frame();
		Assert.DoesNotContain(Host.Controls, c => c.label == "Yes");
		Crash(p);
		Host.RunSeconds(2.2f);
		Assert.True(Host.Click("Yes"));
		Host.Frame();
		Assert.Equal(1, p.credits);
		Assert.False(p.destroyed);
		Assert.False(p.endGameObj.activeSelf);

		Crash(p);
		Host.RunSeconds(2.2f);
		Assert.Equal("Credits: 1", p.creditsMesh.text);
		Assert.True(Host.Click("No"));
		Host.Frame();
		Assert.True(p.gameOverObj.activeSelf);
		Assert.False(p.endGameObj.activeSelf);
		Host.RunSeconds(2.1f);
		Assert.Equal("Start", Host.LoadedLevel);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Each call adds a new menu camera at size 50 and a HUD group at x -10, then runs one frame so
	/// they fit the given screen size.
	/// </summary>
	static (float size, float x) Fit(int width, int height)
	{
		Screen.width = width;
		Screen.height = height;
		Camera cam = Scenes.Obj("MenuCamera", null, typeof(Camera), typeof(cameraFOV)).GetComponent<Camera>();
		cam.orthographicSize = 50;
		MoveGUI gui = Scenes.Obj<MoveGUI>("HudGroup");
		gui.transform.position = new Vector3(-10, 5, 0);
		Scenes.Activate();
		Host.Frame();
		return (cam.orthographicSize, gui.transform.position.x);
	}

	/// <summary>
	/// The unlisted 1000x1000 screen leaves the camera at 50 and the HUD at -10, yet the player's
	/// score and energy HUD still move to -17 and 14.
	/// </summary>
	[Fact]
	public void J24_ScreenFitting_ListedAspectMovesCameraAndHud_UnlistedKeepsTheScene()
	{
		Screen.width = 1280;
		Screen.height = 800;
		Player p = Level();
		Assert.Equal((47.900623f, -27f), Fit(1280, 800));
		Assert.Equal((-16f, 12f), (p.scoreTransform.position.x, p.energyTransform.position.x));
		Assert.Equal((50f, -10f), Fit(1000, 1000));
		Assert.Equal((-17f, 14f), (p.scoreTransform.position.x, p.energyTransform.position.x));
	}

	[Fact]
	public void ScreenFitting_EachListedAspect_CameraSizeAndHudPlaces()
	{
		Player p = Level();
		foreach (var (w, h, size, guiX, scoreX, energyX) in new[] { (1024, 768, 57.62f, -22.5f, -14f, 10f), (960, 640, 51.094f, -25.3f, -15f, 11f),
			(1280, 1024, 61.3128f, -21f, -13f, 9f), (1136, 640, 43.3f, -10f, -17f, 14f), (1920, 1080, 43.3f, -30.4f, -17f, 14f) })
		{
			Assert.Equal((size, guiX), Fit(w, h));
			Assert.Equal((scoreX, energyX), (p.scoreTransform.position.x, p.energyTransform.position.x));
		}

		// The German culture writes decimals with a comma; the same sizes and places under it show
		// that fitting does not depend on culture. The finally block restores the culture for
		// later tests.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.Equal((57.62f, -22.5f), Fit(1024, 768));
			Assert.Equal((-14f, 10f), (p.scoreTransform.position.x, p.energyTransform.position.x));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}
}
