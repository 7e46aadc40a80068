// Stand-in for the iTween plug-in (plain: every tween jumps to its end value at once, then sends oncomplete; not the real iTween).
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = IsLocal(args);
		Transform t = target.transform;
		Vector3 v = Apply(local ? t.localPosition : t.position, args, false);
		if (local) t.localPosition = v; else t.position = v;
		Complete(target, args);
	}

	public static void MoveUpdate(GameObject target, Hashtable args) { MoveTo(target, args); }

	public static void RotateTo(GameObject target, Hashtable args) { Rotate(target, args, false); }

	public static void RotateAdd(GameObject target, Hashtable args) { Rotate(target, args, true); }

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		target.transform.localScale = Apply(target.transform.localScale, args, false);
		Complete(target, args);
	}

	// A shake ends where it started.
	public static void ShakePosition(GameObject target, Hashtable args) { Complete(target, args); }

	static void Rotate(GameObject target, Hashtable args, bool add)
	{
		bool local = IsLocal(args);
		Transform t = target.transform;
		Vector3 v = Apply(local ? t.localEulerAngles : t.eulerAngles, args, add);
		if (local) t.localEulerAngles = v; else t.eulerAngles = v;
		Complete(target, args);
	}

	static bool IsLocal(Hashtable args) { return args.ContainsKey("islocal") && (bool)args["islocal"]; }

	/// <summary>
	/// Only the x, y and z keys are read, so a whole target passed under position, rotation or
	/// scale is ignored here, whereas the real iTween accepts one.
	/// </summary>
	static Vector3 Apply(Vector3 v, Hashtable args, bool add)
	{
		if (args.ContainsKey("x")) v.x = (add ? v.x : 0) + Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = (add ? v.y : 0) + Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = (add ? v.z : 0) + Convert.ToSingle(args["z"]);
		return v;
	}

	static void Complete(GameObject target, Hashtable args)
	{
		if (!args.ContainsKey("oncomplete")) return;
		GameObject to = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		to.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
