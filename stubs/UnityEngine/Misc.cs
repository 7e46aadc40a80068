// Stand-in for Unity's Time, Resources, PlayerPrefs (a JSON file in Application.persistentDataPath, written by
// Save as in Unity), Application, Screen, Input, Debug, Camera, the asset classes (Sprite, Texture, TextAsset: blank, named) and
// SpriteRenderer/TextMesh (hold their values; nothing is drawn).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Inside a fixed step this is 1/60 s, not Unity's default fixedDeltaTime of 0.02 s.
		/// </summary>
		public static float deltaTime => Engine.inFixed ? Engine.FrameTime : Engine.deltaTime;
		public static float time => (float)Engine.time;
		public static float realtimeSinceStartup => (float)Engine.realtime;
		public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Engine.Load(path, typeof(T));
		public static T[] LoadAll<T>(string path) where T : Object => Engine.LoadAll<T>(path);
		public static Object[] FindObjectsOfTypeAll(Type type) => Engine.FindObjectsOfTypeAll(type);
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store;
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		internal static void Forget() => store = null;
		static Store S => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : new Store();

		public static int GetInt(string key, int defaultValue = 0) => S.Ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => S.Floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => S.Strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => S.Ints.ContainsKey(key) || S.Floats.ContainsKey(key) || S.Strings.ContainsKey(key);
		public static void SetInt(string key, int value) { Remove(key); S.Ints[key] = value; }
		public static void SetFloat(string key, float value) { Remove(key); S.Floats[key] = value; }
		public static void SetString(string key, string value) { Remove(key); S.Strings[key] = value; }
		public static void DeleteKey(string key) { Remove(key); }
		public static void DeleteAll() { store = new Store(); }
		static void Remove(string key) { S.Ints.Remove(key); S.Floats.Remove(key); S.Strings.Remove(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			string temp = FilePath + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(S, options));
			File.Move(temp, FilePath, true);
		}
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage => Engine.SystemLanguage;
		/// <summary>
		/// This is a fixed value here, whatever the host machine is.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath => Engine.PersistentDataPath;
		/// <summary>
		/// Setting this changes nothing, because Engine.Step always advances one 1/60 s frame.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Only prints the address. Nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) => Engine.Print("open url: " + url);
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Input
	{
		public static Vector3 acceleration { get; set; } // setter: the stand-in's own (the host tilts the device)
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("log: " + message);
		public static void LogWarning(object message) => Engine.Print("warning: " + message);
		public static void LogError(object message) => Engine.Print("error: " + message);
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
	}

	// Stand-in's own constructors taking a name (Unity makes these from imported files).
	public class Sprite : Object
	{
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public Texture() { }
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
		public TextAsset(string name, string text) { this.name = name; this.text = text; } // stand-in's own
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
}
