// Stands in for Unity's WWW (file:// and http:// read in the background), AssetBundle and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		readonly string url;
		byte[] data;
		string err;
		volatile bool done;
		AssetBundle bundle;

		public WWW(string url)
		{
			this.url = url;
			Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) data = File.ReadAllBytes(url.Substring(7));
					else
						using (HttpClient http = new HttpClient())   // a new client reads the proxy in force now
						using (HttpResponseMessage r = await http.GetAsync(url))
						{
							data = await r.Content.ReadAsByteArrayAsync();
							if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
						}
				}
				catch (Exception e) { err = e.Message; }
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return Engine.Text(bytes); } }
		public Texture2D texture { get { return new Texture2D { name = FileName() }; } }
		public AssetBundle assetBundle { get { return bundle ?? (bundle = new AssetBundle(bytes, FileName())); } }
		public AudioClip audioClip { get { return new AudioClip { name = FileName() }; } }
		string FileName() { return Path.GetFileNameWithoutExtension(url.Split('?')[0]); }
		public void Dispose() { }
	}

	// The bundle's bytes, read as text, list its asset names one a line; otherwise it holds one asset named after the file.
	// A line "NAME SECONDS" is a clip of that length; a model (GameObject) carries an Animation with the bundle's clips.
	public sealed class AssetBundle : Object
	{
		readonly string[] names;
		readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
		bool gone;

		internal AssetBundle(byte[] b, string name)
		{
			nm = name;
			string s = Engine.Text(b);
			names = s.Any(c => c == '\uFFFD' || c < ' ' && c != '\n' && c != '\r' && c != '\t') ? new string[0]
				: s.Split('\n').Select(x => x.Trim()).Where(x => x.Length > 0).ToArray();
			if (names.Length == 0) names = new[] { name };
			float f;
			for (int i = 0; i < names.Length; i++) {
				int sp = names[i].LastIndexOf(' ');
				if (sp > 0 && float.TryParse(names[i].Substring(sp + 1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) lengths[names[i] = names[i].Substring(0, sp)] = f;
			}
		}

		public Object Load(string name, Type type) { return gone ? null : Make(type, name); }
		public Object[] LoadAll(Type type) { return gone ? new Object[0] : names.Select(n => Make(type, n)).ToArray(); }

		Object Make(Type type, string n)
		{
			Object o = Engine.Blank(type, n);
			float f;
			if (lengths.TryGetValue(n, out f)) { if (o is AnimationClip) ((AnimationClip)o).length = f; if (o is AudioClip) ((AudioClip)o).length = f; }
			if (o is GameObject && lengths.Count > 0) {
				Animation a = ((GameObject)o).AddComponent<Animation>();
				foreach (KeyValuePair<string, float> c in lengths) a.AddClip(new AnimationClip { nm = c.Key, length = c.Value }, c.Key);
			}
			return o;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			gone = true;
		}

	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// A text file ResourcesFolder/path(.txt|.bytes) gives a TextAsset; otherwise a blank asset: a prefab object
		// named after the path (its component of the asked type) or a placeholder of the asked type. One per path.
		public static Object Load(string path, Type type)
		{
			string name = Path.GetFileName(path), file = null;
			if (type.IsAssignableFrom(typeof(TextAsset)))
				file = new[] { ".txt", ".bytes" }.Select(x => Path.Combine(Engine.ResourcesFolder, path + x)).FirstOrDefault(File.Exists);
			bool prefab = file == null && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type));
			string key = (file != null ? "text:" : prefab ? "prefab:" : type.FullName + ":") + path;
			Object o;
			if (!cache.TryGetValue(key, out o) || o == null)
				cache[key] = o = file != null ? new TextAsset { nm = name, data = File.ReadAllBytes(file) }
					: prefab ? new GameObject(name, true) : Engine.Blank(type, name);
			if (!prefab || !typeof(Component).IsAssignableFrom(type)) return o;
			GameObject g = (GameObject)o;
			return g.GetComponent(type) ?? (type.IsAbstract ? null : g.AddComponent(type));
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
		internal static void Forget() { cache.Clear(); }
	}
}
