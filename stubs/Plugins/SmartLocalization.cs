// Stands in for the SmartLocalization plug-in: texts from Resources/Localization/<code>.txt, one key=value a line ("\n" in a value is a line break).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager : MonoBehaviour
	{
		// One manager for the whole run, kept outside the scenes (the plug-in's DontDestroyOnLoad object).
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public static LanguageManager Instance {
			get {
				if ((object)instance == null) instance = new LanguageManager();
				return instance;
			}
		}

		public static bool HasInstance { get { return (object)instance != null; } }

		public void ChangeLanguage(string languageName)
		{
			TextAsset file = Resources.Load("Localization/" + languageName, typeof(TextAsset)) as TextAsset;
			if (file == null) {
				Debug.Log("LanguageManager: no language file for " + languageName);
				return;
			}
			texts.Clear();
			foreach (string line in file.text.Split('\n')) {
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
			OnChangeLanguage?.Invoke(this);
		}

		// A missing key gives null, as in the plug-in.
		public string GetTextValue(string key)
		{
			string value;
			if (texts.TryGetValue(key, out value)) return value;
			Debug.Log("LanguageManager: Invalid Key: " + key);
			return null;
		}
	}
}
