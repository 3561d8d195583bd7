// Stand-in for the iTween plug-in: MoveTo, ScaleTo and RotateTo move, scale or turn an object over the given
// time with the named easing, then send oncomplete to oncompletetarget (or the object itself).
using System.Collections;
using UnityEngine;

/// <summary>
/// Launch adds an iTween component holding start and target values; its Update applies the eased
/// blend each frame, then removes itself and sends the completion message.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutBack
	}

	string kind;
	Hashtable args;
	Vector3 from;
	Vector3 to;
	float duration;
	float delay;
	float elapsed;
	bool local;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i].ToString().ToLower()] = args[i + 1];	// iTween unifies the case of its keys ("onComplete")
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", args);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = args.ContainsKey("time") ? Number(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Number(args["delay"]) : 0f;
		t.local = kind == "scale" || (args.ContainsKey("islocal") && (bool)args["islocal"]);
		// With no easetype this stub eases with easeOutBack, which overshoots and settles back;
		// the iTween plug-in defaults to easeOutExpo.
		t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutBack;
		t.from = t.Current();
		string key = kind == "move" ? "position" : kind == "scale" ? "scale" : "rotation";
		t.to = args.ContainsKey(key) ? (Vector3)args[key] : t.from;
		foreach (string axis in new string[] { "x", "y", "z" })
		{
			if (args.ContainsKey(axis))
			{
				float v = Number(args[axis]);
				t.to = new Vector3(axis == "x" ? v : t.to.x, axis == "y" ? v : t.to.y, axis == "z" ? v : t.to.z);
			}
		}
	}

	static float Number(object o)
	{
		return System.Convert.ToSingle(o);
	}

	Vector3 Current()
	{
		if (kind == "scale")
			return transform.localScale;
		if (kind == "rotate")
			return transform.eulerAngles;
		return local ? transform.localPosition : transform.position;
	}

	void Apply(Vector3 v)
	{
		if (kind == "scale")
			transform.localScale = v;
		else if (kind == "rotate")
			transform.eulerAngles = v;
		else if (local)
			transform.localPosition = v;
		else
			transform.position = v;
	}

	static float Ease(EaseType e, float t)
	{
		if (e == EaseType.easeOutBack)
		{
			const float s = 1.70158f;
			t -= 1;
			return t * t * ((s + 1) * t + s) + 1;
		}
		return t;
	}

	void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		float p = duration <= 0 ? 1 : Mathf.Abs(elapsed / duration);
		if (p > 1)
			p = 1;
		float k = Ease(ease, p);
		Apply(from + (to - from) * k);
		if (p < 1)
			return;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null);
		}
	}
}
