// Stand-in of the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): just what the game's scripts call, run by the frame loop in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model. The == and bool conversions treat destroyed objects, and
	/// components of dead objects, as null. Each GameObject registers with Host when it is built.
	/// Activation, enabling, messages, coroutines and Invoke all go through Host, which finds the
	/// lifecycle methods by name and runs them.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.Alive; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}

		/// <summary>
		/// Destroy takes effect at once here, while Unity waits until the end of the current frame.
		/// No OnDisable or OnDestroy is called on the destroyed components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) Host.DestroyObject(go);
			else if (obj is Component c) { c.destroyed = true; Host.StopAll(c); }
			else if (obj) obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeField = true;
		internal bool keepOnLoad;
		internal bool isPrefab;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return activeField; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return activeField && !destroyed && !isPrefab && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public bool active { get { return activeSelf; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeField == value) return;
			bool was = activeInHierarchy;
			activeField = value;
			if (was != activeInHierarchy) Host.Activation(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (activeInHierarchy && components.Count > 1) Host.Awaken(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		}

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, false, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true, options); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		internal override bool Alive { get { return !destroyed && owner; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public Transform transform { get { return owner.transform; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public bool active { get { return owner.active; } set { owner.active = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		public Component GetComponent(string type) { return owner.GetComponent(type); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }

		/// <summary>Called on the copy after Instantiate copied the fields.</summary>
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (gameObject.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Host.Call(this, methodName, value, value != null) as IEnumerator;
			return routine == null ? null : Host.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Host.coroutines)
				if (co.owner == this && co.methodName == methodName) co.done = true;
		}

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }

		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.methodName == methodName); }
	}

	/// <summary>Position, rotation and scale of an object. A child is active only with its parent;
	/// positions are not composed: local equals world.</summary>
	public class Transform : Component
	{
		Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentField; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				parentField?.children.Remove(this);
				parentField = value;
				value?.children.Add(this);
				if (was != gameObject.activeInHierarchy) Host.Activation(gameObject, !was);
			}
		}

		Vector3 positionField;
		Quaternion rotationField = Quaternion.identity;
		Vector3 eulerField;
		public Vector3 localScale = Vector3.one;

		public Vector3 position { get { return positionField; } set { positionField = value; } }

		public Vector3 localPosition { get { return positionField; } set { positionField = value; } }

		public Quaternion rotation { get { return rotationField; } set { rotationField = value; eulerField = value.eulerAngles; } }

		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public Vector3 eulerAngles
		{
			get { return eulerField; }
			set
			{
				eulerField = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360));
				rotationField = Quaternion.Euler(value);
			}
		}

		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		public Vector3 forward { get { return rotationField * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point) { return positionField + rotationField * Vector3.Scale(localScale, point); }

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulers) { rotation = rotationField * Quaternion.Euler(eulers); }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingFor;
		internal double resumeAt;
		internal int lastFrame;
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
