/*
 * Tests the in-level score controller, level ending, the outro and restart scenes that finish a
 * run, skins, scene motion and effect components, and the fade receivers. Level writes the prefs
 * of a run in progress, applies overrides, loads scene Def3 and returns its ScoreController after
 * two frames. Hits, cube counts and time gains are sent with SendMessage. Bar reads the energy
 * line's length, which these tests show as timer * 6 / maxTimer: timer 16 of 60 gives 1.6, and
 * timer 8 of 120 gives 0.4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScoreTests : EngineTest
{
	/// <summary>What a level's Trigger switches on and off.</summary>
	public class Lamp : MonoBehaviour
	{
		public bool lit;
		public void Activate() { lit = true; }
		public void Deactivate() { lit = false; }
	}

	/// <summary>
	/// Expects key/value pairs; a float value is stored with SetFloat and any other value is cast
	/// to int.
	/// </summary>
	static void Set(object[] prefs)
	{
		for (int i = 0; i < prefs.Length; i += 2)
			if (prefs[i + 1] is float f) PlayerPrefs.SetFloat((string)prefs[i], f);
			else PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
	}

	/// <summary>Loads level "Def3" with a run's saved state (overridden by prefs) and starts it.</summary>
	static ScoreController Level(params object[] prefs)
	{
		// Defaults: timer mode, 60 of 60 seconds, 10 seconds per time gain, yellow below 25 and
		// red below 15, two lives, multiplier 1. Set(prefs) then overrides any of these.
		Set(new object[] { "isTimer", 1, "timer", 60, "maxTimer", 60, "timerUp", 10, "yellowTimer", 25, "redTimer", 15, "Lives", 2, "multi", 1f });
		Set(prefs);
		Scenes.Register();
		Application.LoadLevel("Def3");
		Host.RunFrames(2);
		return GameObject.Find("ScoreController").GetComponent<ScoreController>();
	}

	/// <summary>A cube of a chain destroyed, as the level's cubes report it.</summary>
	static void Hit(ScoreController s, float points)
	{
		// Chain is sent before Score, as one destroyed cube of a chain.
		s.SendMessage("Chain", 1f);
		s.SendMessage("Score", points);
	}

	static string Cubes(ScoreController s, int count)
	{
		// Returns the multiplier text after count cube messages, for example "2X" after the first
		// ten.
		for (int i = 0; i < count; i++) s.SendMessage("CubeUp");
		return s.multiText.text;
	}

	static float Bar(ScoreController s) { return s.energyLine.positions[1].x; }

	/// <summary>
	/// Gives the part a renderer and, when a fade time is given, a TextFade from white to clear
	/// white.
	/// </summary>
	static Transform Part(string name, float fadeTime = 0)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Renderer>();
		if (fadeTime > 0)
		{
			TextFade fade = go.AddComponent<TextFade>();
			fade.fadeTime = fadeTime;
			fade.opaque = Color.white;
			fade.transp = new Color(1, 1, 1, 0);
		}
		return go.transform;
	}

	static Outro BuildOutro()
	{
		return Make<Outro>("Outro", o =>
		{
			o.gameObject.AddComponent<Camera>();
			o.scene1 = Part("Scene1");
			o.scene2 = Part("Scene2");
			o.storyWhite = Part("StoryWhite");
			o.text1 = Part("Text1", 0.5f);
			o.text1a = Part("Text1a", 0.5f);
			o.text1b = Part("Text1b", 0.5f);
			o.text2 = Part("Text2", 0.5f);
			o.text3 = Part("Text3", 0.5f);
			o.text4 = Part("Text4", 0.5f);
			o.speedText = new GameObject("SpeedText").AddComponent<TextMesh>();
			o.opaque = o.opaqueWhite = Color.white;
			o.transp = o.transpWhite = new Color(1, 1, 1, 0);
		});
	}

	/// <summary>Which captions show: text1, text1a, text1b, text2, text3, text4.</summary>
	static string Shown(Outro o)
	{
		// One digit per caption, "1" where its renderer is on; "100000" means only text1 shows.
		return string.Concat(new[] { o.text1, o.text1a, o.text1b, o.text2, o.text3, o.text4 }.Select(t => t.renderer.enabled ? "1" : "0"));
	}

	/// <summary>
	/// Timer 16 starts yellow (at or below 25) and turns red at 15. At 13 the bar is 1.3 and one
	/// warning has played. TimeUp 100 is capped at the full bar of 6, which also turns it blue.
	/// </summary>
	[Fact]
	public void J19_Scoring_ScoresChainsStepsTheMultiplierAndRunsTheCountdown()
	{
		ScoreController s = Level("timer", 16, "totalCubes", 40);
		Assert.Equal(1.6f, Bar(s), 3);
		Assert.Equal(s.energyColorYellow, s.energyLine.startColor);
		Host.RunSeconds(1);
		Assert.Equal(s.energyColorRed, s.energyLine.startColor);
		Assert.Equal("entering Def3", s.centerText.text);
		Assert.Equal(Vector3.one, s.centerObj.localScale);
		Host.RunSeconds(2);
		Assert.Equal(1.3f, Bar(s), 3);
		Assert.Equal(1, s.energyLowAudio.plays);
		Assert.Equal(Vector3.zero, s.centerObj.localScale);
		Assert.Equal("", s.centerText.text);
		s.SendMessage("TimeUp", 100f);
		Assert.Equal(6f, Bar(s), 3);
		Assert.Equal(s.energyColorBlue, s.energyLine.startColor);

		// Ten cubes take the multiplier to 2X, and totalCubes 40 plus those ten unlocks "50cubes".
		// Four hits at 100 times 2 give 100 + 800 = 900, and the chain text counts from the second
		// hit, X3.
		s.SendMessage("Score", 100f);
		Assert.Equal("2X", Cubes(s, 10));
		Assert.Contains("50cubes", Achievements());
		for (int i = 0; i < 4; i++) Hit(s, 100);
		Assert.Equal("900", s.scoreText.text);
		Assert.Equal("Chain X3", s.chainText.text);
		// When the chain ends, its bonus is the three chained hits' 600 times 3 = 1800, so the
		// score becomes 2700.
		Host.RunSeconds(3);
		Assert.Equal($"{2700:#,#}", s.scoreText.text);
		Assert.Equal($"{1800:#,#}", s.chainScoreText.text);
		Assert.Equal(1, s.chainEndSound.plays);
		Host.RunSeconds(0.5f);
		Assert.Equal(Vector3.one, s.chainObj.localScale);
		Host.RunSeconds(0.6f);
		Assert.Equal(Vector3.zero, s.chainObj.localScale);
		Assert.Equal("", s.chainScoreText.text + s.chainText.text);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Ten cubes give 2X, so three hits make 600, plus a chain bonus of 400 * 2 = 800, which is the
	/// saved 1400. blueCubes matches the three hits for the perfect chain text.
	/// </summary>
	[Fact]
	public void J20_LevelEnd_ClimbsSavesTheRunShowsThePerfectChainAndLoadsTheNextLevel()
	{
		ScoreController s = Level("timer", 55, "viewPoint", 1);
		Player player = s.linkToPlayer;
		s.blueCubes = 3; // counted by the level's cube scripts, which are not part of src/
		Cubes(s, 10);
		for (int i = 0; i < 3; i++) Hit(s, 100);
		float y = player.transform.position.y;
		s.SendMessage("loadNewLevel", "Def1");
		// The timer is saved at 60 from 55, and viewPoint, lives and multiplier 2 are carried into
		// the next level.
		Assert.Equal(new[] { 60, 2, 1400, 1 }, new[] { "timer", "Lives", "hiScore", "viewPoint" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(2f, PlayerPrefs.GetFloat("multi"));

		Host.RunSeconds(1.5f);
		Assert.Equal("core destroyed\nperfect chain!", s.centerText.text);
		Assert.Contains("Vertical1", player.animation.played);
		Assert.True(player.transform.position.y > y + 100);
		// At 4.8 seconds Def3 is still loaded behind the fade; by 5 seconds Def1 is loaded and its
		// ScoreController starts from the saved 1400.
		Host.RunSeconds(3.3f);
		Assert.Equal("Def3", Host.LoadedLevel);
		Assert.True(player.fadeCamera.GetComponent<Renderer>().enabled);
		Host.RunSeconds(0.2f);
		Assert.Equal("Def1", Host.LoadedLevel);
		Assert.Contains("finishLevel1", Achievements());
		Host.Frame();
		Assert.Equal(1400, GameObject.Find("ScoreController").GetComponent<ScoreController>().score);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Finishing run 0 unlocks run 1 with a 45-second timer, 15 per gain and 120 at most. On a
	/// 1920x1080 screen the outro camera size is 43.3.
	/// </summary>
	[Fact]
	public void J21_OutroAndRestart_UnlockTheNextSpeedPlayTheCaptionsAndAnyKeyLoadsDef0()
	{
		int loads = 0;
		Host.Scenes["Def0"] = () => loads++;
		Set(new object[] { "Run", 0, "timer", 12 });
		(Screen.width, Screen.height) = (1920, 1080);
		Outro outro = BuildOutro();
		Host.Frame();
		Assert.Equal(43.3f, outro.camera.orthographicSize);
		Assert.Equal(new[] { "finishTheGame", "finishNoContinue", "insane" }, Achievements());
		Assert.Equal(new[] { 1, 1, 45, 15, 120 }, new[] { "Run", "runUnlocked", "timer", "timerUp", "maxTimer" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("new speed unlocked: insane", outro.speedText.text);
		Assert.Equal("000000", Shown(outro));
		// Captions: text1 by 2.5 s, text1 to text1b by 8.5 s, none at 13.5 s, text2 at 16.5 s,
		// then text3 and text4 at 20 s. Jump during text2 is ignored, and only the final Jump
		// loads Def0.
		Host.RunSeconds(2.5f);
		Assert.Equal("100000", Shown(outro));
		Assert.Equal(Color.white, outro.text1.renderer.material.color);
		Host.RunSeconds(6);
		Assert.Equal("111000", Shown(outro));
		Host.RunSeconds(5);
		Assert.Equal("000000", Shown(outro));
		Host.RunSeconds(3);
		Assert.Equal("000100", Shown(outro));
		Host.Press("Jump");
		Host.Frame();
		Assert.Equal(0, loads);
		Host.RunSeconds(3.5f);
		Assert.Equal("000011", Shown(outro));
		Host.Press("Jump");
		Host.Frame();
		Assert.Equal(1, loads);

		// RestartScript then finishes run 1: run and unlock become 2, and maxTimer drops to 60.
		Make<RestartScript>("Restart");
		Host.Frame();
		Assert.Contains("soundspeed", Achievements());
		Assert.Equal(new[] { 2, 2, 45, 60 }, new[] { "Run", "runUnlocked", "timer", "maxTimer" }.Select(k => PlayerPrefs.GetInt(k)));
		Host.Press("Jump");
		Host.Frame();
		Assert.Equal(2, loads);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The saved skin 2 picks the third texture set at start. ChangeMats steps 2 to 3, then wraps
	/// to 0, saving each step. SwitchMats 9 shows the first set but saves 9 as given.
	/// </summary>
	[Fact]
	public void J23_Skins_SavedSkinAtStartChangeMatsCyclesAndSwitchMatsSaves()
	{
		PlayerPrefs.SetInt("skin", 2);
		Texture2D[][] styles = Enumerable.Range(0, 4).Select(_ => Enumerable.Range(0, 6).Select(i => new Texture2D(1, 1)).ToArray()).ToArray();
		ChangeMaterials skins = Make<ChangeMaterials>("Skins", c =>
		{
			c.allMaterials = Enumerable.Range(0, 6).Select(i => new Material()).ToArray();
			c.textureStyleOne = styles[0];
			c.textureStyleTwo = styles[1];
			c.textureStyleThree = styles[2];
			c.textureStyleFour = styles[3];
		});
		Host.Frame();
		Assert.Equal(styles[2], skins.allMaterials.Select(m => (Texture2D)m.mainTexture));
		foreach (int style in new[] { 3, 0 })
		{
			skins.SendMessage("ChangeMats");
			Assert.Equal(styles[style], skins.allMaterials.Select(m => (Texture2D)m.mainTexture));
			Assert.Equal(style, PlayerPrefs.GetInt("skin"));
		}
		skins.SendMessage("SwitchMats", 9);
		Assert.Equal(styles[0], skins.allMaterials.Select(m => (Texture2D)m.mainTexture));
		Assert.Equal(9, PlayerPrefs.GetInt("skin"));
	}

	/// <summary>
	/// Over 120 frames in all, two seconds at the 60 per second these checks show, the spin at 45
	/// degrees per second turning right ends at 270 and the turn at 90. The title first jumps to
	/// anchor x plus pos and then returns to its own place, and the slide ends at anchor plus pos.
	/// </summary>
	[Fact]
	public void J25_SceneMotionAndEffects_MoveSpinTintDistortAndToggle()
	{
		Transform anchor = new GameObject("Anchor").transform;
		anchor.position = new Vector3(5, 0, 0);
		TitleAnimation title = Make<TitleAnimation>("Title", t =>
		{
			t.transform.position = new Vector3(0, 5, 0);
			t.start = anchor;
			t.pos = new Vector3(0, 50, 0);
			t.vel = 1;
			t.startDelay = 0.5f;
		});
		ShipAnimationStart ship = Make<ShipAnimationStart>("Ship", s =>
		{
			s.start = s.transform;
			s.pos = new Vector3(0, 0, 200);
			s.vel = 1;
			s.particleEffect = new GameObject("Flare").AddComponent<ParticleSystem>();
		});
		MoveSlide slide = Make<MoveSlide>("Slide", m => { m.start = anchor; m.pos = new Vector3(10, 0, 0); m.vel = 1; });
		Rotate spin = Make<Rotate>("Spin", r => { r.velocity = 45; r.right = true; });
		Rotate1 turn = Make<Rotate1>("Turn", r => r.velocity = 45);
		TextColor tint = Make<TextColor>("Tint", t => { t.gameObject.AddComponent<Renderer>(); t.baseColor = new Color(1, 0, 0); });
		Displacement warp = Make<Displacement>("Warp", d =>
		{
			d.gameObject.AddComponent<Renderer>();
			d.minScale = 1;
			d.maxScale = 2;
			d.minDistortion = 10;
			d.maxDistortion = 60;
		});
		WingEmitter wing = Make<WingEmitter>("Wing", w => w.gameObject.AddComponent<ParticleSystem>());
		Lamp lamp = Make<Lamp>("Lamp");
		// The null entry in the collection must pass without errors while the lamp is switched on
		// and off.
		Trigger trigger = Make<Trigger>("Trigger", t => t.objCollection = new[] { lamp.gameObject, null, anchor.gameObject });
		VignettingEnable camera = Make<VignettingEnable>("Camera", v => v.gameObject.AddComponent<Vignetting>().enabled = false);
		Collider rock = new GameObject("Rock").AddComponent<Collider>();

		Host.Frame();
		Assert.Equal(new Vector3(5, 50, 0), title.transform.position);
		Assert.Equal(new Color(1, 0, 0), tint.renderer.material.color);
		Assert.True(camera.GetComponent<Vignetting>().enabled);
		Assert.Equal(10, warp.renderer.material.GetFloat("_BumpAmt"));
		ship.SendMessage("AnimActiv");
		slide.SendMessage("MoveObj");
		// More raises _BumpAmt from 10 to the maximum of 60, and by the end it is back at 10.
		warp.SendMessage("More");
		wing.SendMessage("OnTriggerEnter", rock);
		trigger.SendMessage("OnTriggerEnter", rock);
		Assert.Equal(60, warp.renderer.material.GetFloat("_BumpAmt"));
		Assert.True(ship.particleEffect.isPlaying && wing.particleSystem.isPlaying && lamp.lit);

		// Over 20 frames the bump map's y scale stays between 1 and 2 in size and takes both
		// signs.
		float[] bumps = Enumerable.Range(0, 20).Select(_ => { Host.Frame(); return warp.renderer.material.GetTextureScale("_BumpMap").y; }).ToArray();
		Assert.True(bumps.All(b => Mathf.Abs(b) >= 1 && Mathf.Abs(b) <= 2) && bumps.Any(b => b < 0) && bumps.Any(b => b > 0));
		Host.RunFrames(99);
		Assert.Equal(new Vector3(0, 5, 0), title.transform.position);
		Assert.Equal(new Vector3(0, 0, 200), ship.transform.position);
		Assert.Equal(new Vector3(15, 0, 0), slide.transform.position);
		Assert.Equal(270, spin.transform.eulerAngles.z, 1);
		Assert.Equal(90, turn.transform.eulerAngles.y, 1);
		Assert.Equal(10, warp.renderer.material.GetFloat("_BumpAmt"));
		wing.SendMessage("OnTriggerExit", rock);
		trigger.SendMessage("OnTriggerExit", rock);
		Assert.False(wing.particleSystem.isPlaying || lamp.lit);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ChainBonus_CountsFromTheSecondHitWithinARestartedWindow_AndCubesStepTheMultiplier()
	{
		ScoreController s = Level();
		Hit(s, 100);
		Hit(s, 100);
		Host.RunSeconds(3);
		Assert.Equal("200", s.scoreText.text);
		Assert.Equal(0, s.chainEndSound.plays);
		for (int i = 0; i < 3; i++)
		{
			Hit(s, 100);
			Host.RunSeconds(2);
		}
		Assert.Equal("500", s.scoreText.text);
		Host.RunSeconds(1);
		Assert.Equal("900", s.scoreText.text);

		Assert.Equal("2X", Cubes(s, 10));
		Assert.Equal("2X", Cubes(s, 29));
		Assert.Equal("3X", Cubes(s, 1));
		Assert.Equal("4X", Cubes(s, 40));
		s = Level("multi", 3f);
		Assert.Equal("3X", Cubes(s, 30));
		Assert.Equal("4X", Cubes(s, 10));
	}

	/// <summary>
	/// In lives mode, 40000 points pays no life but 160000 in total pays two tiers, so lives go 2
	/// to 4. Time gains do nothing there, and the bar stays 0.
	/// </summary>
	[Fact]
	public void LifeTiersPayOnceEachInOrderOnlyInLivesMode_AndTimeGainsOnlyAtIsTimer1()
	{
		ScoreController s = Level("isTimer", 0);
		s.SendMessage("Score", 40000f);
		Assert.Equal("2", s.lifeText.text);
		s.SendMessage("Score", 120000f);
		Assert.Equal("4", s.lifeText.text);
		s.SendMessage("Score", 1000f);
		s.SendMessage("TimeUp", 30f);
		Assert.Equal("4", s.lifeText.text);
		Assert.Equal(0, Bar(s));

		// With tier 1 already paid, reaching 160000 adds only one life.
		s = Level("isTimer", 0, "lifeTier", 1);
		s.SendMessage("Score", 60000f);
		Assert.Equal("2", s.lifeText.text);
		s.SendMessage("Score", 100000f);
		Assert.Equal("3", s.lifeText.text);

		// isTimer 2 pays neither lives nor time: the bar stays 30 * 6 / 60 = 3, yet the countdown
		// still runs down to 2.9.
		s = Level("isTimer", 2, "timer", 30, "lifeTier", 0);
		s.SendMessage("Score", 60000f);
		s.SendMessage("TimeUp", 10f);
		Assert.Equal(2, s.linkToPlayer.lifeNumber);
		Assert.Equal(3f, Bar(s), 3);
		Host.RunSeconds(1);
		Assert.Equal(2.9f, Bar(s), 3);
	}

	/// <summary>
	/// Timer 8 is under both limits, and the result is red, so red is checked first. One warning
	/// has played at 6 seconds and three at 4. TimeUp 500 caps at 120, a full bar, and adds no
	/// warning.
	/// </summary>
	[Fact]
	public void Countdown_BarByMaxTimer_RedBeforeYellow_WarningEveryOtherTickThenEveryTick_TimeUpCapped()
	{
		ScoreController s = Level("timer", 8, "maxTimer", 120, "yellowTimer", 10, "redTimer", 20);
		Assert.Equal(0.4f, Bar(s), 3);
		Assert.Equal(s.energyColorRed, s.energyLine.startColor);
		Host.RunSeconds(2);
		Assert.Equal(1, s.energyLowAudio.plays);
		Host.RunSeconds(2);
		Assert.Equal(3, s.energyLowAudio.plays);
		s.SendMessage("TimeUp", 500f);
		Assert.Equal(6f, Bar(s), 3);
		Assert.Equal(s.energyColorBlue, s.energyLine.startColor);
		Assert.Equal(3, s.energyLowAudio.plays);
	}

	/// <summary>Outro and RestartScript apply the same rules when a run is finished.</summary>
	[Fact]
	public void FinishingARun_CapsTheRunAt3_KeepsTheHighestUnlock_AndFloorsTheCarriedTime()
	{
		// Each case runs once with the outro and once with RestartScript, after Host.Reset.
		foreach (bool outro in new[] { true, false })
		{
			void Finish(params object[] prefs)
			{
				Host.Reset();
				Set(prefs);
				if (outro) BuildOutro(); else Make<RestartScript>("Restart");
				Host.Frame();
			}
			int[] Saved() { return new[] { "Run", "runUnlocked", "timer" }.Select(k => PlayerPrefs.GetInt(k)).ToArray(); }

			// Run 3 stays 3, and a short timer is raised to 20. Run 1 becomes 2 with the timer
			// raised to 30. A run 0 with continued set keeps the higher unlock 3 and a timer of
			// 100, and gets no finishNoContinue.
			Finish("Run", 3, "runUnlocked", 3, "timer", 5);
			Assert.Equal(new[] { 3, 3, 20 }, Saved());
			Assert.Contains("infiniteloop", Achievements());
			Assert.Contains("futuridium", Achievements());
			Finish("Run", 1, "timer", 12);
			Assert.Equal(new[] { 2, 2, 30 }, Saved());
			Finish("Run", 0, "runUnlocked", 3, "timer", 100, "continued", 1);
			Assert.Equal(new[] { 1, 3, 100 }, Saved());
			Assert.Equal(new[] { "finishTheGame", "insane" }, Achievements());
		}
	}

	/// <summary>
	/// With fadeTime 0.5, FadeIn is half done at 0.25 s and turns the overlay renderer off when
	/// done. FadeOutNoDisable leaves the full colour showing, and FadeOut deactivates the object.
	/// </summary>
	[Fact]
	public void FadeReceivers_CameraFadeKeepsOrSwitchesTheOverlay_TextScalePopsInOutAndResets()
	{
		CameraFade fade = Make<CameraFade>("Fade", f =>
		{
			f.gameObject.AddComponent<Renderer>();
			f.fadeColor = new Color(0, 0, 0);
			f.fadeTime = 0.5f;
		});
		Renderer overlay = fade.renderer;
		fade.SendMessage("FadeIn");
		Host.RunSeconds(0.25f);
		Assert.True(overlay.enabled);
		Assert.InRange(overlay.material.color.a, 0.3f, 0.7f);
		Host.RunSeconds(0.35f);
		Assert.False(overlay.enabled);
		Assert.True(fade.gameObject.activeSelf);
		fade.SendMessage("FadeOutNoDisable");
		Host.RunSeconds(0.6f);
		Assert.True(overlay.enabled && fade.gameObject.activeSelf);
		Assert.Equal(new Color(0, 0, 0), overlay.material.color);
		fade.SendMessage("FadeOut");
		Host.RunSeconds(0.6f);
		Assert.False(fade.gameObject.activeSelf);

		TextScale banner = Make<TextScale>("Banner", t => t.transform.localScale = new Vector3(2, 2, 2));
		// Scale pops from under 0.5 back to the original 2 within 0.3 s. ResetScale restores the
		// original scale and stops a running ScaleOut, and a full ScaleOut reaches zero.
		banner.SendMessage("Scale");
		Assert.True(banner.transform.localScale.x < 0.5f);
		Host.RunSeconds(0.3f);
		Assert.Equal(new Vector3(2, 2, 2), banner.transform.localScale);
		banner.SendMessage("ScaleOut");
		Host.RunSeconds(0.1f);
		Assert.InRange(banner.transform.localScale.x, 0.1f, 1.9f);
		banner.SendMessage("ResetScale");
		Assert.Equal(new Vector3(2, 2, 2), banner.transform.localScale);
		Host.RunSeconds(0.3f);
		Assert.Equal(new Vector3(2, 2, 2), banner.transform.localScale);
		banner.SendMessage("ScaleOut");
		Host.RunSeconds(0.3f);
		Assert.Equal(Vector3.zero, banner.transform.localScale);
	}
}
