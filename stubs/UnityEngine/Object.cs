// Stands in for UnityEngine.Object (destroyed-is-null, Destroy, Instantiate, Find) and the small attribute/enum types.
using System;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		internal string nm;
		internal bool dead;

		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.nm : nm; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.nm = value; else nm = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return dead ? "null" : name + " (" + GetType().FullName + ")"; }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Engine.Destroy(obj, false); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub. Unity refuses to destroy an asset unless
		/// it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.Destroy(obj, true); }

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject g = c != null ? c.go : target as GameObject;
			if (g != null) g.keep = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Engine.comps) if (type.IsInstanceOfType(c) && c.go.activeInHierarchy) return c;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum KeyCode { Escape = 27 }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
