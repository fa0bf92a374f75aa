// Stand-in for the iTween tweening library: Hash, MoveBy and RotateBy (linear motion, loopType none/loop/pingPong).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool rotate, back;
	Vector3 amount;
	float time, delay, start, done;
	string loop;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) h.Add(args[i], args[i + 1]);
		return h;
	}

	// Moves the object by amount (or x, y, z) in its local space over time seconds.
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, false); }

	// Turns the object by amount (or x, y, z) in whole turns over time seconds.
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLower()] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.rotate = rotate;
		t.amount = a.Contains("amount") ? (Vector3)a["amount"] : new Vector3(F(a, "x", 0f), F(a, "y", 0f), F(a, "z", 0f));
		if (rotate) t.amount = t.amount * 360f;
		t.time = F(a, "time", 1f);
		t.delay = F(a, "delay", 0f);
		t.loop = a.Contains("looptype") ? a["looptype"].ToString().ToLower() : "none";
		t.start = Time.time;
		if (t.time <= 0f && t.delay <= 0f) t.Update();
	}

	static float F(Hashtable a, string key, float def) { return a.Contains(key) ? Convert.ToSingle(a[key]) : def; }

	void Update()
	{
		float t = Time.time - start - delay;
		if (t < 0f) return;
		float p = time > 0f ? Math.Min(1f, t / time) : 1f;
		Apply(back ? 1f - p : p);
		if (p < 1f) return;
		if (loop == "pingpong") back = !back;
		else if (loop == "loop") Apply(0f);
		else { Destroy(this); return; }
		start = Time.time;
		delay = 0f;
	}

	// Moves or turns the object from fraction `done` of the way to fraction f.
	void Apply(float f)
	{
		Vector3 d = amount * (f - done);
		done = f;
		if (rotate) transform.Rotate(d);
		else transform.localPosition = transform.localPosition + d;
	}
}
