// Stand-in of the Unity engine's built-in components and assets. Nothing is rendered, played or
// simulated: each keeps the state the scripts set, so the host and the tests can read it.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each component's and asset's state in plain fields that scripts set and the host
	/// reads; Renderer copies its material when cloned.
	/// </summary>
	public class Material : Object
	{
		public readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { name = "Material"; }

		public Material(Material source) : this()
		{
			foreach (var p in source.properties) properties[p.Key] = p.Value;
		}

		T Get<T>(string key) { return properties.TryGetValue(key, out object v) && v is T t ? t : default(T); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string property, Color value) { properties[property] = value; }

		public Color GetColor(string property) { return properties.ContainsKey(property) ? Get<Color>(property) : Color.white; }

		public void SetFloat(string property, float value) { properties[property] = value; }

		public float GetFloat(string property) { return Get<float>(property); }

		public void SetTexture(string property, Texture value) { properties[property] = value; }

		public Texture GetTexture(string property) { return Get<Texture>(property); }

		public void SetTextureScale(string property, Vector2 scale) { properties[property + "_Scale"] = scale; }

		public Vector2 GetTextureScale(string property) { return Get<Vector2>(property + "_Scale"); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material materialField;

		public Material material { get { return materialField ?? (materialField = new Material()); } set { materialField = value; } }

		public Material[] materials { get { return new[] { material }; } }

		internal override void OnCloned() { if (materialField != null) materialField = new Material(materialField); }
	}

	public class LineRenderer : Renderer
	{
		public readonly Vector3[] positions = new Vector3[2];
		public Color startColor, endColor;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float fieldOfView = 60;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>
		/// MovePosition sets the position at once in this stub, while Unity applies it at the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip names played, in order.</summary>
		public readonly List<string> played = new List<string>();

		/// <summary>
		/// Play always returns true and records the name, while Unity returns false when no clip of
		/// that name can be played.
		/// </summary>
		public bool Play(string clip) { played.Add(clip); return true; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		/// <summary>How many times Play was called.</summary>
		public int plays;
		bool playing;
		double startedAt;

		/// <summary>True from Play until Stop or until the clip's length has passed (unscaled time).</summary>
		public bool isPlaying { get { return playing && (clip == null || Host.unscaledTime - startedAt < clip.length); } }

		public void Play() { playing = true; plays++; startedAt = Host.unscaledTime; }

		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public int plays;

		public void Play() { isPlaying = true; plays++; }

		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUISkin : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D"; }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
	}
}
