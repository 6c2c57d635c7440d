/*
 * Fills two text columns, names and scores, with a high-score list from one of three sources: the
 * stored player preferences, the platform social leaderboard, or an online score service reached
 * by a form POST. The public Get*Scores methods pick the source from the platform, the sign-in
 * state and noGC. The social path loads scores and then user names through nested callbacks. The
 * online path starts a coroutine that posts a form, waits for the reply and parses its XML. Every
 * path writes into columnOneText and columnTwoText, and the social loads share usersIDS and
 * gc_leaderboard across calls.
 */
using System;

[System.Serializable]
public class HighScoreTable : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The leaderboard built by the most recent social load; each load replaces it with a new one.
    /// </summary>
    public UnityEngine.SocialPlatforms.ILeaderboard gc_leaderboard;
    public UnityEngine.SocialPlatforms.IUserProfile gc_users;
    /// <summary>
    /// Scratch list of user ids from the last loaded leaderboard, in score order, copied into the
    /// string array passed to Social.LoadUsers.
    /// </summary>
    public UnityScript.Lang.Array usersIDS;
    public UnityEngine.TextMesh columnOneText;
    public UnityEngine.TextMesh columnTwoText;
    public UnityEngine.GUIText titleText;
    public UnityEngine.TextMesh myHighScore;
    public UnityEngine.GUIText cubeKilledPlayer;
    public UnityEngine.GUIText cubeKilledAllTime;
    /// <summary>
    /// When true, each Get*Scores call skips the social leaderboard and the not-online text and
    /// goes to the online service, whatever the platform.
    /// </summary>
    public bool noGC;
    public HighScoreTable()
    {
        // The list exists from construction, so the first load callback can Clear and Push without
        // a null check.
        this.usersIDS = new UnityScript.Lang.Array();
    }

    public virtual void Start()
    {
        // The implicit bool test skips this when no TextMesh is assigned. Key "0HScore" is slot 0
        // of the local table. A missing key reads as 0, which the "#,#" format prints as an empty
        // string, and 12345 prints as 12,345 with a comma group separator.
        if (this.myHighScore)
            this.myHighScore.text = "Your best score: " + UnityEngine.PlayerPrefs.GetInt("0HScore").ToString("#,#");
    }

    /// <summary>
    /// Routing shared by the Get*Scores methods: an authenticated OSX or iOS player reads its own
    /// leaderboard id, an unauthenticated one gets the not-online text, and every other platform or
    /// noGC goes to the online service, which is asked for the level lvl.
    /// </summary>
    public virtual void GetLastWeekScores(string lvl)
    {
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer && UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.GetScoresGameCenter(UnityEngine.SocialPlatforms.TimeScope.Week, UnityEngine.SocialPlatforms.UserScope.Global, "hiscore");
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer && UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.GetScoresGameCenter(UnityEngine.SocialPlatforms.TimeScope.Week, UnityEngine.SocialPlatforms.UserScope.Global, "hiscoreiOS");
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer && !UnityEngine.Social.localUser.authenticated && !this.noGC || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer && !UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.NotOnline(0);
        else
            this.StartCoroutine(this.GetLastWeekScoresScoreoid(lvl));
    }

    /// <summary>
    /// Same routing as GetLastWeekScores, with an all-time scope on the leaderboard and the
    /// all-time request to the online service.
    /// </summary>
    public virtual void GetAllScores(string lvl)
    {
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer && UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.GetScoresGameCenter(UnityEngine.SocialPlatforms.TimeScope.AllTime, UnityEngine.SocialPlatforms.UserScope.Global, "hiscore");
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer && UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.GetScoresGameCenter(UnityEngine.SocialPlatforms.TimeScope.AllTime, UnityEngine.SocialPlatforms.UserScope.Global, "hiscoreiOS");
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer && !UnityEngine.Social.localUser.authenticated && !this.noGC || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer && !UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.NotOnline(0);
        else
            this.StartCoroutine(this.GetAllScoresScoreoid(lvl));
    }

    /// <summary>
    /// Same routing with a today scope; the online request covers a one-day window.
    /// </summary>
    public virtual void GetTodayScores(string lvl)
    {
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer && UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.GetScoresGameCenter(UnityEngine.SocialPlatforms.TimeScope.Today, UnityEngine.SocialPlatforms.UserScope.Global, "hiscore");
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer && UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.GetScoresGameCenter(UnityEngine.SocialPlatforms.TimeScope.Today, UnityEngine.SocialPlatforms.UserScope.Global, "hiscoreiOS");
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer && !UnityEngine.Social.localUser.authenticated && !this.noGC || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer && !UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.NotOnline(0);
        else
            this.StartCoroutine(this.GetTodayScoresScoreoid(lvl));
    }

    /// <summary>
    /// Same routing, but the social leaderboard is read friends-only over all time.
    /// </summary>
    public virtual void GetFriendScores(string lvl)
    {
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer && UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.GetScoresGameCenter(UnityEngine.SocialPlatforms.TimeScope.AllTime, UnityEngine.SocialPlatforms.UserScope.FriendsOnly, "hiscore");
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer && UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.GetScoresGameCenter(UnityEngine.SocialPlatforms.TimeScope.AllTime, UnityEngine.SocialPlatforms.UserScope.FriendsOnly, "hiscoreiOS");
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer && !UnityEngine.Social.localUser.authenticated && !this.noGC || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer && !UnityEngine.Social.localUser.authenticated && !this.noGC)
            this.NotOnline(0);
        else
            this.StartCoroutine(this.GetLastWeekScoresScoreoid(lvl));
    }

    public virtual void GetLocalScores()
    {
        // Both columns are emptied first, and the loop then builds each column's full text so it
        // is assigned once.
        this.columnOneText.text = String.Empty;
        this.columnTwoText.text = String.Empty;
        // Both start null; in C#, concatenating null acts as an empty string, so the first line
        // needs no special case.
        System.String names = null;
        System.String points = null;
        // Reads the 20 stored slots, keys "0HScore" to "19HScore" and the matching "HScoreName"
        // keys, one line per slot. The columns therefore always get 20 lines. An unset score gives
        // an empty line, because 0 formats as nothing, and an unset name reads as an empty string.
        for (int i = 0; i < 20; i++)
        {
            System.Int32 score = UnityEngine.PlayerPrefs.GetInt(i + "HScore");
            points = points + score.ToString("#,#") + "\n";
            names = names + UnityEngine.PlayerPrefs.GetString(i + "HScoreName") + "\n";
        }
        this.columnOneText.text = names;
        this.columnTwoText.text = points;
    }

    public virtual void NotOnline(int val)
    {
        // Code 0 asks the player to get online and sign in, and code 1 only to get online. Any
        // other value leaves both columns unchanged.
        if (val == 0)
        {
            this.columnOneText.text = "guru\nmeditation";
            this.columnTwoText.text = "get online\nand log\ninto GameCenter";
        }
        else if (val == 1)
        {
            this.columnOneText.text = "guru\nmeditation";
            this.columnTwoText.text = "get online\nfor the scores";
        }
    }

    public virtual void GetScoresGameCenter(UnityEngine.SocialPlatforms.TimeScope scope, UnityEngine.SocialPlatforms.UserScope usrScope, string leaderId)
    {
        // These locals are captured by the callbacks below, which set them after this method has
        // returned.
        System.String names = null;
        System.String scores = null;
        System.Int32 total = 0;
        // These placeholders stay until LoadScores calls back.
        this.columnOneText.text = "Loading";
        this.columnTwoText.text = "Score";
        this.gc_leaderboard = UnityEngine.Social.CreateLeaderboard();
        this.gc_leaderboard.id = leaderId;
        // Asks for ranks 1 to 20 only, the same row count as the local table and the online limit.
        this.gc_leaderboard.range = new UnityEngine.SocialPlatforms.Range(1, 20);
        this.gc_leaderboard.timeScope = scope;
        this.gc_leaderboard.userScope = usrScope;
        // The callback keeps its own leaderboard, as another table may replace gc_leaderboard
        // before it runs.
        UnityEngine.SocialPlatforms.ILeaderboard leaderboard = this.gc_leaderboard;
        leaderboard.LoadScores(delegate (System.Boolean loaded)
        {
            // When loaded is false, the else branch replaces both columns with an error text, and
            // no user names are requested.
            if (loaded)
            {
                // usersIDS is shared by all calls. It is cleared in the callback, which fills and
                // copies it without a break, so the ids from another table do not join this one.
                this.usersIDS.Clear();
                this.columnOneText.text = "Loading Scores";
                // total sizes the id array built below.
                total = leaderboard.scores.Length;
                scores = String.Empty;
                foreach (UnityEngine.SocialPlatforms.IScore score in leaderboard.scores)
                {
                    // formattedValue is the platform's display text for each score, one line per
                    // entry.
                    scores = scores + score.formattedValue + "\n";
                    this.usersIDS.Push(score.userID);
                }
                this.columnTwoText.text = scores;
                System.String[] users = new System.String[total];
                // usersIDS was cleared above and got exactly one id per score, so its length
                // equals total and the copy fills users. For example, 3 scores fill users[0],
                // users[1] and users[2] in the order the scores came.
                for (int i = 0; i < this.usersIDS.length; i++)
                {
                    users[i] = (System.String)this.usersIDS[i];
                }
                // Names come in a second, nested callback. Until it runs, only the score column
                // holds real data.
                UnityEngine.Social.LoadUsers(users, delegate (UnityEngine.SocialPlatforms.IUserProfile[] profiles)
                {
                    this.columnOneText.text = "Names loaded";
                    names = String.Empty;
                    // Names are joined one per line, in the order the profiles come back.
                    foreach (UnityEngine.SocialPlatforms.IUserProfile entry in profiles)
                        names = names + entry.userName + "\n";
                    this.columnOneText.text = "Names loaded";
                    this.columnOneText.text = names;
                });
                this.columnOneText.text = names;
                this.columnTwoText.text = scores;
            }
            else
            {
                // Both columns are overwritten, so a failed load never leaves the Loading
                // placeholders showing.
                this.columnOneText.text = "an error has occurred";
                this.columnTwoText.text = "you need to be online and log into GameCenter";
            }
        });
    }

    /// <summary>
    /// An older weekly-only version of GetScoresGameCenter. It sets no range.
    /// </summary>
    public virtual void GetLastWeekScoresGameCenter(System.String lvl)
    {
        System.String names = null;
        System.String scores = null;
        System.Int32 total = 0;
        this.columnOneText.text = "Loading";
        this.columnTwoText.text = "Score";
        this.gc_leaderboard = UnityEngine.Social.CreateLeaderboard();
        this.gc_leaderboard.id = "hiscore";
        this.gc_leaderboard.timeScope = UnityEngine.SocialPlatforms.TimeScope.Week;
        UnityEngine.SocialPlatforms.ILeaderboard leaderboard = this.gc_leaderboard;
        leaderboard.LoadScores(delegate (System.Boolean loaded)
        {
            // Returns early on failure, so everything after this point runs only with loaded
            // scores.
            if (!loaded)
            {
                this.columnOneText.text = "an error has occurred";
                this.columnTwoText.text = "you need to be online and log into GameCenter";
                return;
            }
            this.usersIDS.Clear();
            this.columnOneText.text = "Loading Scores";
            total = leaderboard.scores.Length;
            foreach (UnityEngine.SocialPlatforms.IScore score in leaderboard.scores)
            {
                // scores starts null, and the first concatenation treats it as empty.
                scores = scores + score.formattedValue + "\n";
                this.usersIDS.Push(score.userID);
            }
            this.columnTwoText.text = scores;
            System.String[] users = new System.String[total];
            // The length matches total for the same reason as in GetScoresGameCenter: the list was
            // cleared and filled once per score.
            for (int i = 0; i < this.usersIDS.length; i++)
            {
                users[i] = (System.String)this.usersIDS[i];
            }
            // The first id shows until the names arrive; an empty leaderboard has none.
            if (total > 0)
                this.columnOneText.text = users[0];
            UnityEngine.Social.LoadUsers(users, delegate (UnityEngine.SocialPlatforms.IUserProfile[] profiles)
            {
                this.columnOneText.text = "Names loaded";
                foreach (UnityEngine.SocialPlatforms.IUserProfile entry in profiles)
                    names = names + entry.userName + "\n";
                this.columnOneText.text = "Names loaded";
                this.columnOneText.text = names;
            });
        });
    }

    public virtual System.Collections.IEnumerator GetLastWeekScoresScoreoid(System.String lvl)
    {
        // The title is optional and is set only when one is assigned.
        if (this.titleText)
            this.titleText.text = "High Scores - Last week";
        // The placeholders show while the request is in flight.
        this.columnOneText.text = "Loading";
        this.columnTwoText.text = "Score";
        System.String url = "https://www.scoreoid.com/api/getBestScores";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        System.Int32 numberLevel;
        // A non-numeric or empty lvl fails TryParse and leaves numberLevel at 0, the same as "0".
        // In both cases the difficulty field is left out below.
        System.Int32.TryParse(lvl, out numberLevel);
        // The window runs from the date 7 days back to today. Only the yyyy-MM-dd part of each is
        // sent, so the time of day is dropped.
        System.DateTime oldDate = System.DateTime.Now.AddDays(-7);
        form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
        form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
        form.AddField("response", "xml");
        form.AddField("order_by", "score");
        form.AddField("order", "desc");
        // Asks for at most 20 entries, ordered by score from the highest down.
        form.AddField("limit", "20");
        form.AddField("end_date", System.DateTime.Now.ToString("yyyy-MM-dd"));
        form.AddField("start_date", oldDate.ToString("yyyy-MM-dd"));
        if (numberLevel != 0)
            form.AddField("difficulty", numberLevel);
        UnityEngine.WWW www = new UnityEngine.WWW(url, form);
        // The coroutine pauses here until the request completes, so it must run through
        // StartCoroutine, as the Get*Scores methods do.
        yield return www;
        if (www.error == null)
        {
            UnityEngine.Debug.Log("request completed!: " + www.data);
        }
        else
        {
            UnityEngine.Debug.Log("WWW Error: " + www.error);
        }
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(www.text);
        System.String textNames = null;
        // Each player element under the first scores element gives one line holding its username
        // attribute.
        foreach (XMLNode player in node.GetNodeList("scores>0>player"))
        {
            textNames = textNames + player.GetValue("@username") + "\n";
        }
        this.columnOneText.text = textNames;
        System.String textScores = null;
        System.Int32 i = 0;
        // The second pass reads scores by position, player>i, from the root node instead of from
        // the loop's player node. Because of this it needs the same order as the name pass so
        // each score stays on the line of its name.
        foreach (XMLNode player in node.GetNodeList("scores>0>player"))
        {
            UnityEngine.Debug.Log(i.ToString("#,#"));
            // For i = 2 the path is scores>0>player>2>score>0>@score: the score attribute of the
            // first score element of the third player.
            textScores = textScores + node.GetValue("scores>0>player>" + i + ">score>0>@score") + "\n";
            i = i + 1;
        }
        this.columnTwoText.text = textScores;
        UnityEngine.Debug.Log(System.DateTime.Now.ToString("yyyy-MM-dd"));
        UnityEngine.Debug.Log(oldDate.ToString("yyyy-MM-dd"));
    }

    /// <summary>
    /// Same as GetLastWeekScoresScoreoid with a one-day window, yesterday to today.
    /// </summary>
    public virtual System.Collections.IEnumerator GetTodayScoresScoreoid(System.String lvl)
    {
        if (this.titleText)
            this.titleText.text = "High Scores - Today";
        this.columnOneText.text = "Loading";
        this.columnTwoText.text = "Score";
        System.String url = "https://www.scoreoid.com/api/getBestScores";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        System.Int32 numberLevel;
        System.Int32.TryParse(lvl, out numberLevel);
        // One day back, so the window spans yesterday's date and today's date.
        System.DateTime oldDate = System.DateTime.Now.AddDays(-1);
        form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
        form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
        form.AddField("response", "xml");
        form.AddField("order_by", "score");
        form.AddField("order", "desc");
        form.AddField("limit", "20");
        form.AddField("end_date", System.DateTime.Now.ToString("yyyy-MM-dd"));
        form.AddField("start_date", oldDate.ToString("yyyy-MM-dd"));
        if (numberLevel != 0)
            form.AddField("difficulty", numberLevel);
        UnityEngine.WWW www = new UnityEngine.WWW(url, form);
        yield return www;
        if (www.error == null)
        {
            UnityEngine.Debug.Log("request completed!: " + www.data);
        }
        else
        {
            UnityEngine.Debug.Log("WWW Error: " + www.error);
        }
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(www.text);
        System.String textNames = null;
        // Names come from the player elements, as in the weekly method.
        foreach (XMLNode player in node.GetNodeList("scores>0>player"))
        {
            textNames = textNames + player.GetValue("@username") + "\n";
        }
        this.columnOneText.text = textNames;
        System.String textScores = null;
        System.Int32 i = 0;
        // The scores are read by position from the root, as in the weekly method, so both passes
        // must walk the same player list.
        foreach (XMLNode player in node.GetNodeList("scores>0>player"))
        {
            UnityEngine.Debug.Log(i.ToString("#,#"));
            textScores = textScores + node.GetValue("scores>0>player>" + i + ">score>0>@score") + "\n";
            i = i + 1;
        }
        this.columnTwoText.text = textScores;
        UnityEngine.Debug.Log(System.DateTime.Now.ToString("yyyy-MM-dd"));
        UnityEngine.Debug.Log(oldDate.ToString("yyyy-MM-dd"));
    }

    /// <summary>
    /// Sends no date fields, so the request has no date window; the other fields match the weekly
    /// request.
    /// </summary>
    public virtual System.Collections.IEnumerator GetAllScoresScoreoid(System.String lvl)
    {
        if (this.titleText)
            this.titleText.text = "High Scores - All time";
        this.columnOneText.text = "Loading";
        this.columnTwoText.text = "Score";
        System.String url = "https://www.scoreoid.com/api/getBestScores";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        System.Int32 numberLevel;
        System.Int32.TryParse(lvl, out numberLevel);
        form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
        form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
        form.AddField("response", "xml");
        form.AddField("order_by", "score");
        form.AddField("order", "desc");
        form.AddField("limit", "20");
        // A zero or unparsable lvl leaves out the difficulty field, as in the dated requests.
        if (numberLevel != 0)
            form.AddField("difficulty", numberLevel);
        UnityEngine.WWW www = new UnityEngine.WWW(url, form);
        yield return www;
        if (www.error == null)
        {
            UnityEngine.Debug.Log("request completed!: " + www.data);
        }
        else
        {
            UnityEngine.Debug.Log("WWW Error: " + www.error);
        }
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(www.text);
        System.String textNames = null;
        foreach (XMLNode player in node.GetNodeList("scores>0>player"))
        {
            textNames = textNames + player.GetValue("@username") + "\n";
        }
        this.columnOneText.text = textNames;
        System.String textScores = null;
        System.Int32 i = 0;
        foreach (XMLNode player in node.GetNodeList("scores>0>player"))
        {
            UnityEngine.Debug.Log(i.ToString());
            // Each pass reads the i-th player's first score attribute, which keeps every score on
            // the line of its name.
            textScores = textScores + node.GetValue("scores>0>player>" + i + ">score>0>@score") + "\n";
            i = i + 1;
        }
        this.columnTwoText.text = textScores;
    }

    /// <summary>
    /// Lists one player's scores: the name column shows pname once, and the score column gets one
    /// line for each score element under the first scores element.
    /// </summary>
    public virtual System.Collections.IEnumerator GetPlayerScores(System.String pname)
    {
        if (this.titleText)
            this.titleText.text = "High Scores - Player";
        this.columnOneText.text = "Loading";
        this.columnTwoText.text = "Score";
        System.String url = "https://www.scoreoid.com/api/getPlayerScores";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
        form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
        form.AddField("response", "xml");
        // No order or limit fields are sent, so the lines keep the order of the reply and there is
        // no cap of 20.
        form.AddField("username", pname);
        UnityEngine.WWW www = new UnityEngine.WWW(url, form);
        yield return www;
        if (www.error == null)
        {
            UnityEngine.Debug.Log("request completed!: " + www.data);
        }
        else
        {
            UnityEngine.Debug.Log("WWW Error: " + www.error);
        }
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(www.text);
        System.String textScores = null;
        foreach (XMLNode score in node.GetNodeList("scores>0>score"))
        {
            textScores = textScores + score.GetValue("@score") + "\n";
        }
        // The name is set after parsing, so the Loading text stays until the reply arrives.
        this.columnOneText.text = pname;
        this.columnTwoText.text = textScores;
    }

    /// <summary>
    /// Asks for the player's "kills" field, the one CreatePlayer's CubeKillUpdate writes, and shows
    /// it in cubeKilledPlayer.
    /// </summary>
    public virtual System.Collections.IEnumerator GetCubeKilled(System.String pname)
    {
        System.String url = "https://www.scoreoid.com/api/getPlayerField";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
        form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
        form.AddField("response", "xml");
        // The player is picked by username, the same key that GetPlayerScores uses.
        form.AddField("username", pname);
        form.AddField("field", "kills");
        UnityEngine.WWW www = new UnityEngine.WWW(url, form);
        yield return www;
        if (www.error == null)
        {
            UnityEngine.Debug.Log("request completed!: " + www.data);
        }
        else
        {
            UnityEngine.Debug.Log("WWW Error: " + www.error);
        }
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(www.text);
        // cubeKilledPlayer is used without a check, so it must be assigned before this coroutine
        // resumes.
        this.cubeKilledPlayer.text = node.GetValue("kills>0>_text");
    }

    public virtual void EraseAll()
    {
        // Unlike the coroutines, this does not check titleText, so it needs one assigned. All
        // three texts go blank rather than to a placeholder.
        this.titleText.text = String.Empty;
        this.columnOneText.text = String.Empty;
        this.columnTwoText.text = String.Empty;
    }
}
