// Stand-in for iTween (the tweening plug-in): each call adds an iTween component to the target that runs the tween over the simulated clock and reports through SendMessage.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuint, easeOutQuint, easeInOutQuint, easeInOutCubic, easeOutExpo, easeInOutExpo, easeInBack, easeInOutBack }
	public enum LoopType { none, loop, pingPong }

	// iTween's defaults when a key is left out.
	const float DefaultTime = 1f;
	const EaseType DefaultEase = EaseType.easeOutExpo;

	enum ValueKind { Float, Vector2, Vector3, Color, Rect }

	// Everything below is runtime state: none of it is serialized (an instantiated copy gets an idle component that removes itself).
	[NonSerialized] Hashtable m_Args;
	[NonSerialized] string m_Type = "", m_Method = "";
	[NonSerialized] float m_Time, m_Delay, m_DelayLeft, m_RunningTime, m_Percentage;
	[NonSerialized] EaseType m_Ease;
	[NonSerialized] LoopType m_Loop;
	[NonSerialized] bool m_Local, m_Reverse, m_Running, m_Paused, m_Disposed, m_Launched;
	// value tweens
	[NonSerialized] ValueKind m_Kind;
	[NonSerialized] float[] m_From, m_To;
	[NonSerialized] object m_Value;
	// transform tweens: start, end (or amount for shake) and, for RotateAdd, the rotation applied so far in this cycle
	[NonSerialized] Vector3 m_Start, m_End, m_Rotated;

	// ---- the calls ----

	/// <summary>A Hashtable from alternating keys and values.</summary>
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) hash.Add(args[i], args[i + 1]);
		return hash;
	}

	/// <summary>Tweens a value from "from" to "to" (float, Vector2, Vector3, Color or Rect), handing each step to "onupdate".</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		if (!args.Contains("onupdate") || !args.Contains("from") || !args.Contains("to"))
		{
			Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
			return;
		}
		Launch(target, args, "value", "");
	}

	/// <summary>Moves the target to "position" or to the given "x"/"y"/"z" (world, or local with "islocal").</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), "move", "to");
	}

	/// <summary>Puts the target at once at "position" or "x"/"y"/"z" and moves it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		if (target == null) { Debug.LogError("iTween Error: MoveFrom() has no target."); return; }
		args = CleanArgs(args);
		bool local = GetBool(args, "islocal", false);
		Transform t = target.transform;
		Vector3 here = local ? t.localPosition : t.position;
		Vector3 from = TargetVector(args, "position", here, false);
		if (local) t.localPosition = from; else t.position = from;
		args["position"] = here;
		Launch(target, args, "move", "to");
	}

	/// <summary>Scales the target to "scale" or to the given "x"/"y"/"z".</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), "scale", "to");
	}

	/// <summary>Shakes the target's position by up to "amount" (or "x"/"y"/"z"), less and less, ending where it started.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), "shake", "position");
	}

	/// <summary>Turns the target by "amount" (or "x"/"y"/"z") degrees over the tween.</summary>
	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), "rotate", "add");
	}

	/// <summary>Stops and removes every tween on the target.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	/// <summary>Suspends every tween on the target (delays included).</summary>
	public static void Pause(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>()) tween.m_Paused = true;
	}

	/// <summary>Lets the target's suspended tweens go on.</summary>
	public static void Resume(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>()) tween.m_Paused = false;
	}

	// ---- arguments ----

	/// <summary>A copy of the arguments with lower-case keys and whole or double numbers made floats (callback params are left as given).</summary>
	static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable();
		if (args == null) return clean;
		foreach (DictionaryEntry e in args)
		{
			string key = e.Key.ToString().ToLower();
			object value = e.Value;
			if (!key.EndsWith("params") && (value is int || value is double || value is long || value is short || value is decimal))
				value = Convert.ToSingle(value, CultureInfo.InvariantCulture);
			clean[key] = value;
		}
		return clean;
	}

	static float GetFloat(Hashtable args, string key, float fallback)
	{
		if (!args.Contains(key) || args[key] == null) return fallback;
		return Convert.ToSingle(args[key], CultureInfo.InvariantCulture);
	}

	static bool GetBool(Hashtable args, string key, bool fallback)
	{
		if (!args.Contains(key) || args[key] == null) return fallback;
		return args[key] is bool ? (bool)args[key] : Convert.ToBoolean(args[key], CultureInfo.InvariantCulture);
	}

	static T GetEnum<T>(Hashtable args, string key, T fallback) where T : struct
	{
		if (!args.Contains(key) || args[key] == null) return fallback;
		object v = args[key];
		if (v is T) return (T)v;
		T parsed;
		if (Enum.TryParse(v.ToString(), true, out parsed)) return parsed;
		Debug.LogError("iTween Error: unknown " + key + " '" + v + "'.");
		return fallback;
	}

	static Vector3 ToVector3(object v)
	{
		if (v is Vector3) return (Vector3)v;
		if (v is Vector2) return (Vector2)v;
		throw new ArgumentException("iTween Error: a Vector3 was expected, got " + v);
	}

	/// <summary>The end point: args[key] (a Vector3 or a Transform) if given, else current with the "x"/"y"/"z" given replaced.</summary>
	static Vector3 TargetVector(Hashtable args, string key, Vector3 current, bool scale)
	{
		if (args.Contains(key))
		{
			object v = args[key];
			if (v is Transform) return scale ? ((Transform)v).localScale : ((Transform)v).position;
			return ToVector3(v);
		}
		Vector3 r = current;
		if (args.Contains("x")) r.x = GetFloat(args, "x", r.x);
		if (args.Contains("y")) r.y = GetFloat(args, "y", r.y);
		if (args.Contains("z")) r.z = GetFloat(args, "z", r.z);
		return r;
	}

	static GameObject AsGameObject(object v)
	{
		if (v is GameObject) return (GameObject)v;
		if (v is Component) return ((Component)v).gameObject;
		Debug.LogError("iTween Error: a callback target must be a GameObject, got " + v);
		return null;
	}

	// ---- the component ----

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		if (target == null)
		{
			Debug.LogError("iTween Error: the target of a tween is missing.");
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.m_Args = args;
		tween.m_Type = type;
		tween.m_Method = method;
		tween.m_Time = GetFloat(args, "time", DefaultTime);
		tween.m_Delay = GetFloat(args, "delay", 0f);
		tween.m_DelayLeft = tween.m_Delay;
		tween.m_Ease = GetEnum(args, "easetype", DefaultEase);
		tween.m_Loop = GetEnum(args, "looptype", LoopType.none);
		tween.m_Local = GetBool(args, "islocal", false);
	}

	void Start()
	{
		if (m_Args != null && !m_Disposed && !m_Paused && m_Delay <= 0f) TweenStart();
	}

	void Update()
	{
		if (m_Disposed) return;
		if (m_Args == null) { Dispose(); return; }
		if (m_Paused) return;
		if (!m_Running)
		{
			// waiting out the delay (before the first run or a loop's next one)
			m_DelayLeft -= Time.deltaTime;
			if (m_DelayLeft <= 1e-4f) TweenStart();
			return;
		}
		if (m_Reverse ? m_Percentage > 0f : m_Percentage < 1f) TweenUpdate();
		else TweenComplete();
	}

	void TweenStart()
	{
		if (!m_Launched)
		{
			m_Launched = true;
			if (GivesWay()) return;
			try
			{
				GenerateTargets();
			}
			catch (Exception e)
			{
				Debug.LogError(e.Message);
				Dispose();
				return;
			}
		}
		m_Running = true;
	}

	/// <summary>A new move, scale, shake or rotate replaces a running one of the same kind on the object; an identical one is dropped instead.</summary>
	bool GivesWay()
	{
		if (m_Type == "value") return false;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || other.m_Disposed || !other.m_Running || other.m_Type != m_Type || other.m_Method != m_Method) continue;
			if (SameArgs(other.m_Args, m_Args))
			{
				Dispose();
				return true;
			}
			other.Dispose();
		}
		return false;
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.Contains(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	void GenerateTargets()
	{
		Transform t = transform;
		float distance = 0f;
		switch (m_Type)
		{
		case "value":
			ValueKind toKind;
			m_From = Components(m_Args["from"], out m_Kind);
			m_To = Components(m_Args["to"], out toKind);
			if (toKind != m_Kind) throw new ArgumentException("iTween Error: ValueTo() needs 'from' and 'to' of the same type.");
			for (int i = 0; i < m_From.Length; i++) distance += (m_To[i] - m_From[i]) * (m_To[i] - m_From[i]);
			distance = Mathf.Sqrt(distance);
			break;
		case "move":
			m_Start = m_Local ? t.localPosition : t.position;
			m_End = TargetVector(m_Args, "position", m_Start, false);
			distance = Vector3.Distance(m_Start, m_End);
			break;
		case "scale":
			m_Start = t.localScale;
			m_End = TargetVector(m_Args, "scale", m_Start, true);
			distance = Vector3.Distance(m_Start, m_End);
			break;
		case "rotate":
			m_Start = t.localEulerAngles;
			m_End = m_Start + TargetVector(m_Args, "amount", Vector3.zero, false);
			m_Rotated = Vector3.zero;
			distance = Vector3.Distance(m_Start, m_End);
			break;
		case "shake":
			m_Start = m_Local ? t.localPosition : t.position;
			m_End = TargetVector(m_Args, "amount", Vector3.zero, false);
			break;
		}
		if (m_Args.Contains("speed") && m_Type != "shake")
		{
			float speed = GetFloat(m_Args, "speed", 0f);
			m_Time = speed > 0f ? distance / speed : 0f;
		}
	}

	void TweenUpdate()
	{
		Apply();
		CallBack("onupdate");
		m_RunningTime += Time.deltaTime;
		float p = (m_Time <= 0f || m_RunningTime >= m_Time - 1e-4f) ? 1f : m_RunningTime / m_Time;
		m_Percentage = m_Reverse ? 1f - p : p;
	}

	void TweenComplete()
	{
		m_Running = false;
		m_Percentage = m_Percentage > 0.5f ? 1f : 0f;
		Apply();
		if (m_Type == "value") CallBack("onupdate");
		if (m_Loop == LoopType.none) Dispose();
		else TweenLoop();
		CallBack("oncomplete");
	}

	void TweenLoop()
	{
		if (m_Loop == LoopType.loop)
		{
			m_Percentage = 0f;
			m_Rotated = Vector3.zero;
			Apply();
		}
		else
		{
			m_Reverse = !m_Reverse;
		}
		m_RunningTime = 0f;
		m_DelayLeft = m_Delay;
		if (m_Delay <= 0f) m_Running = true;
	}

	void Dispose()
	{
		if (m_Disposed) return;
		m_Disposed = true;
		m_Running = false;
		Destroy(this);
	}

	/// <summary>Sets the target (or the current value) for the current percentage.</summary>
	void Apply()
	{
		float e = Ease(m_Ease, m_Percentage);
		Transform t = transform;
		switch (m_Type)
		{
		case "value":
			float[] v = new float[m_From.Length];
			for (int i = 0; i < v.Length; i++) v[i] = m_From[i] * (1f - e) + m_To[i] * e;
			m_Value = Compose(m_Kind, v);
			break;
		case "move":
			Vector3 p = Between(m_Start, m_End, e);
			if (m_Local) t.localPosition = p; else t.position = p;
			break;
		case "scale":
			t.localScale = Between(m_Start, m_End, e);
			break;
		case "rotate":
			Vector3 turned = (m_End - m_Start) * e;
			t.Rotate(turned - m_Rotated);
			m_Rotated = turned;
			break;
		case "shake":
			// random offsets within the amount, fading out: back at the start when the shake ends
			float fade = 1f - m_Percentage;
			Vector3 offset = new Vector3(
				UnityEngine.Random.Range(-m_End.x, m_End.x) * fade,
				UnityEngine.Random.Range(-m_End.y, m_End.y) * fade,
				UnityEngine.Random.Range(-m_End.z, m_End.z) * fade);
			if (m_Local) t.localPosition = m_Start + offset; else t.position = m_Start + offset;
			break;
		}
	}

	/// <summary>Sends the callback named by args[kind] to args[kind + "target"] (default: this object), with args[kind + "params"]
	/// or, for a value tween's onupdate, the current value.</summary>
	void CallBack(string kind)
	{
		if (!m_Args.Contains(kind)) return;
		string method = m_Args[kind] as string;
		if (method == null)
		{
			Debug.LogError("iTween Error: Callback method references must be passed as a String!");
			Dispose();
			return;
		}
		GameObject target = m_Args.Contains(kind + "target") ? AsGameObject(m_Args[kind + "target"]) : gameObject;
		if (target == null) return;
		if (kind == "onupdate" && m_Type == "value")
			target.SendMessage(method, m_Value, SendMessageOptions.DontRequireReceiver);
		else if (m_Args.Contains(kind + "params"))
			target.SendMessage(method, m_Args[kind + "params"], SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	// ---- values ----

	/// <summary>The point the fraction e of the way from a to b (exactly a at 0 and b at 1; e may leave 0..1 for the "back" curves).</summary>
	static Vector3 Between(Vector3 a, Vector3 b, float e)
	{
		return a * (1f - e) + b * e;
	}

	static float[] Components(object v, out ValueKind kind)
	{
		if (v is float) { kind = ValueKind.Float; return new[] { (float)v }; }
		if (v is Vector2) { Vector2 a = (Vector2)v; kind = ValueKind.Vector2; return new[] { a.x, a.y }; }
		if (v is Vector3) { Vector3 a = (Vector3)v; kind = ValueKind.Vector3; return new[] { a.x, a.y, a.z }; }
		if (v is Color) { Color a = (Color)v; kind = ValueKind.Color; return new[] { a.r, a.g, a.b, a.a }; }
		if (v is Rect) { Rect a = (Rect)v; kind = ValueKind.Rect; return new[] { a.x, a.y, a.width, a.height }; }
		throw new ArgumentException("iTween Error: ValueTo() cannot tween a " + (v == null ? "null" : v.GetType().Name));
	}

	static object Compose(ValueKind kind, float[] v)
	{
		switch (kind)
		{
		case ValueKind.Vector2: return new Vector2(v[0], v[1]);
		case ValueKind.Vector3: return new Vector3(v[0], v[1], v[2]);
		case ValueKind.Color: return new Color(v[0], v[1], v[2], v[3]);
		case ValueKind.Rect: return new Rect(v[0], v[1], v[2], v[3]);
		default: return v[0];
		}
	}

	/// <summary>The eased fraction of the way for t in 0..1 (Penner's curves); exactly 0 and 1 at the ends.</summary>
	static float Ease(EaseType type, float t)
	{
		if (t <= 0f) return 0f;
		if (t >= 1f) return 1f;
		const float back = 1.70158f;
		float u;
		switch (type)
		{
		case EaseType.easeInQuint:
			return t * t * t * t * t;
		case EaseType.easeOutQuint:
			u = t - 1f;
			return u * u * u * u * u + 1f;
		case EaseType.easeInOutQuint:
			if (t < 0.5f) return 16f * t * t * t * t * t;
			u = 2f * t - 2f;
			return 0.5f * (u * u * u * u * u + 2f);
		case EaseType.easeInOutCubic:
			if (t < 0.5f) return 4f * t * t * t;
			u = 2f * t - 2f;
			return 0.5f * (u * u * u + 2f);
		case EaseType.easeOutExpo:
			return 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInOutExpo:
			if (t < 0.5f) return 0.5f * Mathf.Pow(2f, 10f * (2f * t - 1f));
			return 0.5f * (2f - Mathf.Pow(2f, -10f * (2f * t - 1f)));
		case EaseType.easeInBack:
			return t * t * ((back + 1f) * t - back);
		case EaseType.easeInOutBack:
			const float s = back * 1.525f;
			if (t < 0.5f) { u = 2f * t; return 0.5f * (u * u * ((s + 1f) * u - s)); }
			u = 2f * t - 2f;
			return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
		default:
			return t;
		}
	}
}
