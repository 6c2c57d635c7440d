// Stand-in of the Unity engine's player loop, and the host's side of it (not Unity's API): the
// program that plays Unity's part (the example, the tests) builds objects, feeds input and GUI
// clicks, sets the screen and platform, runs frames and registers the scene builders for LoadLevel.
// Settings: UNITY_PLATFORM (a RuntimePlatform name), UNITY_PREFS_FILE (where PlayerPrefs.Save
// writes), UNITY_WWW_BASE (http://127.0.0.1:PORT, replaces the scheme and host of every WWW).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a fixed 60-frames-per-second player loop over the objects it tracks. Each Frame starts
	/// new scripts, calls FixedUpdate, moves each active rigidbody by its velocity, and calls
	/// Update. It then fires due Invokes, steps waiting coroutines and gathers the controls drawn
	/// in OnGUI. Last, it clears the one-frame input and loads any requested level. Lifecycle and
	/// message methods are found by name through reflection, and their exceptions are logged as
	/// errors. Instantiate copies an object's components field by field and remaps references to
	/// the copy.
	/// </summary>
	public class GuiControl
	{
		public string kind;
		public Rect rect;
		public string label;

		public override string ToString() { return kind + " \"" + label + "\""; }
	}

	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public double time;
			public float repeatRate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Touch[] touches = new Touch[0];
		internal static List<GuiControl> drawing = new List<GuiControl>();
		internal static Vector2? clickPoint;
		internal static string typedText;
		internal static double scaledTime, unscaledTime;
		internal static int frame;
		static string pendingLevel;

		/// <summary>Builders of the scenes that Application.LoadLevel may load, by name.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Everything the scripts logged (Debug.Log, errors, exceptions), in order.</summary>
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		/// <summary>The GUI controls drawn by the last OnGUI pass.</summary>
		public static List<GuiControl> Controls = new List<GuiControl>();
		public static RuntimePlatform Platform;
		public static string PrefsFile;
		public static string WwwBase;
		public static string LoadedLevel;
		public static bool QuitRequested;
		public static Vector3 Acceleration;
		public static bool Echo = true;

		static Host() { Reset(); }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

		/// <summary>Destroys every object and puts the engine back to its state at start-up.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyObject(go);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); Scenes.Clear(); Log.Clear(); Errors.Clear();
			held.Clear(); down.Clear(); axes.Clear(); touches = new Touch[0];
			Controls = new List<GuiControl>(); drawing = new List<GuiControl>(); clickPoint = null; typedText = null;
			scaledTime = unscaledTime = 0; frame = 0; pendingLevel = null; LoadedLevel = null; QuitRequested = false;
			Time.timeScale = 1; Time.deltaTime = 0; Time.fixedDeltaTime = 0.02f; Acceleration = Vector3.zero;
			Screen.width = 1024; Screen.height = 768; Screen.showCursor = true; GUI.skin = null;
			Platform = Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.WindowsPlayer;
			PrefsFile = Environment.GetEnvironmentVariable("UNITY_PREFS_FILE");
			WwwBase = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
			Random.state = new System.Random(0);
			PlayerPrefs.Load(PrefsFile);
			Social.Reset();
		}

		/// <summary>An object that stands for a prefab asset: not in the scene, copied by Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			objects.Remove(go);
			go.isPrefab = true;
			return go;
		}

		// ---- input fed by the host ----

		/// <summary>Presses a button for the next frame (GetButtonDown, GetButton and anyKeyDown see it).</summary>
		public static void Press(string button) { down.Add(button); }

		public static void Hold(string button, bool isHeld) { if (isHeld) held.Add(button); else held.Remove(button); }

		public static void SetAxis(string axis, float value) { axes[axis] = value; }

		/// <summary>The touches of the next frame.</summary>
		public static void Touch(params Touch[] frameTouches) { touches = frameTouches; }

		/// <summary>Queues a click at a GUI point (origin top-left), answered in the next OnGUI pass.</summary>
		public static void ClickAt(float x, float y) { clickPoint = new Vector2(x, y); }

		/// <summary>Clicks the control with that label drawn in the last pass; false when none is drawn.</summary>
		public static bool Click(string label)
		{
			GuiControl c = Controls.LastOrDefault(g => g.label == label);
			if (c == null) return false;
			ClickAt(c.rect.x + c.rect.width / 2, c.rect.y + c.rect.height / 2);
			return true;
		}

		/// <summary>Types text into the index-th text field drawn in the last pass.</summary>
		public static bool Type(int fieldIndex, string text)
		{
			GuiControl c = Controls.Where(g => g.kind == "TextField").ElementAtOrDefault(fieldIndex);
			if (c == null) return false;
			ClickAt(c.rect.x + 1, c.rect.y + 1);
			typedText = text;
			return true;
		}

		// ---- the frame loop ----

		public static void RunFrames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Frame(); }

		/// <summary>Runs frames for that many seconds of unscaled time.</summary>
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds * 60 - 1e-4)); }

		public static void Frame()
		{
			frame++;
			// deltaTime is always timeScale/60, and FixedUpdate runs exactly once per frame. Unity
			// instead runs it once per fixedDeltaTime step, which can be zero or several times in
			// one frame.
			Time.deltaTime = Time.timeScale / 60f;
			scaledTime += Time.deltaTime;
			unscaledTime += 1 / 60.0;
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && mb.enabledField)
				{
					mb.started = true;
					if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
				}
			ForEachLive("FixedUpdate");
			foreach (GameObject go in objects.ToArray())
			{
				Rigidbody body = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (body) body.position += body.velocity * Time.deltaTime;
			}
			ForEachLive("Update");
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || scaledTime + 1e-6 < inv.time) continue;
				if (inv.repeatRate < 0) invokes.Remove(inv); else inv.time += inv.repeatRate;
				if (!inv.owner) { invokes.Remove(inv); continue; }
				if (Call(inv.owner, inv.methodName) is IEnumerator routine) StartCoroutine(inv.owner, routine, inv.methodName);
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.lastFrame != frame && Ready(co)) Step(co);
			coroutines.RemoveAll(c => c.done);
			drawing = new List<GuiControl>();
			ForEachLive("OnGUI");
			Controls = drawing;
			clickPoint = null; typedText = null;
			down.Clear();
			touches = new Touch[0];
			if (pendingLevel != null) LoadPending();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && go.activeInHierarchy && !mb.destroyed) yield return mb;
		}

		static void ForEachLive(string method)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.enabledField && mb.started) Call(mb, method);
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		static void LoadPending()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.keepOnLoad) DestroyObject(go);
			LoadedLevel = level;
			Debug.Log("Loaded level " + level);
			if (Scenes.TryGetValue(level, out Action build)) build();
		}

		// ---- lifecycle, messages and coroutines ----

		/// <summary>An object and its active children became active (Awake if not yet, then OnEnable), or inactive.</summary>
		internal static void Activation(GameObject go, bool on)
		{
			List<Component> affected = new List<Component>();
			Collect(go, affected);
			foreach (Component c in affected)
				if (!on) { StopCoroutines(c); if (c is Behaviour b && b.enabledField) Call(c, "OnDisable"); }
				else if (c is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (on) foreach (Component c in affected) if (c is Behaviour b && b.enabledField) Call(c, "OnEnable");
		}

		static void Collect(GameObject go, List<Component> into)
		{
			into.AddRange(go.components);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeField && !child.gameObject.destroyed) Collect(child.gameObject, into);
		}

		internal static void Awaken(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (c is Behaviour b && b.enabledField && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo FindMethod(Type type, string name, bool hasValue)
		{
			if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
			{
				found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				methodCache[(type, name)] = found;
			}
			return found.OrderBy(m => m.GetParameters().Length == (hasValue ? 1 : 0) ? 0 : 1).FirstOrDefault();
		}

		/// <summary>Calls a method of the component by name, with the value or with no parameter.</summary>
		internal static object Call(Component target, string name, object value = null, bool hasValue = false)
		{
			MethodInfo m = FindMethod(target.GetType(), name, hasValue);
			if (m == null) return null;
			object[] args = new object[0];
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				object arg = value != null && !pt.IsInstanceOfType(value) && value is IConvertible ? Convert.ChangeType(value, pt) : value;
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		internal static void Report(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go && go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed || FindMethod(c.GetType(), method, hasValue) == null) continue;
					received = true;
					if (Call(c, method, value, hasValue) is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver on " + (go ? go.name : "a destroyed object") + "!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return false; }
			switch (co.waitingFor)
			{
				case WaitForSeconds _: return scaledTime + 1e-6 >= co.resumeAt;
				case Coroutine inner: return inner.done;
				// Every other yielded value, null included, resumes the coroutine on the next
				// frame, without the waiting that Unity does for its other yield instructions.
				default: return true;
			}
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = frame;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; Report(e); return; }
			co.waitingFor = co.routine.Current;
			if (co.waitingFor is WaitForSeconds w) co.resumeAt = scaledTime + w.seconds;
		}

		internal static void StopCoroutines(Component c) { foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true; }

		internal static void StopAll(Component c)
		{
			StopCoroutines(c);
			invokes.RemoveAll(i => i.owner == c);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
		{
			invokes.Add(new Invocation { owner = owner, methodName = method, time = scaledTime + time, repeatRate = repeatRate });
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (Component c in go.components) StopAll(c);
			foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
			objects.Remove(go);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { activeField = false };
			Dictionary<Object, Object> map = new Dictionary<Object, Object> { { source, copy } };
			foreach (Component c in source.components)
			{
				Component nc = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType());
				nc.owner = copy;
				if (!(c is Transform)) copy.components.Add(nc);
				map[c] = nc;
			}
			foreach (Component c in source.components)
			{
				Component nc = (Component)map[c];
				// Every instance field is copied, including private and non-serialized ones, and
				// lists and arrays are shared with the original. Unity instead clones only
				// serialized fields and gives the copy its own lists.
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// The children and parentField fields are skipped, so the copy has no
						// parent and no children. Unity's Instantiate copies the whole hierarchy.
						if (f.DeclaringType == typeof(Behaviour) && f.Name != "enabledField" || f.Name == "children" || f.Name == "parentField") continue;
						object v = f.GetValue(c);
						f.SetValue(nc, v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object mapped) ? mapped : v);
					}
				nc.OnCloned();
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (source.activeField) copy.SetActive(true);
			return original is GameObject ? copy : map[original];
		}
	}
}
