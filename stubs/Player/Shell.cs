// Stand-in for the player's screen and touch: the typed commands show, tap, back, wait and quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Shell
{
	/// <summary>Runs one command; returns the seconds to wait before the next one.</summary>
	public static float Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return 0;
		switch (words[0]) {
		case "show": Show(output); break;
		case "tap":
			// NAME may hold spaces ("UI Root/..."): the longest active name the line starts with.
			string rest = line.Trim().Substring(3).Trim();
			string name = Named().Keys.Where(k => rest.StartsWith(k + " ")).OrderByDescending(k => k.Length).FirstOrDefault() ?? (words.Length > 1 ? words[1] : "");
			words = rest.Substring(Math.Min(name.Length, rest.Length)).Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 1) { output.WriteLine("usage: tap NAME METHOD [ARG]"); break; }
			output.WriteLine(Tap(name, words[0], words.Length > 1 ? words[1] : null));
			break;
		case "back": Engine.PressKey(KeyCode.Escape); output.WriteLine("ok"); break;
		case "wait":
			float seconds;
			if (words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return seconds;
			output.WriteLine("usage: wait SECONDS"); break;
		case "quit": Engine.QuitRequested = true; break;
		case "calls":
			foreach (string c in Phone.Calls.ToArray()) output.WriteLine(c);
			foreach (string u in Engine.OpenedUrls.ToArray()) output.WriteLine("opened link " + u);
			break;
		default: output.WriteLine("commands: show, tap NAME METHOD [ARG], back, wait SECONDS, quit"); break;
		}
		return 0;
	}

	/// <summary>Active objects by their unique path; siblings of one name get #2, #3...</summary>
	public static Dictionary<string, GameObject> Named()
	{
		Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
		Walk(Engine.Roots.Where(g => g != null && g.activeSelf).ToList(), "", named);
		return named;
	}

	static void Walk(List<GameObject> objects, string prefix, Dictionary<string, GameObject> named)
	{
		Dictionary<string, int> seen = new Dictionary<string, int>();
		foreach (GameObject go in objects) {
			int n;
			seen.TryGetValue(go.name, out n);
			seen[go.name] = ++n;
			string path = prefix + go.name + (n > 1 ? "#" + n : "");
			named[path] = go;
			List<GameObject> children = new List<GameObject>();
			foreach (Transform t in go.transform) {
				if (t != null && t.gameObject.activeSelf) children.Add(t.gameObject);
			}
			Walk(children, path + "/", named);
		}
	}

	public static void Show(TextWriter output)
	{
		foreach (KeyValuePair<string, GameObject> pair in Named()) {
			List<string> parts = new List<string>();
			foreach (Component c in pair.Value.GetComponents<Component>()) {
				string d = Describe(c);
				if (d != null) parts.Add(d);
			}
			output.WriteLine(pair.Key + (parts.Count > 0 ? "  " + string.Join("  ", parts) : ""));
		}
	}

	static string Describe(Component c)
	{
		if (c is UILabel) return "label=\"" + ((UILabel)c).text + "\"";
		if (c is UISprite) return string.IsNullOrEmpty(((UISprite)c).spriteName) ? null : "sprite=" + ((UISprite)c).spriteName;
		if (c is UITexture) return ((UITexture)c).mainTexture == null ? null : "texture=" + ((UITexture)c).mainTexture.name;
		if (c is UIToggle) return "toggle=" + ((UIToggle)c).value;
		if (c is AudioSource) return ((AudioSource)c).isPlaying && ((AudioSource)c).clip != null ? "playing=" + ((AudioSource)c).clip.name : null;
		if (c is UISlider) return "slider=" + ((UISlider)c).value.ToString("0.##", CultureInfo.InvariantCulture);
		if (c is MonoBehaviour && c.GetType().Assembly == typeof(AppManager).Assembly && !c.GetType().Name.StartsWith("UI")) return "[" + c.GetType().Name + "]";
		return null;
	}

	/// <summary>Sends METHOD to the object as a scene's button does; a field or property of that name is set from ARG (typing into an input).</summary>
	public static string Tap(string name, string method, string arg)
	{
		GameObject go;
		Dictionary<string, GameObject> named = Named();
		// A name may leave out its parents when its ending is unique.
		List<GameObject> ends = named.Where(n => n.Key.EndsWith("/" + name)).Select(n => n.Value).ToList();
		if (!named.TryGetValue(name, out go) && ends.Count == 1) go = ends[0];
		if (go == null) return "no active object " + name;
		foreach (Component c in go.GetComponents<Component>()) {
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == method).OrderBy(x => x.GetParameters().Length == (arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
				if (m != null) {
					// A one-value message gets ARG as its type: a bool (OnPress), a number, or the object it names (a button's sender).
					Type pt = m.GetParameters().Length == 1 ? m.GetParameters()[0].ParameterType : typeof(string);
					GameObject pressed;
					if (arg == null) go.SendMessage(method);
					else if (pt == typeof(GameObject) && named.TryGetValue(arg, out pressed)) go.SendMessage(method, pressed);
					else go.SendMessage(method, pt == typeof(string) || pt == typeof(object) ? arg : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture));
					return "ok";
				}
				PropertyInfo p = t.GetProperty(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && arg != null) { p.SetValue(c, Convert.ChangeType(arg, p.PropertyType, CultureInfo.InvariantCulture)); return "ok"; }
				FieldInfo f = t.GetField(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null && arg != null) { f.SetValue(c, Convert.ChangeType(arg, f.FieldType, CultureInfo.InvariantCulture)); return "ok"; }
			}
		}
		return "no method " + method + " on " + name;
	}
}
