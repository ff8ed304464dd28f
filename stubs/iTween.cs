// Stand-in for the iTween animation library: only Hash, MoveBy and FadeTo, with linear easing.
// As in iTween, a tween is a component on its target that moves it a little each frame, in game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	bool fade, begun, done;
	float elapsed;
	Vector3 moveFrom, moveBy;
	float alphaFrom, alphaTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// Moves the target by "x", "y" and "z" over "time" seconds (1 when not given) after "delay".
	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.moveBy = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
	}

	// Takes the alpha of the target's renderer colour to "alpha", the same way.
	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.fade = true;
		tween.alphaTo = Number(args, "alpha", 0);
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		float delay = Number(args, "delay", 0), time = Number(args, "time", 1);
		if (elapsed < delay) return;
		Material material = fade ? GetComponent<Renderer>().material : null;
		if (!begun)
		{
			begun = true;
			moveFrom = transform.position;
			if (fade) alphaFrom = material.color.a;
		}
		float part = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
		if (fade)
		{
			Color color = material.color;
			color.a = alphaFrom + (alphaTo - alphaFrom) * part;
			material.color = color;
		}
		else transform.position = moveFrom + moveBy * part;
		if (part < 1) return;
		done = true;
		if (args.ContainsKey("oncomplete"))
			((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"]);
	}
}
