/*
 * Tests the high score table, the score panel and the notification component against a fake score
 * server started for each test, whose address replaces Host.WwwBase. Seed saves players and scores
 * through the panel's own coroutines and moves the server clock back first, so each score carries
 * its own age. Each check reads the table's title and two columns joined by "|" and compares them
 * with an exact string. Dispose stops the server, and the last test stops it early so that every
 * request fails.
 */
using System;
using System.Linq;
using Scoreoid;
using UnityEngine;
using Xunit;

public class OnlineTests : EngineTest, IDisposable
{
	/// <summary>
	/// Expected Shown text when an online table is asked for on Mac or iPhone before Game Center
	/// sign-in: an empty title, then a two-line first column and a three-line second column.
	/// </summary>
	const string NotOnline = "|guru\nmeditation|get online\nand log\ninto GameCenter";
	/// <summary>
	/// The text given here is what the server answers to a notification request; J22 expects it as
	/// the last log line.
	/// </summary>
	readonly ScoreoidServer server = new ScoreoidServer("Double cubes this weekend");
	/// <summary>
	/// Made on the first Seed call of a test and reused for every later seed in that test.
	/// </summary>
	CreatePlayer seeder;

	/// <summary>
	/// xUnit builds a new instance for every fact, so each test starts its own server and points
	/// Host at it.
	/// </summary>
	public OnlineTests() { Host.WwwBase = server.Start(); }

	public void Dispose() { server.Dispose(); }

	/// <summary>A score saved through the panel's own requests, created that many days ago.</summary>
	void Seed(string name, int score, int level = 1, int daysAgo = 0)
	{
		// The captured daysAgo shifts the server's "now" back, so with daysAgo 3 the score is
		// stored as three days old; the clock stays shifted until the next Seed.
		server.Clock = () => DateTime.Now.AddDays(-daysAgo);
		// Disabled so only the two coroutines run, not the panel's own frame or GUI code.
		seeder ??= Make<CreatePlayer>("Seeder", p => p.enabled = false);
		seeder.playerName = name;
		seeder.playerPassword = "pw";
		seeder.scoreString = score.ToString();
		seeder.levelString = level.ToString();
		// The player is created before the score because the score request is made for that
		// player.
		seeder.StartCoroutine(seeder.ScoreoidCreatePlayer());
		seeder.StartCoroutine(seeder.CreateScore());
	}

	/// <summary>
	/// Gives the table fresh text components so a request can be shown without loading the menu
	/// scene.
	/// </summary>
	static HighScoreTable Table() => Make<HighScoreTable>("HighScores", t =>
	{
		t.columnOneText = new GameObject("Names").AddComponent<TextMesh>();
		t.columnTwoText = new GameObject("Scores").AddComponent<TextMesh>();
		t.titleText = new GameObject("Title").AddComponent<GUIText>();
		t.cubeKilledPlayer = new GameObject("Kills").AddComponent<GUIText>();
	});

	/// <summary>
	/// For example "High Scores - Today|ann\n|300\n": the title, the names column, then the scores
	/// column.
	/// </summary>
	static string Shown(HighScoreTable t) => t.titleText.text + "|" + t.columnOneText.text + "|" + t.columnTwoText.text;

	static string Run(HighScoreTable t, Action request)
	{
		// Clearing first ensures that text left by an earlier request cannot satisfy the next
		// assertion; one frame is enough for the fake server's answer.
		t.EraseAll();
		request();
		Host.Frame();
		return Shown(t);
	}

	/// <summary>Presses an entry of the menu's 3D score menu, as its joystick does.</summary>
	static void Press(string entry)
	{
		GameObject.Find(entry).SendMessage("Pressed");
		Host.Frame();
	}

	static void Type(int field, string text)
	{
		Assert.True(Host.Type(field, text));
		Host.Frame();
	}

	static void Click(string label)
	{
		Assert.True(Host.Click(label), label);
		Host.RunFrames(2);
	}

	/// <summary>
	/// Seeds ann at 100 and 300, bob three days ago and cid thirty days ago at level 2; the
	/// all-time table lists one row per player at that player's best score, so ann appears once
	/// with 300.
	/// </summary>
	[Fact]
	public void J10_OnlineLeaderboards_MenuEntriesShowTheServiceTables()
	{
		Seed("ann", 100);
		Seed("ann", 300);
		Seed("bob", 500, daysAgo: 3);
		Seed("cid", 900, 2, daysAgo: 30);
		PlayerPrefs.SetString("playerName", "ann");
		StartScript menu = Scenes.Menu();
		HighScoreTable t = menu.linkToHighScoreTable;
		Host.Frame();

		Press("Online scores");
		Assert.Equal("High Scores - All time|cid\nbob\nann\n|900\n500\n300\n", Shown(t));
		// The week window drops cid, who is 30 days old, and the today window drops bob, who is 3
		// days old.
		Press("Last week");
		Assert.Equal("High Scores - Last week|bob\nann\n|500\n300\n", Shown(t));
		Press("Today");
		Assert.Equal("High Scores - Today|ann\n|300\n", Shown(t));

		// Turning the leaderboard on shows the GUI buttons that the next clicks press; the player
		// table puts the name once and lists ann's two scores highest first.
		menu.leaderboard = true;
		Host.Frame();
		Click("Player Scores");
		Assert.Equal("High Scores - Player|ann|300\n100\n", Shown(t));
		// Back leaves all three fields empty.
		Click("Back");
		Assert.Equal("||", Shown(t));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Text fields 0 to 2 hold name, password and email, 6 holds the level, 7 the score and 9 the
	/// cube-kill count.
	/// </summary>
	[Fact]
	public void J22_ScoreServicePanel_RunsEachRequestForTheTypedPlayerAndLevel()
	{
		HighScoreTable t = Table();
		Make<CreatePlayer>("ScorePanel", p => p.linkToHighScoreTable = t);
		Host.Frame();
		Type(0, "ann");
		Type(1, "secret");
		Type(2, "ann@mail.example");
		Click("Create Player");
		Click("Login");
		Assert.Contains("request completed!: <player username=\"ann\" email=\"ann@mail.example\" />", Host.Log);
		Assert.Contains("f5d5b819eb96d98ef88b9c34e4042f4d", Host.Log);

		Type(6, "1");
		Type(7, "900");
		Click("Create Score");
		// The second score is saved for level 2, so the later table requests, which use the typed
		// level, show only 500, while the player table shows both scores.
		Type(6, "2");
		Type(7, "500");
		Click("Create Score");
		Type(9, "42");
		Click("CubeKill Update");
		Click("Get cube killed");
		Assert.Equal("42", t.cubeKilledPlayer.text);
		Click("Get leaderboard");
		Assert.Equal("High Scores - All time|ann\n|500\n", Shown(t));
		Click("Get only last week");
		Assert.Equal("High Scores - Last week|ann\n|500\n", Shown(t));
		Click("Get player scores");
		Assert.Equal("High Scores - Player|ann|500\n900\n", Shown(t));

		// After two frames the notification component has logged the server's text.
		Make<GetNotification>("Notification");
		Host.RunFrames(2);
		Assert.Equal("Double cubes this weekend", Host.Log.Last());
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The foreach leaves the platform on iPhone, so the week request after sign-in reads the
	/// "hiscoreiOS" board: 700 and 400, with "Player" as the name and no title.
	/// </summary>
	[Fact]
	public void OnlineTables_OnMacOrIphone_AskForSignInThenComeFromGameCenter()
	{
		Seed("ann", 300);
		StartScript menu = Scenes.Menu();
		HighScoreTable t = menu.linkToHighScoreTable;
		Host.Frame();
		foreach (RuntimePlatform platform in new[] { RuntimePlatform.OSXPlayer, RuntimePlatform.IPhonePlayer })
		{
			Host.Platform = platform;
			Press("Local scores");
			Press("Today");
			Assert.Equal(NotOnline, Shown(t));
		}

		menu.SendMessage("AuthGameCenter", 0);
		t.GetLastWeekScoresGameCenter("0");
		Assert.Equal("||", Shown(t));
		Social.ReportScore(400, "hiscoreiOS", ok => { });
		Social.ReportScore(700, "hiscoreiOS", ok => { });
		Social.ReportScore(900, "hiscore", ok => { });
		Press("Last week");
		Assert.Equal("|Player\nPlayer\n|700\n400\n", Shown(t));
		// On Mac the all-time request reads the "hiscore" board instead; setting noGC sends it
		// back to the score service.
		Host.Platform = RuntimePlatform.OSXPlayer;
		Press("Online scores");
		Assert.Equal("|Player\n|900\n", Shown(t));
		t.noGC = true;
		Press("Online scores");
		Assert.Equal("High Scores - All time|ann\n|300\n", Shown(t));
	}

	/// <summary>
	/// With level "1", the week window keeps cid at 7 days and drops dan at 8, the today window
	/// keeps bob at one day old, friend scores match the week table, and level "0" adds eve from
	/// level 3.
	/// </summary>
	[Fact]
	public void DateWindowAndLevel_ChooseTheScoresShown()
	{
		Seed("ann", 100);
		Seed("bob", 200, daysAgo: 1);
		Seed("cid", 300, daysAgo: 7);
		Seed("dan", 400, daysAgo: 8);
		Seed("eve", 50, 3);
		HighScoreTable t = Table();
		Assert.Equal("High Scores - All time|dan\ncid\nbob\nann\n|400\n300\n200\n100\n", Run(t, () => t.GetAllScores("1")));
		Assert.Equal("High Scores - Last week|cid\nbob\nann\n|300\n200\n100\n", Run(t, () => t.GetLastWeekScores("1")));
		Assert.Equal("High Scores - Last week|cid\nbob\nann\n|300\n200\n100\n", Run(t, () => t.GetFriendScores("1")));
		Assert.Equal("High Scores - Today|bob\nann\n|200\n100\n", Run(t, () => t.GetTodayScores("1")));
		Assert.Equal("High Scores - Today|eve\n|50\n", Run(t, () => t.GetTodayScores("3")));
		Assert.Equal("High Scores - All time|dan\ncid\nbob\nann\neve\n|400\n300\n200\n100\n50\n", Run(t, () => t.GetAllScores("0")));
	}

	/// <summary>
	/// Each player p1 to p22 scores i*10. p1 then reaches 1000, and p22's later 5 does not replace
	/// its 220. The list is p1 followed by p22 down to p4, 1 + 19 = 20 rows, so p2 and p3 fall off.
	/// </summary>
	[Fact]
	public void BestScores_OnePerPlayer_HighestFirst_AtMostTwenty()
	{
		for (int i = 1; i <= 22; i++) Seed("p" + i, i * 10);
		Seed("p1", 1000);
		Seed("p22", 5);
		HighScoreTable t = Table();
		int[] shown = new[] { 1 }.Concat(Enumerable.Range(4, 19).Reverse()).ToArray();
		string names = string.Concat(shown.Select(i => "p" + i + "\n"));
		string scores = string.Concat(shown.Select(i => (i == 1 ? 1000 : i * 10) + "\n"));
		Assert.Equal("High Scores - All time|" + names + "|" + scores, Run(t, () => t.GetAllScores("0")));
	}

	/// <summary>
	/// Both logins fail, first on a wrong password and then on an unknown name. The score for zed
	/// gets "Player not found", so its 999 never reaches the all-time table.
	/// </summary>
	[Fact]
	public void ErrorAnswers_WrongPasswordOrUnknownPlayer_AreReadAsReplies()
	{
		Seed("ann", 300);
		HighScoreTable t = Table();
		CreatePlayer p = Make<CreatePlayer>("Panel", c => c.enabled = false);
		p.playerName = "ann";
		p.playerPassword = "bad";
		p.StartCoroutine(p.Login());
		p.playerName = "zed";
		p.scoreString = "999";
		p.StartCoroutine(p.Login());
		p.StartCoroutine(p.CreateScore());
		Host.Frame();
		Assert.Equal(2, Host.Log.Count(l => l == "request completed!: <error>Invalid username and password</error>"));
		Assert.Contains("0c04e2692d3027922abad85a434d8137", Host.Log);
		Assert.Contains("request completed!: <error>Player not found</error>", Host.Log);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("WWW Error"));

		Assert.Equal("High Scores - All time|ann\n|300\n", Run(t, () => t.GetAllScores("0")));
		// An unknown player gives an empty score column, and the cube-kill text stays null rather
		// than showing an error reply.
		Assert.Equal("High Scores - Player|zed|", Run(t, () => t.StartCoroutine(t.GetPlayerScores("zed"))));
		t.StartCoroutine(t.GetCubeKilled("ann"));
		Host.Frame();
		Assert.Null(t.cubeKilledPlayer.text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FailedRequests_LeaveEmptyColumnsAndThrowNothing()
	{
		HighScoreTable t = Table();
		server.Dispose();
		foreach (string address in new[] { Host.WwwBase, null })
		{
			Host.WwwBase = address;
			Assert.Equal("High Scores - Last week||", Run(t, () => t.GetLastWeekScores("0")));
			Assert.Equal("High Scores - Player|ann|", Run(t, () => t.StartCoroutine(t.GetPlayerScores("ann"))));
			t.StartCoroutine(t.GetCubeKilled("ann"));
			Host.Frame();
			Assert.Null(t.cubeKilledPlayer.text);
		}
		Assert.Contains("WWW Error: Couldn't resolve host name www.scoreoid.com", Host.Log);
		Assert.Empty(Host.Errors);
	}
}
