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
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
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

		// Setting parent keeps the local values (every caller sets them after, or parents at the origin).
		public Transform parent { get { return par; } set { SetParent(value); } }

		/// <summary>
		/// Only the local values stay; Unity's parent setter instead keeps the world position,
		/// rotation and scale and changes the local ones.
		/// </summary>
		internal void SetParent(Transform p)
		{
			if (ReferenceEquals(p, par)) return;
			if (par != null) par.kids.Remove(this);
			par = p;
			if (p != null) p.kids.Add(this);
			Engine.Sync(go);
		}

		public Quaternion rotation
		{
			get { return par == null ? localRotation : par.rotation * localRotation; }
			set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }

		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
	}
}
