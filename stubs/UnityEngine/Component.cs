// Stands in for UnityEngine.Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Component : Object
	{
		internal GameObject go;
		internal bool awoken, live, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Animation animation { get { return go.animation; } }
	}

	public abstract class Behaviour : Component
	{
		internal bool en = true;

		public bool enabled
		{
			get { return en; }
			set { if (en == value) return; en = value; if (go != null) Engine.SyncComp(this); }
		}
	}

	public abstract class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCo(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			if (Engine.Method(GetType(), methodName, 0) == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCo(this, Engine.Call(this, methodName) as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName) { Engine.StopCo(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCo(this, null); }
	}

	public sealed class Transform : Component, IEnumerable
	{
		Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		// Setting parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent { get { return par; } set { SetParent(value, true); } }

		internal void SetParent(Transform p, bool keepWorld)
		{
			if (ReferenceEquals(p, par)) return;
			Vector3 pos = position, sc = lossyScale;
			Quaternion rot = rotation;
			if (par != null) par.kids.Remove(this);
			par = p;
			if (p != null) p.kids.Add(this);
			if (keepWorld)
			{
				position = pos;
				rotation = rot;
				localScale = p == null ? sc : Div(sc, p.lossyScale);
			}
			Engine.Sync(go);
		}

		public Vector3 position
		{
			get { return par == null ? localPosition : par.TransformPoint(localPosition); }
			set { localPosition = par == null ? value : par.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return par == null ? localRotation : par.rotation * localRotation; }
			set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}

		public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return par == null ? v : par.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = par == null ? p : par.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(localRotation) * (v - localPosition), localScale);
		}

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string s in name.Split('/'))
			{
				t = t.kids.FirstOrDefault(k => k.go.nm == s);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
	}
}
