// The host's helpers: build in code the plain objects that Unity's scenes and prefabs would hold, and set their
// serialized fields as the inspector would.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	static class Build
	{
		// A new object under parent (world origin when parent is null), inactive when active is false.
		public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
		{
			GameObject obj = new GameObject(name);
			if (parent != null) obj.transform.SetParent(parent.transform, false);
			if (tag != null) obj.tag = tag;
			if (!active) obj.SetActive(false);
			return obj;
		}

		// Adds a component and sets its serialized fields: Add<View>(obj, "label", text, "count", 3).
		public static T Add<T>(GameObject obj, params object[] fields) where T : Component
		{
			T component = obj.AddComponent<T>();
			for (int i = 0; i + 1 < fields.Length; i += 2) Set(component, (string)fields[i], fields[i + 1]);
			return component;
		}

		// Sets a field or property by name, public or private, declared on the type or a base type.
		public static void Set(object target, string name, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (System.Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, flags);
				if (field != null) { field.SetValue(target, value); return; }
				PropertyInfo property = type.GetProperty(name, flags);
				if (property != null && property.CanWrite) { property.SetValue(target, value); return; }
			}
			throw new System.MissingMemberException(target.GetType().Name, name);
		}

		// A child object holding one component.
		public static T Child<T>(string name, GameObject parent, bool active = true, params object[] fields) where T : Component
		{
			return Add<T>(Obj(name, parent, active), fields);
		}

		public static Text Label(string name, GameObject parent, string text = "", bool active = true)
		{
			return Child<Text>(name, parent, active, "text", text);
		}

		// A uGUI button with its inspector listener.
		public static Button Btn(string name, GameObject parent, UnityAction onClick = null, bool active = true)
		{
			Button button = Child<Button>(name, parent, active);
			if (onClick != null) button.onClick.AddListener(onClick);
			return button;
		}

		public static void Prefab(string path, GameObject obj)
		{
			Engine.RegisterResource(path, obj);
		}

		// A flow logic asset: the page flow makes an instance of the class named like the asset.
		public static TextAsset Logic(string className)
		{
			return new TextAsset(className, "");
		}

		// Blank placeholder art.
		public static Sprite Art(string name)
		{
			return new Sprite(name);
		}

		// An animation clip of that length with timed events: Clip("walk", 2f, 0.5f, "OnStep", 1.5f, "OnStep").
		public static AnimationClip Clip(string name, float length, params object[] events)
		{
			AnimationClip clip = new AnimationClip { name = name, length = length };
			for (int i = 0; i + 1 < events.Length; i += 2) clip.AddEvent((float)events[i], (string)events[i + 1]);
			return clip;
		}
	}
}
