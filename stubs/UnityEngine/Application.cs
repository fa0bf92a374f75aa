// Stands in for Unity's Application, Screen, Time, Input, Debug, Random and PlayerPrefs (kept in DataFolder/prefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Always false here, while Unity reports true when running in the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get { return Engine.Sub("files"); } }
		public static string temporaryCachePath { get { return Engine.Sub("cache"); } }
		public static string dataPath { get { return Engine.Sub("data"); } }
		public static string loadedLevelName { get { return Engine.level; } }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.LoadLevel(levelName); }
		/// <summary>
		/// Only raises Engine.QuitRequested, where Unity closes the player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>
		/// The URL is only recorded in Engine.OpenedUrls; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Settable here, unlike Unity's read-only Screen.width and Screen.height.
		/// </summary>
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(Text(message)); }
		public static void LogWarning(object message) { Engine.Write("Warning: " + Text(message)); }
		public static void LogError(object message) { Engine.Write("Error: " + Text(message)); }
		static string Text(object m) { return m == null ? "Null" : m.ToString(); }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random(Environment.TickCount);
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, string> vals;   // key -> 's'+text or 'i'+number
		static string file;

		static Dictionary<string, string> Prefs()
		{
			string f = Engine.DataFolder == null ? null : Path.Combine(Engine.DataFolder, "prefs.txt");
			if (vals != null && f == file) return vals;
			vals = new Dictionary<string, string>();
			file = f;
			if (f != null && File.Exists(f))
				foreach (string line in File.ReadAllLines(f))
				{
					int i = line.IndexOf('\t');
					if (i > 0) vals[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
				}
			return vals;
		}

		static string Get(string key, char type)
		{
			lock (gate)
			{
				string v;
				return Prefs().TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
			}
		}

		static void Put(string key, string v)
		{
			lock (gate)
			{
				if (v == null) Prefs().Remove(key); else Prefs()[key] = v;
				// Every change rewrites prefs.txt at once, while Unity writes preferences to disk
				// on Save or on quit.
				Write();
			}
		}

		static void Write()
		{
			if (file != null) File.WriteAllLines(file, vals.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Put(key, "s" + value); }
		public static void SetInt(string key, int value) { Put(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void DeleteKey(string key) { Put(key, null); }
		public static void Save() { lock (gate) { Prefs(); Write(); } }
		internal static void Forget() { lock (gate) vals = null; }
	}
}
