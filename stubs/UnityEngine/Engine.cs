// Stands in for the Unity player loop: frames, lifecycle messages, coroutines, destroy, instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator it;
		internal MonoBehaviour owner;
		internal string name;
		internal object wait;
		internal double until;
		internal int frame, ran;
		internal bool done, stopped;
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objs = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>();
		internal static List<Component> made;
		internal static double now;
		internal static int frame;
		internal static string level = "";
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static int building;
		static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
		static readonly List<Coroutine> cos = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Action> posts = new List<Action>();
		static readonly List<KeyValuePair<string, AsyncOperation>> levels = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();
		static string data;

		public static string DataFolder
		{
			get { return data; }
			set { data = value; if (value != null) foreach (string d in new[] { "files", "cache", "data" }) Directory.CreateDirectory(Path.Combine(value, d)); }
		}

		internal static string Sub(string d) { return data == null ? null : Path.Combine(data, d); }

		public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Action<string> LevelLoader;
		public static TextWriter Log = Console.Error;
		public static Func<Type, bool> IsWidget = t => t.Assembly == typeof(Engine).Assembly || t.Name.StartsWith("UI");
		public static bool QuitRequested;
		public static List<string> OpenedUrls = new List<string>();
		// Scene filling: "DeclaringType.field" -> the component a prefab for that field carries; fields left empty.
		public static Dictionary<string, Type> PrefabFields = new Dictionary<string, Type>();
		public static HashSet<string> UnfilledFields = new HashSet<string>();

		public static IList<GameObject> Roots { get { return objs.Where(g => g.transform.parent == null && !g.asset).ToList(); } }

		internal static void Write(string s)
		{
			TextWriter w = Log;
			if (w != null) lock (w) w.WriteLine(s);
		}

		internal static void Fail(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Write("Exception: " + e);
		}

		internal static string Text(byte[] b) { return Encoding.UTF8.GetString(b).TrimStart('\uFEFF'); }

		static void Run(Action a) { try { a(); } catch (Exception e) { Fail(e); } }

		public static void Step(float deltaSeconds)
		{
			frame++;
			now += deltaSeconds;
			lock (keysNext) { keysDown = keysNext; keysNext = new HashSet<KeyCode>(); }
			Action[] todo;
			lock (posts) { todo = posts.ToArray(); posts.Clear(); }
			foreach (Action a in todo) Run(a);
			while (levels.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> l = levels[0];
				levels.RemoveAt(0);
				foreach (GameObject g in Roots) if (!g.keep) Kill(g);
				level = l.Key;
				if (LevelLoader != null) Run(() => LevelLoader(l.Key));
				l.Value.isDone = true;
			}
			RunStarts();
			foreach (Component c in comps.ToArray())
				if (c.live && c.started && !c.dead) Call(c, "Update");
			for (bool any = true; any; )
			{
				any = false;
				foreach (Coroutine c in cos.ToArray())
					if (!c.stopped && !c.done && c.ran != frame && Ready(c)) { Advance(c); any = true; }
			}
			while (doomed.Count > 0)
			{
				Object[] d = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in d) Kill(o);
			}
			keysDown = new HashSet<KeyCode>();
		}

		public static void Post(Action a) { lock (posts) posts.Add(a); }

		public static void SendMessageTo(string objectName, string method, string arg)
		{
			Post(() =>
			{
				GameObject g = GameObject.Find(objectName);
				if (g == null) Debug.Log("SendMessage: object " + objectName + " not found!");
				else g.SendMessage(method, arg);
			});
		}

		public static void PressKey(KeyCode key) { lock (keysNext) keysNext.Add(key); }

		internal static AsyncOperation LoadLevel(string name)
		{
			AsyncOperation op = new AsyncOperation();
			levels.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		public static void Reset()
		{
			foreach (Component c in comps) c.dead = true;
			foreach (GameObject g in objs) g.dead = true;
			objs.Clear(); comps.Clear(); starts.Clear(); cos.Clear(); doomed.Clear(); levels.Clear(); prefabs.Clear();
			PrefabFields.Clear(); UnfilledFields.Clear(); OpenedUrls.Clear();
			lock (posts) posts.Clear();
			lock (keysNext) keysNext.Clear();
			keysDown = new HashSet<KeyCode>();
			made = null; building = 0; now = 0; frame = 0; level = ""; QuitRequested = false;
			Screen.width = 720; Screen.height = 1280;
			PlayerPrefs.Forget();
			Resources.Forget();
		}

		// ---- messages ----

		static MethodInfo[] Methods(Type t, string name)
		{
			Tuple<Type, string> key = Tuple.Create(t, name);
			MethodInfo[] m;
			if (!methods.TryGetValue(key, out m))
			{
				List<MethodInfo> l = new List<MethodInfo>();
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					l.AddRange(b.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.Where(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1));
				methods[key] = m = l.ToArray();
			}
			return m;
		}

		internal static MethodInfo Method(Type t, string name, int args)
		{
			return Methods(t, name).FirstOrDefault(x => x.GetParameters().Length == args);
		}

		static object Invoke(Component c, MethodInfo m, object[] args)
		{
			try { return m.Invoke(c, args); }
			catch (Exception e) { Fail(e); return null; }
		}

		// A lifecycle message (Awake, Start, Update...) to a MonoBehaviour.
		internal static object Call(Component c, string name)
		{
			MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), name, 0) : null;
			return m == null ? null : Invoke(c, m, null);
		}

		internal static void Send(GameObject g, string name, object value, SendMessageOptions options)
		{
			bool got = false;
			if (g.activeInHierarchy)
				foreach (Component c in g.comps.ToArray())
				{
					MethodInfo[] ms = c is MonoBehaviour && !c.dead ? Methods(c.GetType(), name) : new MethodInfo[0];
					if (ms.Length == 0) continue;
					MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (value != null ? 1 : 0)) ?? ms[0];
					got = true;
					IEnumerator e = Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
					if (e != null) ((MonoBehaviour)c).StartCoroutine(e);
				}
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- activation ----

		internal static void Sync(GameObject g)
		{
			if (building > 0 || g.dead) return;
			foreach (Component c in g.comps.ToArray()) SyncComp(c);
			foreach (Transform t in g.transform.kids.ToArray()) Sync(t.go);
		}

		// Awake on first activation, then OnEnable/OnDisable as (active in hierarchy and enabled) changes.
		internal static void SyncComp(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (building > 0 || m == null || m.dead) return;
			if (!m.awoken && m.go.activeInHierarchy) { m.awoken = true; Call(m, "Awake"); }
			bool active = m.go.activeInHierarchy, want = active && m.en && !m.dead;
			if (want && !m.live)
			{
				m.live = true;
				if (!m.started) starts.Add(m);
				Call(m, "OnEnable");
			}
			else if (!want && m.live) { m.live = false; Call(m, "OnDisable"); }
			if (!active) StopCo(m, null);
		}

		static void RunStarts()
		{
			while (starts.Count > 0)
			{
				MonoBehaviour[] s = starts.ToArray();
				starts.Clear();
				foreach (MonoBehaviour m in s)
				{
					if (!m.live || m.started || m.dead) continue;
					m.started = true;
					IEnumerator e = Call(m, "Start") as IEnumerator;
					if (e != null) m.StartCoroutine(e);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCo(MonoBehaviour m, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (m.dead || !m.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { it = e, owner = m, name = name };
			cos.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.ran = frame;
			bool more = false;
			try { more = c.it.MoveNext(); } catch (Exception e) { Fail(e); }
			if (c.stopped) return;
			if (!more) { c.done = true; cos.Remove(c); return; }
			c.wait = c.it.Current;
			c.frame = frame + 1;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) c.until = now + w.seconds;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (frame < c.frame) return false;
			if (w is WaitForSeconds) return now >= c.until;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		internal static void StopCo(MonoBehaviour m, string name)
		{
			foreach (Coroutine c in cos.ToArray())
				if (ReferenceEquals(c.owner, m) && (name == null || c.name == name)) { c.stopped = true; cos.Remove(c); }
		}

		// ---- destroy ----

		internal static void Destroy(Object o, bool immediate)
		{
			if ((object)o == null || o.dead) return;
			if (immediate) Kill(o);
			else if (!doomed.Contains(o)) doomed.Add(o);
		}

		static void Kill(Object o)
		{
			if (o.dead) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				if (g.transform.parent != null) g.transform.parent.kids.Remove(g.transform);
				KillGo(g);
			}
			else if (c is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (c != null) { KillComp(c); c.go.comps.Remove(c); }
			else o.dead = true;
		}

		static void KillGo(GameObject g)
		{
			foreach (Transform t in g.transform.kids.ToArray()) KillGo(t.go);
			foreach (Component c in g.comps.ToArray()) KillComp(c);
			objs.Remove(g);
			g.dead = true;
		}

		static void KillComp(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null)
			{
				if (m.live) { m.live = false; Call(m, "OnDisable"); }
				StopCo(m, null);
				if (m.awoken) Call(m, "OnDestroy");
			}
			comps.Remove(c);
			c.dead = true;
		}

		// ---- instantiate: a copy of the tree; references into the source tree point into the copy ----

		internal static Object Clone(Object o)
		{
			if ((object)o == null || o.dead) throw new ArgumentException("The Object you want to instantiate is null.");
			Component oc = o as Component;
			GameObject src = oc != null ? oc.go : o as GameObject;
			if (src == null)
			{
				Object a = o.Copy();
				a.nm = o.nm + "(Clone)";
				return a;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> copies = new List<Component>();
			GameObject g = CloneGo(src, null, map, copies);
			g.nm = src.nm + "(Clone)";
			foreach (Component c in copies) Remap(c, map);
			Sync(g);
			return oc != null ? map[oc] : g;
		}

		static GameObject CloneGo(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject g = new GameObject(s.nm) { self = s.self };
			Transform t = g.transform, st = s.transform;
			map[s] = g;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) t.SetParent(parent);
			foreach (Component c in s.comps)
			{
				if (c is Transform) continue;
				Component k = (Component)c.Copy();
				k.awoken = k.live = k.started = false;
				g.Attach(k, false);
				map[c] = k;
				copies.Add(k);
			}
			foreach (Transform ch in st.kids) CloneGo(ch.go, t, map, copies);
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) f.SetValue(c, MapValue(f.GetValue(c), map));
		}

		// Object references are remapped; arrays and generic collections are copied (so the copy owns its own).
		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			Object u = v as Object, r;
			if (u != null) return map.TryGetValue(u, out r) ? r : v;
			Type t = v == null ? null : v.GetType();
			IList l = null;
			if (v is Array) l = (IList)((Array)v).Clone();
			else if (t != null && t.IsGenericType && t.Namespace == "System.Collections.Generic")
			{
				ConstructorInfo ci = t.GetConstructors().FirstOrDefault(k =>
				{
					ParameterInfo[] p = k.GetParameters();
					return p.Length == 1 && p[0].ParameterType.IsInterface && p[0].ParameterType.IsAssignableFrom(t);
				});
				if (ci == null) return v;
				v = ci.Invoke(new[] { v });
				l = v as IList;
			}
			if (l == null) return v;
			for (int i = 0; i < l.Count; i++)
			{
				u = l[i] as Object;
				if (u != null && map.TryGetValue(u, out r)) l[i] = r;
			}
			return l;
		}

		// ---- scene building ----

		// Prefabs for PrefabFields are made once per scene build (their fields may point at that scene).
		public static void BuildScene(Action build)
		{
			bool top = made == null;
			if (top) { made = new List<Component>(); prefabs.Clear(); }
			building++;
			try { build(); if (top) Fill(made); }
			finally { building--; if (top) made = null; }
			if (building > 0) return;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && !c.dead && !c.awoken && c.go.activeInHierarchy) { c.awoken = true; Call(c, "Awake"); }
			foreach (Component c in comps.ToArray()) SyncComp(c);
		}

		public static GameObject Prefab<T>(string name) where T : Component { return Prefab(typeof(T), name); }

		static GameObject Prefab(Type type, string name)
		{
			bool top = made == null;
			if (top) made = new List<Component>();
			building++;
			GameObject g = new GameObject(name, true);
			try { g.AddComponent(type); if (top) Fill(made); }
			finally { building--; if (top) made = null; }
			return g;
		}

		static void Fill(List<Component> list)
		{
			Dictionary<Component, int> depth = new Dictionary<Component, int>();
			for (int i = 0; i < list.Count; i++)
			{
				Component c = list[i];
				int d, before = list.Count;
				depth.TryGetValue(c, out d);
				// Components made while filling count one level deeper than the component whose
				// fields made them. From depth 3 on, their own fields stay unfilled, which ends a
				// chain of new objects each making more.
				if (c.dead || d >= 3) continue;
				for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), false)) continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) || f.GetValue(c) != null) continue;
						object v = Value(c, f);
						if (v != null) f.SetValue(c, v);
					}
				for (int j = before; j < list.Count; j++) depth[list[j]] = d + 1;
			}
		}

		/// <summary>
		/// Unity leaves an unassigned serialized reference null, but here it gets a value. A
		/// PrefabFields entry gets one prefab shared for the scene build. A GameObject or Transform
		/// field gets a new child named after the field, and so does a widget component. Other
		/// component or interface fields take an existing match or a new child. Any other
		/// non-abstract Object type gets a Blank placeholder.
		/// </summary>
		static object Value(Component c, FieldInfo f)
		{
			Type ft = f.FieldType, pt;
			string key = f.DeclaringType.Name + "." + f.Name;
			if (UnfilledFields.Contains(key)) return null;
			if (PrefabFields.TryGetValue(key, out pt))
			{
				GameObject p;
				if (!prefabs.TryGetValue(key, out p) || p == null) prefabs[key] = p = Prefab(pt, f.Name);
				return ft == typeof(GameObject) ? p : (object)p.GetComponent(ft);
			}
			if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			if (ft == typeof(GameObject)) return Child(c, f.Name);
			if (ft == typeof(Transform)) return Child(c, f.Name).transform;
			bool comp = typeof(Component).IsAssignableFrom(ft);
			if (comp && !ft.IsAbstract && IsWidget(ft)) return Child(c, f.Name).AddComponent(ft);
			if (comp || ft.IsInterface)
			{
				GameObject root = Root(c.go);
				Component e = comps.FirstOrDefault(x => x != c && ft.IsInstanceOfType(x) && (!Root(x.go).asset || Root(x.go) == root));
				return e != null || !comp || ft.IsAbstract ? e : Child(c, f.Name).AddComponent(ft);
			}
			return typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract ? Blank(ft, f.Name) : null;
		}

		static GameObject Root(GameObject g) { return g.transform.parent == null ? g : Root(g.transform.parent.go); }

		static GameObject Child(Component c, string name)
		{
			GameObject g = new GameObject(name);
			g.transform.SetParent(c.transform);
			return g;
		}

		// A placeholder asset of the asked type (components ride on an object that is not in the scene).
		internal static Object Blank(Type type, string name)
		{
			if (type == typeof(GameObject)) return new GameObject(name, true);
			if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, true).AddComponent(type);
			Object o = (Object)Activator.CreateInstance(type, true);
			o.nm = name;
			return o;
		}
	}
}
