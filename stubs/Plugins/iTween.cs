// Stands in for the iTween animation plug-in: Hash, and MoveTo / ScaleTo with the keys that the game passes.
using System.Collections;
using UnityEngine;

// One running tween: moves (position, islocal) or scales (scale) its object to the target over time seconds
// with the easetype; sends onstart / oncomplete (with their ...params) to ...target (or to its own object).
// A new tween of the same kind on an object stops the one running there.
public class iTween : MonoBehaviour
{
	public enum EaseType { easeInExpo, easeOutExpo, easeInBack, easeOutBack }

	Hashtable args;
	bool scale, started;
	Vector3 from, to;
	float time, t;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool scale)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.scale == scale)
			{
				old.enabled = false;
				Destroy(old);
			}
		iTween it = target.AddComponent<iTween>();
		it.args = args;
		it.scale = scale;
	}

	bool Local { get { return args["islocal"] is bool b && b; } }

	void Update()
	{
		if (!started)
		{
			started = true;
			from = scale ? transform.localScale : Local ? transform.localPosition : transform.position;
			to = (Vector3)args[scale ? "scale" : "position"];
			time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
			Call("onstart");
		}
		t = time > 0f ? System.Math.Min(1f, t + Time.deltaTime / time) : 1f;
		Vector3 v = from + (to - from) * Ease(t);
		if (scale) transform.localScale = v;
		else if (Local) transform.localPosition = v;
		else transform.position = v;
		if (t < 1f) return;
		enabled = false;
		Destroy(this);
		Call("oncomplete");
	}

	float Ease(float x)
	{
		const float s = 1.70158f;
		switch (args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo)
		{
			case EaseType.easeInExpo: return x <= 0f ? 0f : Mathf.Pow(2f, 10f * (x - 1f));
			case EaseType.easeOutExpo: return x >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * x);
			case EaseType.easeInBack: return x * x * ((s + 1f) * x - s);
			default: x -= 1f; return x * x * ((s + 1f) * x + s) + 1f;
		}
	}

	void Call(string key)
	{
		if (!args.ContainsKey(key)) return;
		GameObject target = args[key + "target"] as GameObject;
		(target != null ? target : gameObject).SendMessage((string)args[key], args[key + "params"], SendMessageOptions.DontRequireReceiver);
	}
}
