// Stand-in for NGUI 3.0.x NGUITools: the helpers the app calls.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab, made a child of parent at its origin (as NGUI does), and active.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = new Vector3(0f, 0f, 0f);
			t.localRotation = new Quaternion(0f, 0f, 0f, 1f);
			t.localScale = new Vector3(1f, 1f, 1f);
		}
		if (go != null) go.SetActive(true);
		return go;
	}

	// Unity 4 nesting as NGUI handles it: activating an object whose children are all inactive activates them too.
	public static void SetActive(GameObject go, bool state)
	{
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) Activate(t.GetChild(i));
	}

	public static void Destroy(Object obj)
	{
		if (obj != null) Object.Destroy(obj);
	}

	public static void Broadcast(string funcName)
	{
		foreach (GameObject go in ActiveObjects()) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}

	public static void Broadcast(string funcName, object param)
	{
		foreach (GameObject go in ActiveObjects()) go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}

	static List<GameObject> ActiveObjects()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject root in new List<GameObject>(Engine.Roots)) Collect(root.transform, list);
		return list;
	}

	static void Collect(Transform t, List<GameObject> list)
	{
		if (!t.gameObject.activeSelf) return;
		list.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), list);
	}
}
