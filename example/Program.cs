// The start: plays Unity's part for the game's scripts through the engine stand-in. Unless
// UNITY_WWW_BASE points at a running one, it starts the Scoreoid stand-in on loopback. It loads the
// main menu and reads the player's input from standard input, one line at a time; after each line
// it prints what the scripts logged, the GUI controls drawn and the texts shown. See the README for
// the input lines.
using System;
using System.Globalization;
using System.Linq;
using Scoreoid;
using UnityEngine;

if (Environment.GetEnvironmentVariable("UNITY_PREFS_FILE") == null)
	Environment.SetEnvironmentVariable("UNITY_PREFS_FILE", "game.prefs");
Host.Echo = false;
Host.Reset();
using ScoreoidServer server = Host.WwwBase == null ? new ScoreoidServer("Welcome, pilot: the online tables are open.") : null;
if (server != null) Host.WwwBase = server.Start();
Scenes.Register();
Application.LoadLevel("Start");
int logged = 0;
bool ended = Run(0.5f);
Show();
string line;
while (!ended && (line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', 2);
	string rest = words.Length > 1 ? words[1] : "";
	float seconds = 0.5f;
	switch (words[0].ToLowerInvariant())
	{
		case "": continue;
		case "wait": seconds = float.Parse(rest, CultureInfo.InvariantCulture); break;
		case "click": if (!Host.Click(rest)) Console.WriteLine("no control \"" + rest + "\" is drawn"); break;
		case "type":
			string[] field = rest.Split(' ', 2);
			if (!Host.Type(int.Parse(field[0]), field.Length > 1 ? field[1] : "")) Console.WriteLine("no text field " + field[0]);
			break;
		case "hold": Host.Hold(rest, true); break;
		case "release": Host.Hold(rest, false); break;
		case "horizontal": Host.SetAxis("Horizontal", float.Parse(rest, CultureInfo.InvariantCulture)); break;
		case "vertical": Host.SetAxis("Vertical", float.Parse(rest, CultureInfo.InvariantCulture)); break;
		case "any": Host.Press("AnyKey"); break;
		default: Host.Press(words[0]); break;
	}
	Console.WriteLine("> " + line.Trim());
	ended = Run(seconds);
	Show();
}
return 0;

// Runs frames for that many seconds; true when the program ends (quit, or a scene not built here).
bool Run(float time)
{
	for (int i = 0; i < Math.Max(1, (int)Math.Round(time * 60)); i++)
	{
		string level = Host.LoadedLevel;
		Host.Frame();
		if (Host.LoadedLevel != level) Console.WriteLine("== scene " + Host.LoadedLevel);
		if (Host.QuitRequested) { Console.WriteLine("The game quit."); return true; }
		if (!Host.Scenes.ContainsKey(Host.LoadedLevel))
		{
			Console.WriteLine("Scene \"" + Host.LoadedLevel + "\" is not built here; the program ends.");
			return true;
		}
	}
	return false;
}

void Show()
{
	foreach (string entry in Host.Log.Skip(logged)) Console.WriteLine("log: " + entry.Split('\n')[0]);
	logged = Host.Log.Count;
	Console.WriteLine("GUI: " + string.Join(" | ", Host.Controls.Where(c => c.label != "")
		.Select(c => c.kind == "TextField" ? "[" + c.label + "]" : c.label)));
	foreach (GameObject go in Host.Objects.Where(g => g.activeInHierarchy && !g.GetComponent<ButtonScript>()))
	{
		MenuJoystick menu = go.GetComponent<MenuJoystick>();
		string text = menu ? string.Join(" | ", menu.buttons.Select(b => (b.GetComponent<ButtonScript>().focused ? "*" : "")
			+ b.GetComponent<TextMesh>().text)) : go.GetComponent<TextMesh>()?.text ?? go.GetComponent<GUIText>()?.text;
		if (!string.IsNullOrEmpty(text)) Console.WriteLine("  " + go.name + ": " + text.Replace("\n", " / "));
	}
}
