// Stand-in for the iTween tween plug-in, written for this project (not the plug-in's code):
// MoveFrom, ScaleFrom and ScaleTo with time, delay, easetype and looptype, each tween run frame by
// frame as a component on its object.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, easeInOutSine, easeOutExpo
	}

	public enum LoopType
	{
		none, loop, pingPong
	}

	bool moves;
	Vector3 from, to;
	float time, delay, elapsed;
	EaseType ease;
	LoopType loop;

	/// <summary>Keys are matched whatever their case.</summary>
	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i].ToString ().ToLowerInvariant ()] = args [i + 1];
		return table;
	}

	public static void MoveFrom (GameObject target, Hashtable args)
	{
		Vector3 now = target.transform.position;
		Tween (target, args, true, Given (args, now), now);
	}

	public static void ScaleFrom (GameObject target, Hashtable args)
	{
		Vector3 now = target.transform.localScale;
		Tween (target, args, false, Given (args, now), now);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Vector3 now = target.transform.localScale;
		Tween (target, args, false, now, Given (args, now));
	}

	static Vector3 Given (Hashtable args, Vector3 value)
	{
		if (args ["scale"] is Vector3 scale)
			return scale;
		// Only x and y keys are read here, besides scale; iTween also takes z and a position
		// vector, which this stub ignores.
		value.x = Number (args, "x", value.x);
		value.y = Number (args, "y", value.y);
		return value;
	}

	static float Number (Hashtable args, string key, float fallback)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key], CultureInfo.InvariantCulture) : fallback;
	}

	static void Tween (GameObject target, Hashtable args, bool moves, Vector3 from, Vector3 to)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.moves = moves;
		tween.from = from;
		tween.to = to;
		tween.time = Number (args, "time", 1);
		tween.delay = Number (args, "delay", 0);
		tween.ease = args ["easetype"] is EaseType ease ? ease : EaseType.easeOutExpo;
		tween.loop = args ["looptype"] is LoopType loop ? loop : LoopType.none;
		tween.Apply (0);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float t = time > 0 ? Math.Min ((elapsed - delay) / time, 1) : 1;
		Apply (t);
		if (t < 1)
			return;
		if (loop == LoopType.none) {
			Destroy (this);
			return;
		}
		elapsed = delay;
		if (loop == LoopType.pingPong) {
			Vector3 back = from;
			from = to;
			to = back;
		}
	}

	void Apply (float t)
	{
		float eased = ease == EaseType.linear ? t : ease == EaseType.easeInOutSine ? (1 - MathF.Cos (MathF.PI * t)) / 2 : t >= 1 ? 1 : 1 - MathF.Pow (2, -10 * t);
		Vector3 value = from + (to - from) * eased;
		if (moves)
			transform.position = value;
		else
			transform.localScale = value;
	}
}
