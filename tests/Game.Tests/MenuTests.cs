using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// The two colours differ only in alpha; Color == compares each channel within 1e-4, so tints
	/// read back from materials can be compared with them directly.
	/// </summary>
	static readonly Color Opaque = Color.white, Transp = new Color(1, 1, 1, 0);

	/// <summary>The main menu, after its first frame.</summary>
	static StartScript Menu()
	{
		StartScript menu = Scenes.Menu();
		Host.Frame();
		return menu;
	}

	static StartManager OlderMenu()
	{
		StartManager menu = Make<StartManager>("StartMenu", m => m.Music = Scenes.MusicPrefab());
		Host.Frame();
		return menu;
	}

	/// <summary>
	/// Each label must be clicked, or the assertion fails with that label as its message; two
	/// frames then run before the next label is tried.
	/// </summary>
	static void Clicks(params string[] labels)
	{
		foreach (string label in labels)
		{
			Assert.True(Host.Click(label), label);
			Host.RunFrames(2);
		}
	}

	/// <summary>
	/// Missing keys read as 0 through GetInt's default, so a 0 here cannot tell an unset key from a
	/// saved zero.
	/// </summary>
	static int[] Prefs(params string[] keys) { return keys.Select(k => PlayerPrefs.GetInt(k)).ToArray(); }

	static Transform Slide(string name) { return new GameObject(name).AddComponent<Renderer>().transform; }

	/// <summary>
	/// The Renderer is added inside Make's inactive window, before setup, so the component already
	/// has it when it wakes.
	/// </summary>
	static T Part<T>(string name, Action<T> setup) where T : Component
	{
		return Make<T>(name, c => { c.gameObject.AddComponent<Renderer>(); setup(c); });
	}

	static Color Tint(Transform t) { return t.renderer.material.GetColor("_TintColor"); }

	/// <summary>
	/// Names of the active cover objects in the order of the four fields, joined with commas; empty
	/// when none is active.
	/// </summary>
	static string Covers(StartScript m)
	{
		return string.Join(",", new[] { m.coverQubit, m.coverledegout, m.coverAlldegrees, m.coverContact }.Where(c => c.activeSelf).Select(c => c.name));
	}

	/// <summary>
	/// The board keeps the default range, whose count of 0 skips paging; the stub answers at once,
	/// and localUserScore is the local user's highest report on that board, or a score of 0 if
	/// none.
	/// </summary>
	static long Reported(string board)
	{
		ILeaderboard b = Social.CreateLeaderboard();
		b.id = board;
		b.LoadScores(_ => { });
		return b.localUserScore.value;
	}

	[Fact]
	public void J02_IntroSlideshow_WritesMissingDefaultsCrossfadesTheSlidesAndLoadsIntrostory()
	{
		// A saved Music value must survive while the missing AudioEffects default is written as
		// 10.
		PlayerPrefs.SetInt("Music", 4);
		Transform[] s = { Slide("S1"), Slide("S2"), Slide("S3"), Slide("S4"), Slide("Pad") };
		Make<Intro>("Intro", i => { i.scene1 = s[0]; i.scene2 = s[1]; i.scene3 = s[2]; i.scene4 = s[3]; i.usePad = s[4]; i.opaque = Opaque; i.transp = Transp; });
		Host.RunSeconds(1);
		Assert.Equal(new[] { 4, 10 }, Prefs("Music", "AudioEffects"));
		Assert.Equal(new[] { Opaque, Transp }, new[] { Tint(s[0]), Tint(s[1]) });
		Assert.False(s[4].renderer.enabled);

		// After 1 + 13.4 = 14.4 seconds no level has loaded; by 14.7 seconds Introstory has.
		Host.RunSeconds(13.4f);
		Assert.Null(Host.LoadedLevel);
		Host.RunSeconds(0.3f);
		Assert.Equal("Introstory", Host.LoadedLevel);
		Assert.Equal(new[] { Transp, Transp, Transp, Transp, Opaque }, s.Select(Tint));
		Assert.Equal(new[] { false, false, false, false, true }, s.Select(t => t.renderer.enabled));
	}

	[Fact]
	public void J03_IntroStory_FadesTheCaptionsInAndOutInTheirOrderAndLoadsStart()
	{
		(Screen.width, Screen.height) = (1920, 1080);
		// A Music clone exists before the story wakes; the single-clone check at the end requires
		// that no second one is left.
		UnityEngine.Object.Instantiate(Scenes.MusicPrefab());
		string[] names = { "1", "1a", "2", "3", "4", "5" };
		TextFade[] texts = names.Select(n => Part<TextFade>(n, t => { t.fadeTime = 0.5f; t.opaque = Opaque; t.transp = Transp; })).ToArray();
		Transform[] slides = Enumerable.Range(1, 5).Select(n => Part<MoveSlide>("S" + n, m => { m.start = m.transform; m.vel = 2; }).transform).ToArray();
		IntroStory story = Make<IntroStory>("Story", s =>
		{
			s.gameObject.AddComponent<Camera>();
			(s.scene1, s.scene2, s.scene3, s.scene4, s.scene5) = (slides[0], slides[1], slides[2], slides[3], slides[4]);
			(s.storyFront, s.storyBack, s.storyWhite) = (Slide("Front"), Slide("Back"), Slide("White"));
			(s.text1, s.text1a, s.text2, s.text3, s.text4, s.text5) = (texts[0].transform, texts[1].transform, texts[2].transform, texts[3].transform, texts[4].transform, texts[5].transform);
			(s.opaque, s.transp, s.opaqueWhite, s.transpWhite) = (Opaque, Transp, Opaque, Transp);
			s.Music = Scenes.MusicPrefab();
		});
		// Logs each caption's renderer turning on or off as +name or -name in frame order; the
		// 2400-frame cap ends the loop if no level ever loads.
		bool[] shown = new bool[names.Length];
		List<string> seen = new List<string>();
		for (int f = 0; f < 2400 && Host.LoadedLevel == null; f++)
		{
			Host.Frame();
			for (int i = 0; i < names.Length; i++)
				if (texts[i].renderer.enabled != shown[i])
				{
					shown[i] = !shown[i];
					seen.Add((shown[i] ? "+" : "-") + names[i]);
				}
		}
		Assert.Equal("+1 +1a -1 -1a +2 +3 -2 -3 +4 -4 +5 -5", string.Join(" ", seen));
		Assert.Equal(43.3f, story.camera.orthographicSize);
		Assert.Equal("Start", Host.LoadedLevel);
		Assert.Single(Host.Objects, g => g.name == "Music(Clone)");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J04_MainMenuStartUp_KeepsSavedSettingsResetsTheRunShowsProgressSignsInAndSwitchesSongs()
	{
		// The platform picks the board for the cube total: totalCube here, totalCubesiOS for the
		// iPhone menu built below.
		Host.Platform = RuntimePlatform.OSXPlayer;
		PlayerPrefs.SetInt("Shadows", 3);
		PlayerPrefs.SetInt("Lives", 0);
		PlayerPrefs.SetInt("totalCubes", 600);
		StartScript menu = Scenes.Menu();
		menu.button2Link = "old";
		Host.RunSeconds(1.1f);

		// Shadows 3 stays, the saved Lives 0 becomes 2 and Run is 0; 600 cubes give Progress 3 and
		// Credits 2, between the 250 and 1500 rows of the CheckProgress test.
		Assert.Equal(new[] { 3, 2, 2, 0, 3, 2 }, Prefs("Shadows", "Antialiasing", "Lives", "Run", "Progress", "Credits"));
		Assert.Equal("lanlelia", PlayerPrefs.GetString("19HScoreName"));
		Assert.Equal("Welcome back, Player\n\ncubes destroyed: 600\nat 1.500 cubes you get 1 credit\n\nCredits: 2", menu.creditsMesh.text);
		Assert.Equal(600, Reported("totalCube"));
		Assert.Equal("old", menu.button2Link);

		Host.Press("Next");
		Host.Frame();
		Assert.Equal("Le degout", menu.linkToMusicManager.audio.clip.name);

		// A second menu on the same engine state, with no reset, reports the same 600 to the iOS
		// board.
		Host.Platform = RuntimePlatform.IPhonePlayer;
		Scenes.Menu();
		Host.RunSeconds(1.1f);
		Assert.Equal(600, Reported("totalCubesiOS"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J05_ArcadeRun_SavesThePickedRunAnimatesTheShipFadesAndLoadsDef0()
	{
		StartScript menu = Menu();
		Clicks("Start", "Play", "Insane");
		Host.RunSeconds(0.95f);
		// After 0.95 seconds the ship is past z 150 and the planes are hidden but no level has
		// loaded; 0.1 seconds later Def0 loads.
		Assert.True(menu.ship.transform.position.z > 150);
		Assert.False(menu.displacementPlane.activeSelf);
		Assert.False(menu.whitePlane.gameObject.activeSelf);
		Assert.Equal(Opaque, menu.whitePlane.renderer.material.color);
		Assert.Null(Host.LoadedLevel);
		Host.RunSeconds(0.1f);
		Assert.Equal("Def0", Host.LoadedLevel);
		// Timer 45 and maxTimer 120 are run 1's row in the ChangeTimeForRun test.
		Assert.Equal(new[] { 1, 45, 120 }, Prefs("Run", "timer", "maxTimer"));

		// A fresh menu sent SpeedSelect 2 loads Def0 again, so the log holds two loads, and saves
		// run 2's timers 30 and 60.
		Menu().SendMessage("SpeedSelect", 2);
		Host.RunSeconds(1.1f);
		Assert.Equal(2, Host.Log.Count(l => l == "Loaded level Def0"));
		Assert.Equal(new[] { 2, 30, 60 }, Prefs("Run", "timer", "maxTimer"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J06_SingleLevel_SavesTheSingleLevelRunAndLoadsThePickedLevel()
	{
		Menu();
		Clicks("Start", "Single Level", "Level 4", "SoundSpeed");
		Host.RunSeconds(1.1f);
		Assert.Equal("Def3", Host.LoadedLevel);
		// Level 4 loads Def3; timer 30 and timerUp 10 are run 2's row in the ChangeTimeForRun
		// test.
		Assert.Equal(new[] { 1, 2, 30, 10 }, Prefs("singleLevel", "Run", "timer", "timerUp"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J07_Options_SaveEachChoiceSwitchTheMusicAndInvertTheShipsYAxis()
	{
		StartScript menu = Menu();
		string[] messages = { "AA", "Shadows", "Cshift", "Motionblur", "setBloom", "MusicVolume", "SoundVolume", "InvertY" };
		string[] keys = { "Antialiasing", "Shadows", "Colourshift", "MotionBlur", "Bloom", "Music", "AudioEffects", "yAxis" };
		// Each message is sent i + 5, and the key at the same index must then hold exactly that
		// value.
		for (int i = 0; i < messages.Length; i++)
		{
			menu.SendMessage(messages[i], i + 5);
			Assert.Equal(i + 5, PlayerPrefs.GetInt(keys[i]));
		}

		AudioSource music = menu.linkToMusicManager.audio;
		Clicks("Start", "Options", "AA 4X", "Very high", "Colour shift - OFF", "Motion blur - OFF", "Music OFF");
		Assert.False(music.isPlaying);
		Clicks("Music ON", "Y axis - Invert");
		Assert.True(music.isPlaying);
		Assert.Equal(new[] { 3, 3, 0, 0, 1, 1 }, Prefs("Antialiasing", "Shadows", "Colourshift", "MotionBlur", "Music", "yAxis"));

		Player player = null;
		// A factory for Def0 captures the Player built when the run loads.
		Host.Scenes["Def0"] = () => player = Scenes.Level();
		Clicks("Back", "Play", "Normal");
		Host.RunSeconds(1.1f);
		// With yAxis saved as 1, a Vertical axis of 1 must give a direction y of -1.
		Host.SetAxis("Vertical", 1);
		Host.Frame();
		Assert.True(player.yInvert);
		Assert.Equal(-1, player.direction.y);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J08_CreditsRoll_MovesAfterThreeSecondsUnlocksPatienceAndBackResetsIt()
	{
		StartScript menu = Menu();
		Transform roll = menu.creditRoll.transform;
		Clicks("Start", "Credits");
		Assert.False(menu.ship.activeSelf);
		Host.RunSeconds(2.9f);
		// Still at y 6 after 2.9 seconds, and moved by 3.9.
		Assert.Equal(6, roll.position.y);
		Host.RunSeconds(1);
		Assert.True(roll.position.y > 6);
		Assert.Empty(Achievements());

		// After 21.4 seconds in all, patience is reported and creditsUnlockable is saved as 1.
		Host.RunSeconds(17.5f);
		Assert.Equal(new[] { "patience" }, Achievements());
		Assert.Equal(1, PlayerPrefs.GetInt("creditsUnlockable"));

		Clicks("Back");
		Assert.Equal(new Vector3(0, 6, -4), roll.position);
		Assert.False(menu.creditRoll.activeSelf);
		Assert.True(menu.ship.activeSelf);
	}

	[Fact]
	public void J09_LocalHighScores_ShowsTheSortedTableAndTheBestScore()
	{
		// Scores are added before the menu's first frame; Fire then shows the leader view.
		StartScript menu = Scenes.Menu();
		menu.AddScoreLocal("ACE", 5000);
		menu.AddScoreLocal("BOB", 1200);
		Host.Frame();
		Host.Press("Fire");
		Host.Frame();

		HighScoreTable table = menu.linkToHighScoreTable;
		Assert.True(menu.leader.activeSelf);
		Assert.StartsWith("ACE\nBOB\nlanlelia\n", table.columnOneText.text);
		// The expected strings use the same #,# format under the current culture; the empty third
		// row matches what #,# gives for zero.
		Assert.StartsWith($"{5000:#,#}\n{1200:#,#}\n\n", table.columnTwoText.text);
		Assert.Equal(20, table.columnTwoText.text.Count(c => c == '\n'));
		Assert.Equal($"Your best score: {5000:#,#}", table.myHighScore.text);
	}

	[Fact]
	public void J11_MusicAndSoundtrack_PlaysTheTrackWrapsShowsItsCoverAndKeepsOneMusicObject()
	{
		StartScript menu = Menu();
		MusicManager music = menu.linkToMusicManager;
		AudioSource audio = music.audio;
		Assert.True(audio.isPlaying);
		// Track 2 is All degrees, with two plays so far, and its cover is the only one active.
		menu.SendMessage("SetMusicTrack", 2);
		Assert.Equal(("All degrees", 2), (audio.clip.name, audio.plays));
		Assert.Equal("CoverAllDegrees", Covers(menu));

		menu.SendMessage("SetMusicTrack", 3);
		// From track 3, Next wraps to Qubit and Prev goes back to Contact.
		Host.Press("Next");
		Host.Frame();
		Assert.Equal("Qubit", audio.clip.name);
		Host.Press("Prev");
		Host.Frame();
		Assert.Equal("Contact", audio.clip.name);

		menu.SendMessage("MusicVolume", 4);
		Assert.Equal(0.4f, audio.volume, 4);
		menu.SendMessage("SetMusicTrack", 1);
		menu.SendMessage("SoundtrackOn", 0);
		Assert.Equal("CoverLeDegout", Covers(menu));
		Assert.False(menu.ship.activeSelf);
		menu.SendMessage("SoundtrackOff", 0);
		Assert.Equal("", Covers(menu));
		Assert.True(menu.ship.activeSelf);

		// Reloading Start must keep the same single Music object, back on Le degout with the 0.4
		// volume kept.
		Scenes.Register();
		Application.LoadLevel("Start");
		Host.RunFrames(2);
		Assert.Same(music.gameObject, Assert.Single(Host.Objects, g => g.name == "Music(Clone)"));
		Assert.Equal(("Le degout", 0.4f), (audio.clip.name, audio.volume));
	}

	[Fact]
	public void J12_ResetAndUnlock_ClearsAndReseedsUnlocksEverythingAndResetStateLocksAgain()
	{
		Scenes.Register();
		StartScript menu = Menu();
		menu.AddScoreLocal("ACE", 500);
		// DeleteData removes settings such as Shadows, puts lanlelia in slot 0 again in place of
		// ACE, and reloads Start within two frames.
		menu.SendMessage("DeleteData", 0);
		Assert.False(PlayerPrefs.HasKey("Shadows"));
		Assert.Equal("lanlelia", PlayerPrefs.GetString("0HScoreName"));
		Assert.True(PlayerPrefs.HasKey("19HScore"));
		Host.RunFrames(2);
		Assert.Equal("Start", Host.LoadedLevel);

		// The reloaded Menu object is found by name; UnlockAll saves fixed values and also updates
		// the menu's own lvlUnlocked.
		GameObject.Find("Menu").SendMessage("UnlockAll", 0);
		Host.RunFrames(2);
		Assert.Equal(new[] { 20, 20, 30000, 8, 7 }, Prefs("lvlUnlocked", "runUnlocked", "totalCubes", "Progress", "Credits"));
		Assert.Equal(20, GameObject.Find("Menu").GetComponent<StartScript>().lvlUnlocked);

		Make<ResetState>("Reset");
		Host.Frame();
		Assert.Equal(new[] { 0, 0 }, Prefs("lvlUnlocked", "runUnlocked"));
	}

	[Fact]
	public void J14_OlderMenu_KeepsSavedChoicesSavesTheRunLoadsItsSceneAndIdlesToAnIntro()
	{
		PlayerPrefs.SetInt("Shadows", 3);
		StartManager menu = OlderMenu();
		Assert.Equal(new[] { 2, 3, 1, 1, 1 }, new[] { menu.AAButtons, menu.shadowButton, menu.motionButton, menu.cshiftButton, menu.musicButton });
		menu.SendMessage("PracticeLevelThree", 0);
		menu.SendMessage("StartSpeedInsane", 0);
		Host.Frame();
		Assert.Equal("Def2", Host.LoadedLevel);
		// Practice level three then Insane saves Run 3 and singleLevel 1 and loads Def2.
		Assert.Equal(new[] { 3, 1 }, Prefs("Run", "singleLevel"));

		menu = OlderMenu();
		menu.SendMessage("PracticeLevelOne", 0);
		menu.SendMessage("StartArcade", 0);
		menu.SendMessage("StartSpeedFast", 0);
		Host.Frame();
		// StartArcade sets singleLevel back to 0, so Fast saves Run 1 and loads Instruction
		// instead of a level.
		Assert.Equal("Instruction", Host.LoadedLevel);
		Assert.Equal(new[] { 1, 0 }, Prefs("Run", "singleLevel"));

		OlderMenu();
		// LoadedLevel still holds Instruction from above, so this checks that idling 29.9 seconds
		// loads nothing; by 30.1 seconds one of the three intros has loaded.
		Host.RunSeconds(29.9f);
		Assert.Equal("Instruction", Host.LoadedLevel);
		Host.RunSeconds(0.2f);
		Assert.Contains(Host.LoadedLevel, new[] { "Intro", "Intro1", "Intro2" });
		Assert.Single(Host.Objects, g => g.name == "Music(Clone)");
	}

	[Fact]
	public void CheckProgress_TheHighestThresholdReachedSetsProgressAndCredits()
	{
		StartScript menu = Menu();
		// The last row, 50 after 1000000, shows that a lower total keeps Progress 8 and Credits 9.
		foreach ((long cubes, int progress, int credits) in new[] { (99L, 0, 0), (100L, 1, 1), (249L, 1, 1), (250L, 2, 2), (1500L, 4, 3), (19999L, 7, 5), (20000L, 8, 6), (1000000L, 8, 9), (50L, 8, 9) })
		{
			menu.totalCubesNumber = cubes;
			menu.CheckProgress();
			Assert.Equal(new[] { progress, credits }, Prefs("Progress", "Credits"));
		}
	}

	[Fact]
	public void AddScoreLocal_KeepsTwentySlotsHighToLowWithTiesBehindTheOlderEntry()
	{
		StartScript menu = Menu();
		// P1 to P21 score 10 to 210, and T ties P15 at 150. The twenty kept are P21 to P15, then T
		// after the older P15, then P14 down to P3; P2, P1 and any lower entries fall off, and
		// slot 20 is never written.
		for (int i = 1; i <= 21; i++) menu.AddScoreLocal("P" + i, i * 10);
		menu.AddScoreLocal("T", 150);
		IEnumerable<string> expected = Enumerable.Range(15, 7).Reverse().Select(i => "P" + i).Append("T")
			.Concat(Enumerable.Range(3, 12).Reverse().Select(i => "P" + i));
		Assert.Equal(expected, Enumerable.Range(0, 20).Select(i => PlayerPrefs.GetString(i + "HScoreName")));
		int[] scores = Enumerable.Range(0, 20).Select(i => PlayerPrefs.GetInt(i + "HScore")).ToArray();
		Assert.Equal(scores.OrderByDescending(s => s), scores);
		Assert.False(PlayerPrefs.HasKey("20HScore"));
	}

	[Fact]
	public void ChangeTimeForRun_SavesEachRunsTimersAndResavesThemForAnUnknownRun()
	{
		StartScript menu = Menu();
		string[] keys = { "timer", "timerUp", "maxTimer", "continueTimer", "yellowTimer", "redTimer" };
		// One row for each run from 0 to 3, in the order of keys.
		int[][] runs = { new[] { 60, 20, 180, 60, 45, 20 }, new[] { 45, 15, 120, 45, 30, 15 }, new[] { 30, 10, 60, 30, 25, 15 }, new[] { 20, 10, 60, 20, 25, 15 } };
		for (int run = 0; run < runs.Length; run++)
		{
			menu.ChangeTimeForRun(run);
			Assert.Equal(runs[run], Prefs(keys));
		}
		// With timer zeroed, the unknown run 7 must write run 3's row again.
		PlayerPrefs.SetInt("timer", 0);
		menu.ChangeTimeForRun(7);
		Assert.Equal(runs[3], Prefs(keys));
	}
}
