// Stands in for Unity's Screen, Application (Android), PlayerPrefs (in memory, or a file the host gives), Resources (text files of the output's Resources/ folder, blank art), TextAsset and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Screen {
		/// <summary>
		/// Fixed at 1280x720 unless the host changes it, unlike Unity, which reports the real
		/// screen.
		/// </summary>
		internal static int w = 1280, h = 720;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public static class Application {
		/// <summary>
		/// Always Android here, whatever the host, while Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;
		public static void OpenURL(string url){ Console.WriteLine("OpenURL " + url); }
		public static void Quit(){ Console.WriteLine("Quit"); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> d = new Dictionary<string, int>();
		internal static string file;
		public static int GetInt(string key, int defaultValue = 0){ return d.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value){ d[key] = value; Write(); }
		public static bool HasKey(string key){ return d.ContainsKey(key); }
		public static void DeleteAll(){ d.Clear(); Write(); }
		// the file holds one key=value a line
		internal static void Write(){ if (file != null) File.WriteAllLines(file, d.Select(kv => kv.Key + "=" + kv.Value)); }
		internal static void Read(){
			d.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string l in File.ReadAllLines(file)) { int i = l.LastIndexOf('='); if (i > 0) d[l.Substring(0, i)] = int.Parse(l.Substring(i + 1)); }
		}
	}

	public static class Resources {
		// TextAsset: Resources/<path>(.txt|.xml) beside the running program; art: a blank placeholder
		public static Object Load(string path, Type systemTypeInstance){
			string n = Path.GetFileName(path);
			if (systemTypeInstance == typeof(TextAsset)) {
				foreach (string ext in new[] { "", ".txt", ".xml" }) {
					string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { nm = n };
				}
				return null;
			}
			// Art gives an empty object with only a name, while Unity loads the asset's data.
			if (typeof(Texture).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Sprite)) {
				var o = (Object)Activator.CreateInstance(systemTypeInstance, true);
				o.nm = n;
				return o;
			}
			return null;
		}
	}

	public class TextAsset : Object {
		string s;
		internal TextAsset(string text){ s = text; }
		public string text { get { return s; } }
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}
}
