// Stand-in for Unity's UnityEngine.GameObject (name, tag, active state, components, messages; no rendering).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, scene;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new RectTransform();
			Attach(transform);
			if (inScene) Engine.Enter(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.p == null || transform.p.go.activeInHierarchy);
		// Awake/OnEnable/Update run only for live objects: in the scene (not a prefab), loaded, active in hierarchy.
		internal bool Live => scene && !Engine.Building && activeInHierarchy;

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.Refresh(this);
		}

		internal void Attach(Component c) { c.go = this; comps.Add(c); }
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			c.Sync();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T t) return t;
			return default;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in comps) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		// Unlike Unity, inactive children are searched too.
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject g in Engine.Tree(this)) if (g.GetComponent<T>() is T found) return found;
			return default;
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.p)
				if (t.go.GetComponent<T>() is T found) return found;
			return default;
		}

		// Calls methodName, public or private, on every MonoBehaviour of an active object (with value when it takes one).
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour mb) Engine.Call(mb, methodName, value);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}
}
