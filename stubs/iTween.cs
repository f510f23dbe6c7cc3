// Replacement for the iTween tweening plug-in: moves, scales and turns (z angle) an object linearly over time,
// as a script on that object, and sends "oncomplete" to "oncompletetarget" when it ends exactly on its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { pingPong }

	enum Kind { Move, Scale, Rotate }

	Kind kind;
	Vector3 from, to;
	float time, elapsed;
	bool pingPong;
	GameObject completeTarget;
	string complete;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, Kind.Move, Hash("x", position.x, "y", position.y, "z", position.z, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void RotateTo(GameObject target, Vector3 angles, float time) { Launch(target, Kind.Rotate, Hash("x", angles.x, "y", angles.y, "z", angles.z, "time", time)); }

	// A new tween replaces the one of the same kind running on the object; the axes not named keep their value.
	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		foreach (var component in target.components)
			if (component is iTween running && running.kind == kind)
				Destroy(running);
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = tween.Value;
		tween.to = new Vector3(Axis(args, "x", tween.from.x), Axis(args, "y", tween.from.y), Axis(args, "z", tween.from.z));
		// Without a "time" entry this is 0 and the tween ends on its first frame, where iTween
		// defaults to one second. Keys such as "easetype" and "delay" are ignored, so every tween
		// here is linear and starts at once.
		tween.time = Convert.ToSingle(args["time"]);
		tween.pingPong = args["looptype"] is LoopType.pingPong;
		tween.completeTarget = args["oncompletetarget"] as GameObject;
		tween.complete = args["oncomplete"] as string;
	}

	static float Axis(Hashtable args, string axis, float keep) { return args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : keep; }

	Vector3 Value {
		get { return kind == Kind.Move ? transform.position : kind == Kind.Scale ? transform.localScale : transform.localRotation.eulerAngles; }
		set {
			if (kind == Kind.Move)
				transform.position = value;
			else if (kind == Kind.Scale)
				transform.localScale = value;
			else
				transform.localRotation = Quaternion.Euler(value.x, value.y, value.z);
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = elapsed / time;
		if (pingPong)
			t %= 2;
		if (pingPong || t < 1) {
			float part = t > 1 ? 2 - t : t;
			Value = new Vector3(from.x + (to.x - from.x) * part, from.y + (to.y - from.y) * part, from.z + (to.z - from.z) * part);
			return;
		}
		Value = to;
		Destroy(this);
		if (completeTarget != null && complete != null)
			completeTarget.Send(complete);
	}
}
