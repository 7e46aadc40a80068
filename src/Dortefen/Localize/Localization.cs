/*
 * Loads a translation CSV into a static dictionary and returns strings from the selected
 * language's column. The header row lists language names, and selecting one stores its position,
 * which Get uses to index every other row. Loading happens on first use when no language has been
 * set yet. A successful selection saves the name to PlayerPrefs and re-runs OnLocalize on localize
 * components. The component itself keeps one persistent instance and clears all static state when
 * disabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Dortefen.Localize
{
	public class Localization : MonoBehaviour
	{
		static public bool localizationHasBeenSet = false;
		[HideInInspector]
		static public string startingLanguage = "Japanese";
		/// <summary>
		/// First CSV cell of each row mapped to the rest of the row; for header
		/// "KEY,English,Japanese" the "KEY" entry is ["English","Japanese"].
		/// </summary>
		static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
		static Localization mInstance;
		/// <summary>
		/// Column index into each value array for the selected language; -1 means none is selected,
		/// and Get then returns keys unchanged.
		/// </summary>
		static int mLanguageIndex = -1;

		//========================================================================
		// Gets the localization's dictionary
		//========================================================================
		static public Dictionary<string, string[]> dictionary
		{
			get
			{
				if (!localizationHasBeenSet)
					language = startingLanguage;

				return mDictionary;
			}
		}

		static public bool isActive { get { return mInstance != null; } }
		static public Localization instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = UnityEngine.Object.FindObjectOfType(typeof(Localization)) as Localization;

					if (mInstance == null)
					{
						GameObject go = new GameObject("_Localization");
						DontDestroyOnLoad(go);
						mInstance = go.AddComponent<Localization>();
					}
				}

				return mInstance;
			}
		}

		static public int LaunguageIndex { get { return mLanguageIndex; } }

		//========================================================================
		// Load OR Initialize
		//========================================================================
		void Awake()
		{
			if (mInstance == null)
			{
				mInstance = this;


				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}

		}

		void OnEnable()
		{
			if (mInstance == null)
			{
				mInstance = this;

			}
		}

		void OnDisable()
		{
			// Resets every static, so the next Get or dictionary access reloads the CSV and
			// selects a language again.
			localizationHasBeenSet = false;
			mLanguageIndex = -1;
			mLanguage = null;
			mDictionary.Clear();
		}

		void OnDestroy()
		{
			if (mInstance == this)
				mInstance = null;
		}

		//========================================================================
		// Localize
		//========================================================================
		static string mLanguage;

		static public string language
		{
			get
			{
				return mLanguage;
			}
			set
			{

				if (mLanguage != value)
				{
					if (!string.IsNullOrEmpty(value))
					{
						if (mDictionary.Count == 0)
						{
							localizationHasBeenSet = true;
							LoadCSV();
							mLanguage = value;
						}

						// 読み込んだ辞書にて言語変更を行い、完了したらリターン
						if (mDictionary.Count != 0)
						{
							// Returns only when the name is found in the header. An unknown name,
							// a null or empty value, or a load that added nothing falls through
							// and deletes the saved "Language" preference. A value equal to the
							// current language does nothing at all.
							if(SelectLanguage(value)) return;
						}
					}
					// 適切でない場合は削除
					PlayerPrefs.DeleteKey("Language");
				}
			}
		}

		static public bool LoadCSV()
		{
			var lines = CSVReader.ReadCsv("Localization");
			for (int i = 0; i < lines.Count; i++)
			{
				var items = lines[i];
				if (i == 0)
				{
					if (items.Count < 2) return false;
					// The header row is always stored under "KEY", whatever its first cell held,
					// so SelectLanguage and GetLanguageIndex can find the language names.
					items[0] = "KEY";
					if (!string.Equals(items[0], "KEY"))
					{
						Debug.LogError("Invalid localization CSV file. The first value is expected to be 'KEY', followed by language columns.\nInstead found '" + items[0] + "' Localization");
						return false;
					}
					// Clearing at the header row makes a reload replace earlier rows instead of
					// colliding with them in Dictionary.Add.
					mDictionary.Clear();
				}
				AddCSV(items);
			}
			return true;
		}

		//========================================================================
		// Language
		//========================================================================
		static bool SelectLanguage(string language)
		{
			mLanguageIndex = -1;
			if (mDictionary.Count == 0) return false;
			string[] vals;
			if (mDictionary.TryGetValue("KEY", out vals))
			{
				for (var i = 0; i < vals.Length; i++)
				{
					if (vals[i] == language)
					{
						mLanguageIndex = i;
						mLanguage = language;
						PlayerPrefs.SetString("Language", mLanguage);
						// FindObjectsOfTypeAll also returns inactive objects. Objects whose
						// hideFlags equal NotEditable or HideAndDontSave are skipped, and each
						// remaining object refreshes its first UILocalize, FontLocalize and
						// ActiveObjectLocalize component.
						GameObject[] gameObjects = (GameObject[]) Resources.FindObjectsOfTypeAll (typeof(GameObject));
						foreach (GameObject gameObject in gameObjects) {
							if (gameObject.hideFlags == HideFlags.NotEditable
							   || gameObject.hideFlags == HideFlags.HideAndDontSave)
								continue;
							UILocalize uiLo = gameObject.GetComponent<UILocalize>();
							if (uiLo != null) {
								uiLo.OnLocalize();
							}
							FontLocalize fontLo = gameObject.GetComponent<FontLocalize>();
							if (fontLo != null) {
								fontLo.OnLocalize();
							}
							ActiveObjectLocalize actObjLo = gameObject.GetComponent<ActiveObjectLocalize>();
							if (actObjLo != null) {
								actObjLo.OnLocalize();
							}
						}

						return true;
					}
				}
			}

			return false;
		}

		static void AddCSV(List<string> values)
		{
			// Rows with fewer than two cells are dropped, and a repeated first cell makes
			// Dictionary.Add throw.
			if (values.Count < 2) return;
			var temp = new string[values.Count - 1];
			for (int i = 1; i < values.Count; ++i) temp[i - 1] = values[i];
			mDictionary.Add(values[0], temp);
		}

		static public string Get(string key)
		{
			// The first call, or any call after OnDisable, selects the saved "Language"
			// preference, or "English" when none is saved.
			if (!localizationHasBeenSet) language = PlayerPrefs.GetString("Language", "English");
			string[] vals;
			// Example: with rows "KEY,English,Japanese" and "greet,Hello,Konnichiwa", selecting
			// Japanese gives index 1 and Get("greet") returns "Konnichiwa". An unknown key, a row
			// too short for the index, or no selection returns the key itself.
			if (mLanguageIndex != -1 && mDictionary.TryGetValue(key, out vals))
			{
				if (mLanguageIndex < vals.Length)
					return vals[mLanguageIndex];
			}
			return key;
		}

		static public int GetLanguageIndex(string language)
		{
			int langIdx = -1;
			if (mDictionary.Count == 0) return langIdx;
			string[] vals;
			if (mDictionary.TryGetValue("KEY", out vals))
			{
				for (var i = 0; i < vals.Length; i++)
				{
					if (vals[i] == language)
					{
						langIdx = i;
						break;
					}
				}
			}
			return langIdx;
		}
	}
}
