// Stand-in for the iTween plug-in (not iTween's code), written from how the game's scripts call it:
// Hash, MoveTo, RotateTo, ScaleTo, FadeTo, PunchScale and ShakePosition with the keys they pass.
// Each tween is an iTween component on its target that advances on the engine's clock in Update,
// then sends "oncomplete" to "oncompletetarget" (else the target).
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		spring,
		easeInOutBounce
	}

	public enum LoopType
	{
		none,
		pingPong
	}

	string kind;
	Hashtable args;
	float time;
	double elapsed;
	EaseType ease;
	LoopType loop;
	bool local, stopped;
	// Which axes the tween drives; the others keep their value.
	bool[] axes = new bool[3];
	// Vectors: the start and the end (for punch and shake, the amount). Fade: the alphas.
	Vector3 from, to;
	float fromAlpha, toAlpha;
	int shakes;

	// Pairs of key and value.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punchscale", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakeposition", args); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		ShakePosition(target, Hash("amount", amount, "time", time));
	}

	// A new tween of a kind replaces the running one of that kind on the target, unless it has the
	// same arguments: then the running one goes on and the new one is dropped.
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		if (target == null)
		{
			throw new NullReferenceException("iTween: the target of " + kind + " is null");
		}
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.stopped || running.kind != kind)
			{
				continue;
			}
			if (Same(running.args, args))
			{
				return;
			}
			running.stopped = true;
			Destroy(running);
		}
		target.AddComponent<iTween>().Init(kind, args);
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		foreach (object key in a.Keys)
		{
			if (!b.ContainsKey(key))
			{
				return false;
			}
			object x = a[key], y = b[key];
			if (IsNumber(x) && IsNumber(y) ? Convert.ToSingle(x) != Convert.ToSingle(y) : !Equals(x, y))
			{
				return false;
			}
		}
		return true;
	}

	static bool IsNumber(object o)
	{
		return o is int || o is float || o is double || o is long || o is short || o is byte || o is decimal;
	}

	// Numbers come boxed as int, float or double.
	static float Number(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Init(string kind, Hashtable args)
	{
		this.kind = kind;
		this.args = args;
		time = Number(args, "time", 1);
		ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		local = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
		{
			axes[i] = args.Contains(names[i]);
		}
		switch (kind)
		{
			case "move":
				from = Position;
				to = Axes(from);
				break;
			case "rotate":
				from = local ? transform.localEulerAngles : transform.eulerAngles;
				to = Axes(from);
				// The short way round.
				to = new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
				break;
			case "scale":
				from = transform.localScale;
				to = Axes(from);
				break;
			case "punchscale":
				from = transform.localScale;
				to = Axes(Vector3.zero);
				break;
			case "shakeposition":
				from = Position;
				to = args.Contains("amount") ? (Vector3)args["amount"] : Axes(Vector3.zero);
				break;
			case "fade":
				toAlpha = Number(args, "alpha", 0);
				fromAlpha = toAlpha;
				foreach (Renderer r in GetComponentsInChildren<Renderer>())
				{
					if (r.material != null)
					{
						fromAlpha = r.material.color.a;
						break;
					}
				}
				break;
		}
		if (time <= 0)
		{
			Apply(1);
		}
	}

	Vector3 Axes(Vector3 v)
	{
		return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
	}

	static float Turn(float a, float b)
	{
		float d = (b - a) % 360;
		if (d > 180)
		{
			d -= 360;
		}
		if (d < -180)
		{
			d += 360;
		}
		return d;
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set
		{
			if (local)
			{
				transform.localPosition = value;
			}
			else
			{
				transform.position = value;
			}
		}
	}

	void Update()
	{
		if (stopped)
		{
			return;
		}
		elapsed += Time.deltaTime;
		if (loop == LoopType.pingPong)
		{
			// There and back, forever.
			double c = time <= 0 ? 1 : elapsed / time % 2;
			Apply((float)(c <= 1 ? c : 2 - c));
			return;
		}
		bool done = time <= 0 || elapsed >= time - 1e-4;
		Apply(done ? 1 : (float)(elapsed / time));
		if (done)
		{
			stopped = true;
			Destroy(this);
			Complete();
		}
	}

	void Complete()
	{
		if (!args.Contains("oncomplete"))
		{
			return;
		}
		GameObject target = args.Contains("oncompletetarget") ? args["oncompletetarget"] as GameObject : gameObject;
		string method = (string)args["oncomplete"];
		// Like iTween, no receiver is no error.
		if (target != null && target.activeInHierarchy && HasReceiver(target, method))
		{
			target.SendMessage(method);
		}
		else
		{
			Debug.Log("iTween: no receiver for oncomplete " + method);
		}
	}

	static bool HasReceiver(GameObject target, string method)
	{
		foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
		{
			for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == method && m.GetParameters().Length <= 1)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	// p is the progress, 0 to 1; at 1 the end value is set exactly.
	void Apply(float p)
	{
		float e = Ease(ease, p);
		switch (kind)
		{
			case "move":
				Position = Drive(Position, p, e);
				break;
			case "rotate":
				Vector3 angles = p >= 1 ? to : from + (to - from) * e;
				if (local)
				{
					transform.localEulerAngles = angles;
				}
				else
				{
					transform.eulerAngles = angles;
				}
				break;
			case "scale":
				transform.localScale = Drive(transform.localScale, p, e);
				break;
			case "punchscale":
				// Out by the amount and back with a fading wobble; the start again at the end.
				transform.localScale = p >= 1 ? from : from + to * ((1 - p) * (float)Math.Sin(p * Math.PI * 3));
				break;
			case "shakeposition":
				// Back and forth by the amount, less and less; the start again at the end.
				shakes++;
				Position = p >= 1 ? from : from + to * ((1 - p) * (shakes % 2 == 0 ? -1 : 1));
				break;
			case "fade":
				float a = p >= 1 ? toAlpha : fromAlpha + (toAlpha - fromAlpha) * e;
				foreach (Renderer r in GetComponentsInChildren<Renderer>())
				{
					Material m = r.material;
					if (m != null)
					{
						Color c = m.color;
						c.a = a;
						m.color = c;
					}
				}
				break;
		}
	}

	// The driven axes of v set between the start and the end.
	Vector3 Drive(Vector3 v, float p, float e)
	{
		Vector3 w = p >= 1 ? to : from + (to - from) * e;
		return new Vector3(axes[0] ? w.x : v.x, axes[1] ? w.y : v.y, axes[2] ? w.z : v.z);
	}

	static float Ease(EaseType type, float p)
	{
		if (p <= 0)
		{
			return 0;
		}
		if (p >= 1)
		{
			return 1;
		}
		switch (type)
		{
			case EaseType.spring:
				// Past the end and back, settling.
				return 1 - (float)(Math.Cos(p * Math.PI * 2.5) * Math.Exp(-6 * p));
			case EaseType.easeInOutBounce:
				return p < 0.5f ? (1 - Bounce(1 - 2 * p)) / 2 : (1 + Bounce(2 * p - 1)) / 2;
			default:
				return p;
		}
	}

	// Reaches the end, drops back less each time, and lands on it.
	static float Bounce(float p)
	{
		return 1 - (float)(Math.Abs(Math.Cos(p * Math.PI * 3.5)) * (1 - p) * (1 - p));
	}
}
