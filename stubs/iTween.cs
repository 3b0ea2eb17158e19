// Stand-in for iTween: linear tweens on scaled time (ease types accepted, not shaped), oncomplete by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutSine, easeInOutSine, easeOutCubic, easeOutBack }
	public enum LoopType { none, pingPong }

	string kind;
	Hashtable h;
	float delay, time, born;
	bool local, running, preset;
	LoopType loop;
	Vector3 a, b;
	Quaternion q0;
	Renderer[] rens;
	Color[] c0, c1;

	public static Hashtable Hash(params object[] args)
	{
		var t = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) t[args[i]] = args[i + 1];
		return t;
	}

	static float F(Hashtable h, string k, float def) => h[k] == null ? def : Convert.ToSingle(h[k]);
	static Vector3 V(Hashtable h, string k, Vector3 cur) =>
		h[k] is Vector3 v ? v : new Vector3(F(h, "x", cur.x), F(h, "y", cur.y), F(h, "z", cur.z));

	static iTween Go(GameObject g, string kind, Hashtable h)
	{
		var t = g.AddComponent<iTween>();
		t.kind = kind;
		t.h = h;
		t.delay = F(h, "delay", 0);
		t.time = F(h, "time", 1);
		t.local = h["islocal"] is bool l && l;
		object lt = h["looptype"];
		t.loop = lt is LoopType x ? x : LoopType.none;
		t.born = Time.time;
		return t;
	}

	public static void MoveTo(GameObject g, Vector3 p, float time) => MoveTo(g, Hash("position", p, "time", time));
	public static void MoveTo(GameObject g, Hashtable h) => Go(g, "move", h);
	public static void MoveFrom(GameObject g, Hashtable h)
	{
		iTween t = Go(g, "move", h);
		t.preset = true;
		t.b = t.Pos;
		t.Pos = V(h, "position", t.b);
	}
	public static void MoveBy(GameObject g, Hashtable h) => Go(g, "moveby", h);
	public static void ScaleTo(GameObject g, Hashtable h) => Go(g, "scale", h);
	public static void ScaleFrom(GameObject g, Vector3 s, float time) => ScaleFrom(g, Hash("scale", s, "time", time));
	public static void ScaleFrom(GameObject g, Hashtable h)
	{
		iTween t = Go(g, "scale", h);
		t.preset = true;
		t.b = g.transform.localScale;
		g.transform.localScale = V(h, "scale", t.b);
	}
	public static void RotateBy(GameObject g, Vector3 amount, float time) => RotateBy(g, Hash("amount", amount, "time", time));
	public static void RotateBy(GameObject g, Hashtable h) => Go(g, "rotateby", h);
	public static void FadeTo(GameObject g, float alpha, float time) => FadeTo(g, Hash("alpha", alpha, "time", time));
	/// <summary>
	/// Forwards only the alpha (or amount), time and delay, so an oncomplete or other key given to
	/// FadeTo is dropped, unlike iTween.
	/// </summary>
	public static void FadeTo(GameObject g, Hashtable h) => ColorTo(g, Hash("a", F(h, "alpha", F(h, "amount", 0)), "time", h["time"], "delay", h["delay"]));
	public static void FadeFrom(GameObject g, float alpha, float time) => FadeFrom(g, Hash("alpha", alpha, "time", time));
	public static void FadeFrom(GameObject g, Hashtable h)
	{
		iTween t = Go(g, "color", h);
		t.preset = true;
		t.Colors();
		t.c1 = (Color[])t.c0.Clone();
		float al = F(h, "alpha", F(h, "amount", 0));
		foreach (Renderer r in t.rens) { Color c = r.material.color; c.a = al; r.material.color = c; }
	}
	public static void ColorTo(GameObject g, Hashtable h) => Go(g, "color", h);
	public static void PunchPosition(GameObject g, Hashtable h) => Go(g, "punch", h);
	public static void ShakePosition(GameObject g, Vector3 amount, float time) => ShakePosition(g, Hash("amount", amount, "time", time));
	public static void ShakePosition(GameObject g, Hashtable h) => Go(g, "shake", h);
	public static void Stop(GameObject g) { foreach (iTween t in g.GetComponents<iTween>()) DestroyImmediate(t); }

	Vector3 Pos
	{
		get => local ? transform.localPosition : transform.position;
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Colors()
	{
		rens = GetComponentsInChildren<Renderer>();
		c0 = Array.ConvertAll(rens, r => r.material.color);
	}

	void Begin()
	{
		running = true;
		foreach (iTween t in GetComponents<iTween>()) if (t != this && t.running && t.kind == kind) DestroyImmediate(t);
		Transform tr = transform;
		switch (kind)
		{
			case "move": if (!preset) { a = Pos; b = V(h, "position", a); } else a = Pos; break;
			case "moveby": a = tr.localPosition; b = a + V(h, "amount", Vector3.zero); break;
			case "scale": a = tr.localScale; if (!preset) b = V(h, "scale", a); break;
			case "rotateby": q0 = tr.localRotation; b = V(h, "amount", Vector3.zero); break;
			case "color":
				Color[] end = c1;
				Colors();
				if (!preset)
				{
					end = new Color[c0.Length];
					for (int i = 0; i < end.Length; i++)
					{
						Color c = c0[i];
						end[i] = new Color(c.r, c.g, c.b, F(h, "a", c.a));
					}
				}
				c1 = end;
				break;
			default: a = tr.localPosition; b = V(h, "amount", Vector3.zero); break;
		}
	}

	void Apply(float p)
	{
		Transform tr = transform;
		switch (kind)
		{
			case "move": Pos = Vector3.Lerp(a, b, p); break;
			case "moveby": tr.localPosition = Vector3.Lerp(a, b, p); break;
			case "scale": tr.localScale = Vector3.Lerp(a, b, p); break;
			case "rotateby": tr.localRotation = q0 * Quaternion.Euler(b * (360 * p)); break;
			case "color": for (int i = 0; i < rens.Length; i++) if (rens[i]) rens[i].material.color = Color.Lerp(c0[i], c1[i], p); break;
			// A fixed three-wave sine that fades linearly to zero, not iTween's own punch curve.
			case "punch": tr.localPosition = a + b * (Mathf.Sin(p * Mathf.PI * 6) * (1 - p)); break;
			default:
				tr.localPosition = a + Vector3.Scale(b, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - p);
				break;
		}
	}

	void Update()
	{
		// Progress runs linearly in scaled time from creation, after the delay; no easetype key is
		// read, so unlike iTween every ease type moves in a straight line.
		float t = Time.time - born - delay;
		if (t < 0) return;
		if (!running) Begin();
		if (loop != LoopType.none && time > 0)
		{
			float c = t / time, f = c - (int)c;
			Apply(loop == LoopType.pingPong && (int)c % 2 == 1 ? 1 - f : f);
			return;
		}
		if (time > 0 && t < time - 1e-4f) { Apply(t / time); return; }
		Apply(1);
		GameObject target = h["oncompletetarget"] as GameObject ?? gameObject;
		DestroyImmediate(this);
		if (h["oncomplete"] is string m) target.SendMessage(m);
	}
}
