// Stands in for UnityEngine.GameObject: components, activation, lookup and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset, keep;
		readonly Transform tr = new Transform();

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			nm = name;
			this.asset = asset;
			Engine.objs.Add(this);
			Attach(tr, false);
		}

		internal void Attach(Component c, bool fresh)
		{
			c.go = this;
			comps.Add(c);
			Engine.comps.Add(c);
			if (fresh && Engine.made != null) Engine.made.Add(c);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return !dead && self && (tr.parent == null ? !asset : tr.parent.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.Sync(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c, true);
			Engine.SyncComp(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component { return comps.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return InChildren<T>(false, new List<T>()).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return InChildren<T>(includeInactive, new List<T>()).ToArray(); }

		List<T> InChildren<T>(bool all, List<T> found) where T : Component
		{
			if (all || activeInHierarchy) found.AddRange(comps.OfType<T>());
			foreach (Transform t in tr.kids) t.go.InChildren(all, found);
			return found;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, options); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Active objects only; "a/b" matches by path from any ancestor, "/a/b" from a root.
		public static GameObject Find(string name)
		{
			string[] p = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.objs)
			{
				if (!g.activeInHierarchy) continue;
				Transform t = g.tr;
				int i = p.Length - 1;
				while (i >= 0 && t != null && t.go.nm == p[i]) { t = t.parent; i--; }
				if (i < 0 && (!name.StartsWith("/") || t == null)) return g;
			}
			return null;
		}
	}
}
