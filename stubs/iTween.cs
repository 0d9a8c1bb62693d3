// Replacement for the iTween add-on: ScaleTo, MoveTo and FadeTo tweens, eased, after a delay, and
// points on a smooth path. Written from the game's calls; only the members they use.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutElastic, easeInOutBack }

	string kind;
	Hashtable args;
	float elapsed;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	// "alpha" (or "amount") is the alpha of the renderer's material colour.
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Arg(string key, float fallback) { return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback; }

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Arg("delay", 0), time = Arg("time", 1);
		if (elapsed < delay) return;
		if (!running && !Begin()) return;
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
		Vector3 value = from + (to - from) * Ease(t);
		if (kind == "scale") transform.localScale = value;
		else if (kind == "move") transform.position = value;
		else renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, value.x);
		if (t >= 1) Destroy(this);
	}

	// Once its delay has passed, a tween replaces the running one of its kind.
	bool Begin()
	{
		running = true;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.running && other.kind == kind) { other.enabled = false; Destroy(other); }
		if (kind == "fade")
		{
			if (renderer == null) { Destroy(this); return false; }
			from = new Vector3(renderer.material.color.a, 0, 0);
			to = new Vector3(args.Contains("alpha") ? Arg("alpha", 0) : Arg("amount", 0), 0, 0);
			return true;
		}
		from = kind == "scale" ? transform.localScale : transform.position;
		to = args.Contains("position") ? (Vector3)args["position"] : new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
		return true;
	}

	float Ease(float t)
	{
		EaseType ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		if (ease == EaseType.easeOutElastic)
			return t == 0 || t == 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * Mathf.PI / 0.3f) + 1;
		if (ease == EaseType.easeInOutBack)
		{
			const float s = 1.70158f * 1.525f;
			t *= 2;
			if (t < 1) return 0.5f * t * t * ((s + 1) * t - s);
			t -= 2;
			return 0.5f * (t * t * ((s + 1) * t + s) + 2);
		}
		return t;
	}

	// The point that fraction along a Catmull-Rom curve through the path's points.
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		int sections = path.Length - 1;
		if (sections < 1) return path[0];
		float at = Mathf.Clamp01(percent) * sections;
		int i = Math.Min((int)at, sections - 1);
		float u = at - i;
		Vector3 a = path[Math.Max(i - 1, 0)], b = path[i], c = path[i + 1], d = path[Math.Min(i + 2, sections)];
		return 0.5f * ((-a + 3 * b - 3 * c + d) * (u * u * u) + (2 * a - 5 * b + 4 * c - d) * (u * u) + (c - a) * u + 2 * b);
	}

	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		target.transform.position = PointOnPath(path, percent);
	}

	// Draws the path as editor gizmos; the stand-in's player has no editor, so nothing is drawn.
	public static void DrawPath(Vector3[] path) { }
}
