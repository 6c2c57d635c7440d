// Stand-in of the Scoreoid online score service that the game's scripts post to: an in-memory HTTP server on loopback.
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace Scoreoid;

public class ScoreoidServer : IDisposable
{
    class Player
    {
        public string Password, Email;
        public Dictionary<string, string> Fields = new();
    }

    record Score(string Username, int Value, int Difficulty, DateTime Created);

    class ApiError(string message) : Exception(message);

    readonly string[] notifications;
    readonly Dictionary<string, Player> players = new();
    readonly List<Score> scores = new();
    HttpListener listener;

    public ScoreoidServer(params string[] notifications) => this.notifications = notifications ?? [];

    public string BaseAddress { get; private set; }

    /// <summary>The time stamped on created scores.</summary>
    public Func<DateTime> Clock { get; set; } = () => DateTime.Now;

    /// <summary>Starts listening on 127.0.0.1 (port 0: a free one) and returns the base address.</summary>
    public string Start(int port = 0)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        BaseAddress = $"http://127.0.0.1:{port}";
        var started = new HttpListener();
        started.Prefixes.Add(BaseAddress + "/");
        started.Start();
        listener = started;
        new Thread(() => Serve(started)) { IsBackground = true, Name = "Scoreoid stand-in" }.Start();
        return BaseAddress;
    }

    public void Dispose() => listener?.Close();

    void Serve(HttpListener server)
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = server.GetContext(); }
            catch (Exception e) when (e is HttpListenerException or ObjectDisposedException or InvalidOperationException) { return; }
            Handle(context);
        }
    }

    void Handle(HttpListenerContext context)
    {
        XElement answer;
        try
        {
            using var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding ?? Encoding.UTF8);
            var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
            var path = context.Request.Url.AbsolutePath;
            if (!path.StartsWith("/api/"))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            answer = Dispatch(path.Substring("/api/".Length).Trim('/'), form);
        }
        catch (Exception e)
        {
            answer = Error(e.Message);
        }
        try
        {
            var bytes = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = 200;
            context.Response.ContentType = "text/xml";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
        catch (Exception e) when (e is HttpListenerException or IOException or ObjectDisposedException)
        {
            // The client went away or the server is stopping.
        }
    }

    /// <summary>
    /// Methods are told apart only by the path after /api/. api_key and game_id are never read, and
    /// answers are always XML, whereas the Scoreoid API requires both keys and answers in XML or
    /// JSON as its response field asks.
    /// </summary>
    XElement Dispatch(string method, NameValueCollection form) => method switch
    {
        "createPlayer" => CreatePlayer(form),
        "getPlayer" => GetPlayer(form),
        "createScore" => CreateScore(form),
        "updatePlayerField" => UpdatePlayerField(form),
        "getPlayerField" => GetPlayerField(form),
        "getBestScores" => GetBestScores(form),
        "getPlayerScores" => GetPlayerScores(form),
        "getNotification" => new XElement("notifications",
            notifications.Select(n => new XElement("game_notification", new XElement("content", n)))),
        _ => Error("Unknown method"),
    };

    XElement CreatePlayer(NameValueCollection form)
    {
        string username = Required(form, "username"), password = Required(form, "password");
        if (players.ContainsKey(username)) return Error("Player already exists");
        players[username] = new Player { Password = password, Email = form["email"] ?? "" };
        return Success("The player has been created");
    }

    XElement GetPlayer(NameValueCollection form)
    {
        string username = Required(form, "username"), password = Required(form, "password");
        if (!players.TryGetValue(username, out var player) || player.Password != password)
            return Error("Invalid username and password");
        return new XElement("player", new XAttribute("username", username), new XAttribute("email", player.Email));
    }

    XElement CreateScore(NameValueCollection form)
    {
        string username = Required(form, "username"), scoreText = Required(form, "score");
        FindPlayer(username);
        if (ParseInt(scoreText) is not int score) return Error("Invalid score");
        scores.Add(new Score(username, score, ParseInt(form["difficulty"]) ?? 0, Clock()));
        return Success("The score has been saved");
    }

    XElement UpdatePlayerField(NameValueCollection form)
    {
        string username = Required(form, "username"), field = Required(form, "field"), value = Required(form, "value");
        FindPlayer(username).Fields[field] = value;
        return Success("The field has been updated");
    }

    XElement GetPlayerField(NameValueCollection form)
    {
        string username = Required(form, "username"), field = Required(form, "field");
        if (!FindPlayer(username).Fields.TryGetValue(field, out var value)) return Error("Field not found");
        try { XmlConvert.VerifyNCName(field); }
        catch (XmlException) { return Error("Invalid field name"); }
        return new XElement(field, value);
    }

    XElement GetBestScores(NameValueCollection form)
    {
        DateTime? from = ParseDate(form["start_date"]), to = ParseDate(form["end_date"]);
        int? difficulty = ParseInt(form["difficulty"]);
        int limit = ParseInt(form["limit"]) is int n && n >= 0 ? n : int.MaxValue;
        var best = scores
            .Where(s => (from == null || s.Created.Date >= from) && (to == null || s.Created.Date <= to))
            .Where(s => difficulty == null || s.Difficulty == difficulty)
            .GroupBy(s => s.Username)
            .Select(g => g.OrderByDescending(s => s.Value).ThenBy(s => s.Created).First());
        var ordered = string.Equals(form["order"], "asc", StringComparison.OrdinalIgnoreCase)
            ? best.OrderBy(s => s.Value)
            : best.OrderByDescending(s => s.Value);
        return new XElement("scores", ordered.ThenBy(s => s.Username, StringComparer.Ordinal).Take(limit)
            .Select(s => new XElement("player", new XAttribute("username", s.Username), ScoreElement(s))));
    }

    XElement GetPlayerScores(NameValueCollection form)
    {
        string username = Required(form, "username");
        FindPlayer(username);
        int? difficulty = ParseInt(form["difficulty"]);
        var mine = scores.Where(s => s.Username == username && (difficulty == null || s.Difficulty == difficulty));
        // Newest first; among equal times, the last saved first (OrderBy is stable).
        return new XElement("scores", mine.Reverse().OrderByDescending(s => s.Created).Select(ScoreElement));
    }

    Player FindPlayer(string username) =>
        players.TryGetValue(username, out var player) ? player : throw new ApiError("Player not found");

    static string Required(NameValueCollection form, string name) =>
        string.IsNullOrEmpty(form[name]) ? throw new ApiError("Missing field: " + name) : form[name];

    static int? ParseInt(string text) =>
        int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : null;

    static DateTime? ParseDate(string text) =>
        DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;

    static XElement ScoreElement(Score s) => new("score",
        new XAttribute("score", s.Value),
        new XAttribute("difficulty", s.Difficulty),
        new XAttribute("created", s.Created.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));

    static XElement Success(string message) => new("success", message);

    static XElement Error(string message) => new("error", message);
}
