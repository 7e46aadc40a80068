// Stand-in for Unity's UnityEngine.Object, Component, Behaviour, MonoBehaviour, coroutines and inspector attributes
// (plain C# objects; the lifecycle messages are sent by Engine).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }
		public HideFlags hideFlags { get; set; }

		static bool Alive(Object o) => (object)o != null && !o.destroyed;
		public static bool operator ==(Object x, Object y) => Alive(x) && Alive(y) ? ReferenceEquals(x, y) : Alive(x) == Alive(y);
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => Alive(exists);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives only the name here, whereas Unity appends the type in parentheses after the name.
		/// </summary>
		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		/// <summary>
		/// Does nothing in this stub, whereas Unity keeps the target alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
		public static Object FindObjectOfType(Type type) => Engine.FindObjectOfType(type);
		public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindObjectOfType(typeof(T));
		public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, true);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object => Engine.Instantiate(original, parent, worldPositionStays);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		internal virtual void Sync() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, on;
		public bool enabled { get => isEnabled; set { if (isEnabled == value) return; isEnabled = value; Sync(); } }

		// Awake once its object is live, then OnEnable/OnDisable as (object live && enabled) changes.
		internal override void Sync()
		{
			if (!awoken && go.Live) { awoken = true; Awaken(); }
			bool want = go.Live && isEnabled && !destroyed;
			if (want && !on) { on = true; Enabled(); }
			else if (!want && on) { on = false; Disabled(); }
		}
		internal virtual void Awaken() { }
		internal virtual void Enabled() { }
		internal virtual void Disabled() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal override void Awaken() => Engine.Call(this, "Awake");
		internal override void Enabled() => Engine.Call(this, "OnEnable");
		internal override void Disabled() => Engine.Call(this, "OnDisable");
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;      // resume no earlier than this frame
		internal double until;   // nor before this scaled time
		internal Coroutine wait; // nor before this one is done
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	/// <summary>
	/// The header text is discarded in this stub, whereas Unity keeps it in the attribute's header
	/// field.
	/// </summary>
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	/// <summary>
	/// The required type is discarded in this stub, whereas Unity stores it and adds that component
	/// automatically.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
