// The engine stand-in's own API (Unity has no public equivalent): the world of scene objects, stepping frames
// (lifecycle messages, coroutines, physics, animation events, deferred destroys), registered resources, contacts,
// application pause; plus the internals Object/GameObject use (Instantiate's deep copy, messages by reflection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float FrameTime = 1f / 60f;
		public static TextWriter Output { get; set; } = Console.Out;
		public static void Print(string line) => Output.WriteLine(line);

		static string dataPath = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "./save";
		public static string PersistentDataPath { get => dataPath; set { dataPath = value; PlayerPrefs.Forget(); } }
		public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
		public static bool Building { get; private set; } = true;
		public static IEnumerable<GameObject> SceneObjects => objects.ToArray();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>(), loaded = new Dictionary<string, Object>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static int frame;
		internal static double time, realtime, fixedTime;
		internal static float deltaTime, timeScale = 1f;
		internal static bool inFixed;

		public static void Reset()
		{
			foreach (GameObject g in objects) MarkDestroyed(g);
			foreach (Object o in resources.Values) if (o is GameObject g) foreach (GameObject x in Tree(g)) MarkDestroyed(x);
			objects.Clear(); resources.Clear(); loaded.Clear(); doomed.Clear(); routines.Clear();
			frame = 0; time = realtime = fixedTime = 0; deltaTime = 0; timeScale = 1f;
			Input.acceleration = Vector3.zero;
			Building = true;
			PlayerPrefs.Forget();
		}

		// Reset's destroy: the object and its components compare equal to null, with no messages sent.
		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.comps) c.destroyed = true;
		}

		public static void LoadScene()
		{
			Building = false;
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.comps.ToArray()) c.Sync();
		}

		public static void RegisterResource(string path, Object obj)
		{
			resources[path] = obj;
			if (obj is GameObject g)
			{
				g.transform.p?.kids.Remove(g.transform);
				g.transform.p = null;
				foreach (GameObject x in Tree(g)) { x.scene = false; objects.Remove(x); }
			}
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Step();
		}

		public static void Step()
		{
			frame++;
			deltaTime = FrameTime * timeScale;
			time += deltaTime;
			realtime += FrameTime;
			Each("Start");
			// Each fixed step lasts 1/60 s, one frame, where Unity's default fixed timestep is
			// 0.02 s. At timeScale 1 exactly one FixedUpdate pass runs per Step, and at 0.5 a pass
			// runs every second Step.
			for (fixedTime += deltaTime; fixedTime >= FrameTime - 1e-6; fixedTime -= FrameTime)
			{
				inFixed = true;
				Each("FixedUpdate");
				foreach (GameObject g in objects.ToArray())
					if (g.activeInHierarchy) foreach (Component c in g.comps.ToArray()) if (c is Rigidbody r) r.Simulate(FrameTime);
				inFixed = false;
			}
			Each("Start");
			Each("Update");
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && frame >= c.frame && time + 1e-5 >= c.until && (c.wait == null || c.wait.done)) Advance(c);
			routines.RemoveAll(c => c.done);
			Each("LateUpdate");
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.comps.ToArray())
				{
					if (c is Animation a && a.on) a.play.Advance(a.clip, a, deltaTime);
					else if (c is Animator n && n.on) n.play.Advance(n.clip, n, deltaTime * n.speed);
				}
			foreach (var d in doomed.ToArray())
				if (d.at <= time + 1e-5) { doomed.Remove(d); Kill(d.obj); }
		}

		// Start once (before the first update), then the message to every live, started MonoBehaviour.
		static void Each(string message)
		{
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.comps.ToArray())
				{
					if (!(c is MonoBehaviour mb) || !mb.on) continue;
					if (message == "Start") { if (!mb.started) { mb.started = true; Call(mb, message); } }
					else if (mb.started) Call(mb, message);
				}
		}

		// The Start pass alone, with no time passing: in Unity a touch or contact comes inside a frame, after every earlier object's Start.
		public static void StartPending() => Each("Start");

		public static void Contact(GameObject a, GameObject b, bool enter)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			// Unity sends trigger and collision messages only when at least one of the two objects
			// has a Rigidbody. Here any two enabled colliders on active objects get them.
			if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return;
			if (ca.isTrigger || cb.isTrigger)
			{
				a.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", cb);
				b.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", ca);
			}
			else
			{
				a.SendMessage(enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision(cb));
				b.SendMessage(enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision(ca));
			}
		}

		public static void ApplicationPause(bool paused)
		{
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour mb && mb.on) Call(mb, "OnApplicationPause", paused);
		}

		// ---- internals ----

		internal static void Enter(GameObject g) { g.scene = true; objects.Add(g); }

		internal static List<GameObject> Tree(GameObject g)
		{
			List<GameObject> list = new List<GameObject> { g };
			for (int i = 0; i < list.Count; i++) foreach (Transform t in list[i].transform.kids) list.Add(t.go);
			return list;
		}

		// After an active-state or parent change: lifecycle messages for the object and its children.
		internal static void Refresh(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) c.Sync();
			if (!g.Live) StopCoroutines(c => c.owner.go == g);
			foreach (Transform t in g.transform.kids.ToArray()) Refresh(t.go);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj is GameObject || obj is Component) doomed.Add((obj, time + t));
			else if ((object)obj != null) obj.destroyed = true;
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component c) { Kill(c); c.go.comps.Remove(c); return; }
			GameObject g = (GameObject)obj;
			List<GameObject> tree = Tree(g);
			foreach (GameObject x in tree) { x.scene = false; objects.Remove(x); }
			foreach (GameObject x in tree) foreach (Component k in x.comps.ToArray()) Kill(k);
			foreach (GameObject x in tree) x.destroyed = true;
			g.transform.p?.kids.Remove(g.transform);
		}

		static void Kill(Component c)
		{
			if (c is Behaviour b && b.on) { b.on = false; b.Disabled(); }
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(r => r.owner == mb);
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static Object FindObjectOfType(Type type)
		{
			// Only components are searched, so unlike Unity, asking for the GameObject type finds
			// nothing.
			foreach (GameObject g in objects)
				if (g.activeInHierarchy) foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		internal static Object[] FindObjectsOfTypeAll(Type type)
		{
			// Inactive scene objects are included, as in Unity, but registered resources are left
			// out, whereas Unity's version also returns loaded assets and prefabs.
			List<object> found = type == typeof(GameObject) ? objects.Cast<object>().ToList()
				: objects.SelectMany(g => g.comps).Where(type.IsInstanceOfType).Cast<object>().ToList();
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}

		// ---- resources ----

		internal static Object Load(string path, Type type)
		{
			if (resources.TryGetValue(path, out Object o) && type.IsInstanceOfType(o)) return o;
			if (loaded.TryGetValue(path, out o) && type.IsInstanceOfType(o)) return o;
			string name = Path.GetFileName(path);
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
			if (file != null && type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(name, File.ReadAllText(file));
			else if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(AudioClip))
			{
				// Unity gives null when no such asset exists. Here a Sprite, Texture or AudioClip
				// is made blank and named for any path, whether or not a file is there, while a
				// missing text file still gives null.
				o = (Object)Activator.CreateInstance(type);
				o.name = name;
			}
			else return null;
			return loaded[path] = o;
		}

		internal static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = resources.Where(kv => kv.Key == path || kv.Key.StartsWith(path + "/")).Select(kv => kv.Value).OfType<T>().ToList();
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir))
					if (Load(path + "/" + Path.GetFileNameWithoutExtension(file), typeof(TextAsset)) is T t && !found.Contains(t)) found.Add(t);
			return found.ToArray();
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Calls a method by name (public or private, declared on the type or a base), with arg when it takes one parameter.
		internal static void Call(MonoBehaviour mb, string name, object arg = null)
		{
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
				methods[(type, name)] = m;
			}
			if (m == null) return;
			object result;
			try { result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException); return; }
			catch (ArgumentException e) { Report(e); return; }
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
		}

		// As Unity does, an exception in a script is logged and the frame goes on.
		static void Report(Exception e)
		{
			string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Print("error: " + e.GetType().Name + ": " + e.Message + (where == null ? "" : " (" + where + ")"));
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (!mb.go.activeInHierarchy)
			{
				Print("error: Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, routine = routine };
			routines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Report(e); return; }
			object y = c.routine.Current;
			c.frame = frame + 1;
			c.until = y is WaitForSeconds w ? time + w.seconds : 0;
			c.wait = y as Coroutine ?? (y is IEnumerator nested ? StartCoroutine(c.owner, nested) : null);
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in routines) if (which(c)) c.done = true;
		}

		// ---- Instantiate: deep copy of the hierarchy, references into it remapped to the copy ----

		internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			if (!(original is GameObject) && !(original is Component))
			{
				T clone = (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				clone.destroyed = false;
				return clone;
			}
			GameObject src = original as GameObject ?? ((Component)(object)original).go;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CopyTree(src, null, map, made);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			copy.name = src.name + "(Clone)";
			Transform t = copy.transform;
			if (parent == null || worldPositionStays) { t.localPosition = src.transform.position; t.localEulerAngles = src.transform.eulerAngles; }
			if (parent == null || parent.go.scene) foreach (GameObject g in made) Enter(g);
			if (parent != null) t.SetParent(parent, worldPositionStays);
			else Refresh(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject g = new GameObject(src.name, false) { tag = src.tag, self = src.self, hideFlags = src.hideFlags };
			map[src] = g;
			made.Add(g);
			Transform s = src.transform, t = g.transform;
			map[s] = t;
			t.localPosition = s.localPosition; t.localEulerAngles = s.localEulerAngles; t.localScale = s.localScale;
			((RectTransform)t).sizeDelta = ((RectTransform)s).sizeDelta;
			if (parent != null) { t.p = parent.transform; parent.transform.kids.Add(t); }
			foreach (Component c in src.comps.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
			}
			foreach (Transform kid in s.kids) CopyTree(kid.go, g, map, made);
			return g;
		}

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Every instance field of the script and stand-in classes (the engine's own bookkeeping in Object..MonoBehaviour aside).
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			// Private fields are handled like public ones. Unity's Instantiate copies only
			// serialized fields (public or [SerializeField]) and leaves the others at their
			// initial values.
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields)) f.SetValue(dst, Value(f.GetValue(src), f.GetValue(dst), map));
		}

		// A field's value in the copy: Objects inside the copy remapped, arrays, lists, events, delegates and [Serializable]
		// objects copied; other objects the fresh component made for itself are kept (as Unity), else shared.
		static object Value(object v, object fresh, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			switch (v)
			{
				case Object _: return v;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i), null, map), i);
					return na;
				case Events.UnityEventBase e: return e.Copy(d => Rebind(d, map));
				case Delegate d: return Rebind(d, map);
				case Coroutine _:
				case IEnumerator _: return fresh;
			}
			Type type = v.GetType();
			if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(type);
				foreach (object x in list) nl.Add(Value(x, null, map));
				return nl;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable))
			{
				object n = RuntimeHelpers.GetUninitializedObject(type);
				map[v] = n;
				CopyFields(v, n, map);
				return n;
			}
			return fresh ?? v;
		}

		// A delegate bound to an Object inside the copy, or to a closure capturing one, is bound to the copy's.
		internal static Delegate Rebind(Delegate d, Dictionary<object, object> map)
		{
			Delegate[] calls = d.GetInvocationList();
			if (calls.Length > 1) return Delegate.Combine(calls.Select(x => Rebind(x, map)).ToArray());
			object target = Closure(d.Target, map);
			return ReferenceEquals(target, d.Target) ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method);
		}

		static object Closure(object target, Dictionary<object, object> map)
		{
			if (target == null) return null;
			if (map.TryGetValue(target, out object mapped)) return mapped;
			if (target is Object || !target.GetType().IsDefined(typeof(CompilerGeneratedAttribute))) return target;
			FieldInfo[] fields = target.GetType().GetFields(Fields);
			object[] old = fields.Select(f => f.GetValue(target)).ToArray();
			object[] values = old.Select(x => Closure(x, map)).ToArray();
			object copy = target;
			if (values.Where((x, i) => !ReferenceEquals(x, old[i])).Any())
			{
				copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
				for (int i = 0; i < fields.Length; i++) fields[i].SetValue(copy, values[i]);
			}
			return map[target] = copy;
		}
	}
}
