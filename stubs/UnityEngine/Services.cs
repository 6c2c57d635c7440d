// Stand-in of the Unity engine's static services (Time, Input, GUI, Screen, Application, Debug,
// PlayerPrefs, WWW): input and GUI clicks come from the host, PlayerPrefs are kept in memory and
// saved to the file UNITY_PREFS_FILE names, WWW makes real HTTP requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static int targetFrameRate;

		public static RuntimePlatform platform { get { return Host.Platform; } }

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.LoadLevel(name); }

		/// <summary>
		/// Only sets Host.QuitRequested and logs, while Unity ends the player; the process keeps
		/// running here.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; Debug.Log("Application.Quit"); }

		/// <summary>
		/// Only logs the URL, where Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;

		public static float time { get { return (float)Host.scaledTime; } }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool showCursor = true;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Host.Log.Add(text);
			if (Host.Echo) Console.WriteLine(text);
		}

		public static void LogError(object message)
		{
			// A null message throws here on ToString, unlike Unity, which logs it as Null.
			Host.Errors.Add(message.ToString());
			Log("Error: " + message);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;

		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
	}

	public static class Input
	{
		/// <summary>
		/// An undefined button name just reads false here, unlike Unity, which throws an
		/// ArgumentException.
		/// </summary>
		public static bool GetButton(string name) { return Host.held.Contains(name) || Host.down.Contains(name); }

		public static bool GetButtonDown(string name) { return Host.down.Contains(name); }

		public static float GetAxis(string name) { return Host.axes.TryGetValue(name, out float v) ? v : 0; }

		public static bool anyKey { get { return Host.held.Count > 0 || anyKeyDown; } }

		/// <summary>A button pressed this frame, or a mouse click.</summary>
		public static bool anyKeyDown { get { return Host.down.Count > 0 || Host.clickPoint.HasValue; } }

		public static int touchCount { get { return Host.touches.Length; } }

		public static Touch GetTouch(int index) { return Host.touches[index]; }

		public static Vector3 acceleration { get { return Host.Acceleration; } }
	}

	/// <summary>Immediate-mode GUI: each control is recorded, and a queued click makes the control under it answer.</summary>
	public static class GUI
	{
		public static GUISkin skin;

		static bool Hit(string kind, Rect rect, string label)
		{
			Host.drawing.Add(new GuiControl { kind = kind, rect = rect, label = label });
			if (Host.clickPoint.HasValue && rect.Contains(Host.clickPoint.Value)) { Host.clickPoint = null; return true; }
			return false;
		}

		public static bool Button(Rect position, string text) { return Hit("Button", position, text); }

		public static bool Button(Rect position, Texture image) { return Hit("Button", position, image ? image.name : ""); }

		public static void Label(Rect position, string text) { Host.drawing.Add(new GuiControl { kind = "Label", rect = position, label = text }); }

		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			float slot = position.width / texts.Length;
			int picked = selected;
			for (int i = 0; i < texts.Length; i++)
				if (Hit("Toolbar", new Rect(position.x + i * slot, position.y, slot, position.height), texts[i])) picked = i;
			return picked;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			string typed = Host.typedText;
			if (!Hit("TextField", position, text) || typed == null) return text;
			Host.typedText = null;
			return typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Load(string file)
		{
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string value = Uri.UnescapeDataString(p[2]);
				string key = Uri.UnescapeDataString(p[1]);
				if (p[0] == "i") values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else values[key] = value;
			}
		}

		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }

		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }

		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void SetString(string key, string value) { values[key] = value; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (Host.PrefsFile == null) return;
			File.WriteAllLines(Host.PrefsFile, values.Select(v =>
				(v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(v.Key) + "\t"
				+ Uri.EscapeDataString(Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
	}

	/// <summary>A request made when created (GET, or a form POST); done by the time the constructor returns.</summary>
	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		public readonly string url;
		public string text = "";
		public byte[] bytes = new byte[0];
		public string error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				Uri uri = new Uri(url);
				if (Host.WwwBase != null) uri = new Uri(new Uri(Host.WwwBase), uri.PathAndQuery);
				else if (!uri.IsLoopback) { error = "Couldn't resolve host name " + uri.Host; return; }
				HttpResponseMessage response = form == null ? client.GetAsync(uri).Result
					: client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (response.IsSuccessStatusCode) text = System.Text.Encoding.UTF8.GetString(bytes);
				else { error = (int)response.StatusCode + " " + response.ReasonPhrase; bytes = new byte[0]; }
			}
			catch (Exception e) { error = (e.InnerException ?? e).Message; }
		}

		public bool isDone { get { return true; } }

		public string data { get { return text; } }

		/// <summary>
		/// Always a blank 8 by 8 texture named after the URL, whatever the response held, where
		/// Unity decodes the downloaded image.
		/// </summary>
		public Texture2D textureNonReadable { get { return new Texture2D(8, 8) { name = url }; } }
	}
}
