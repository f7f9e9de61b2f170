// A small replacement of the iTween library (not the real library): only the static calls, hashtable keys,
// EaseType and LoopType values the game's scripts use. Each tween is an iTween component on its object, run
// over game time by the engine's frame loop (after "delay", for "time" seconds or at "speed"). Keys are read
// case-insensitively and int/double values as float, as iTween does; "onupdate" (with the value of a ValueTo)
// and "oncomplete" are sent with SendMessage to "onupdatetarget"/"oncompletetarget" or to the tweened object.
// A new move or scale tween replaces the running one of the same kind on the object (or is dropped when it
// is the same). Stop, StopByName, Pause and Resume act on the components.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInCubic, easeOutQuart, easeOutQuint, easeOutSine, easeInExpo, easeOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear }
	public enum LoopType { none, pingPong }

	public bool isRunning;

	static readonly List<iTween> tweens = new List<iTween>();
	Hashtable args;
	string type, method, _name;
	float time, delay, runningTime, percentage;
	EaseType easeType;
	LoopType loopType;
	bool isLocal, reverse, loop, disposed;
	Vector3 from, to, last;
	float[] values0, values1;
	object updateValue;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) h.Add(args[i], args[i + 1]);
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, "scale", "by"); }
	public static void ScaleAdd(GameObject target, Hashtable args) { Launch(target, args, "scale", "add"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }

	// One step of a smoothed move towards the target, for calls made every frame.
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		Transform t = target.transform;
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		float smooth = Math.Max(0.0001f, (args.Contains("time") ? (float)args["time"] : 1f) * 0.05f);
		Vector3 p = local ? t.localPosition : t.position;
		Vector3 goal = args.Contains("position") ? (Vector3)args["position"] : Axes(args, p);
		float x = 2f / smooth * Time.deltaTime, k = (1f + x) / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		p = new Vector3(Damp(p.x, goal.x, k), Damp(p.y, goal.y, k), Damp(p.z, goal.z, k));
		if (local) t.localPosition = p; else t.position = p;
	}

	static float Damp(float current, float goal, float k)
	{
		float v = goal + (current - goal) * k;
		return (goal - current > 0) == (v > goal) ? goal : v;
	}

	public static float FloatUpdate(float current, float target, float speed)
	{
		return current + (target - current) * speed * Time.deltaTime;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>()) item.Dispose();
	}

	public static void StopByName(string name)
	{
		foreach (iTween item in tweens.ToArray()) if (item._name == name) item.Dispose();
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>()) item.enabled = false;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>()) item.enabled = true;
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		iTween tween = target.AddComponent<iTween>();
		Hashtable a = tween.args = CleanArgs(args);
		tween.type = type;
		tween.method = method;
		tween._name = a["name"] as string;
		tween.time = a.Contains("time") ? (float)a["time"] : 1f;
		tween.delay = a.Contains("delay") ? (float)a["delay"] : 0f;
		tween.easeType = a.Contains("easetype") ? (EaseType)a["easetype"] : EaseType.easeOutExpo;
		object lt = a["looptype"];
		tween.loopType = lt is string ? (LoopType)Enum.Parse(typeof(LoopType), (string)lt) : lt is LoopType ? (LoopType)lt : LoopType.none;
		tween.isLocal = a.Contains("islocal") && (bool)a["islocal"];
		tweens.Add(tween);
	}

	// A copy with lower-case keys and int/double values as float (the caller may reuse its table).
	static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable h = new Hashtable(args.Count);
		foreach (DictionaryEntry e in args)
		{
			object v = e.Value;
			if (v is int) v = (float)(int)v;
			else if (v is double) v = (float)(double)v;
			h[e.Key.ToString().ToLower()] = v;
		}
		return h;
	}

	static Vector3 Axes(Hashtable a, Vector3 v)
	{
		if (a.Contains("x")) v.x = (float)a["x"];
		if (a.Contains("y")) v.y = (float)a["y"];
		if (a.Contains("z")) v.z = (float)a["z"];
		return v;
	}

	IEnumerator Start()
	{
		if (delay > 0) yield return new WaitForSeconds(delay);
		TweenStart();
	}

	void TweenStart()
	{
		if (!loop)
		{
			if (ConflictCheck()) return;
			GenerateTargets();
		}
		isRunning = true;
	}

	// A running tween of the same kind and method gives way to this one, or this one is dropped when both are the same.
	bool ConflictCheck()
	{
		foreach (iTween item in GetComponents<iTween>())
		{
			if (item.type == "value") return false;
			if (!item.isRunning || item.type != type) continue;
			if (item.method != method) return false;
			bool same = item.args.Count == args.Count;
			foreach (DictionaryEntry e in args) same = same && item.args.Contains(e.Key) && Equals(item.args[e.Key], e.Value);
			if (!same) { item.Dispose(); return false; }
			Dispose();
			return true;
		}
		return false;
	}

	void GenerateTargets()
	{
		Transform t = transform;
		switch (type)
		{
			case "value":
				values0 = Floats(args["from"]);
				values1 = Floats(args["to"]);
				break;
			case "move":
				from = last = isLocal ? t.localPosition : t.position;
				if (method == "by") to = from + Axes(args, Vector3.zero);
				else to = args.Contains("position") ? (Vector3)args["position"] : Axes(args, from);
				if (args.Contains("speed")) time = Vector3.Distance(from, to) / (float)args["speed"];
				break;
			case "scale":
				from = t.localScale;
				if (method == "to") to = args.Contains("scale") ? (Vector3)args["scale"] : Axes(args, from);
				else if (method == "by") to = Vector3.Scale(from, (Vector3)args["amount"]);
				else to = from + (Vector3)args["amount"];
				break;
			case "shake":
				from = isLocal ? t.localPosition : t.position;
				to = args.Contains("amount") ? (Vector3)args["amount"] : Axes(args, Vector3.zero);
				break;
		}
	}

	static float[] Floats(object v)
	{
		if (v is Vector3) { Vector3 p = (Vector3)v; return new[] { p.x, p.y, p.z }; }
		if (v is Color) { Color c = (Color)v; return new[] { c.r, c.g, c.b, c.a }; }
		return new[] { (float)v };
	}

	void Update()
	{
		if (!isRunning || disposed) return;
		if (reverse ? percentage > 0f : percentage < 1f)
		{
			Apply();
			CallBack("onupdate");
			runningTime += Time.deltaTime;
			percentage = reverse ? 1f - runningTime / time : runningTime / time;
		}
		else TweenComplete();
	}

	void TweenComplete()
	{
		isRunning = false;
		percentage = percentage > 0.5f ? 1f : 0f;
		Apply();
		if (type == "value") CallBack("onupdate");
		if (loopType == LoopType.none) Dispose();
		else
		{
			reverse = !reverse;
			runningTime = 0f;
			StartCoroutine(TweenRestart());
		}
		CallBack("oncomplete");
	}

	IEnumerator TweenRestart()
	{
		if (delay > 0) yield return new WaitForSeconds(delay);
		loop = true;
		TweenStart();
	}

	void Apply()
	{
		Transform t = transform;
		float e = percentage == 1f ? 1f : Ease(easeType, percentage);	// the end is dialled in exactly
		Vector3 p = from + (to - from) * e;
		switch (type)
		{
			case "value":
				float[] r = new float[values0.Length];
				for (int i = 0; i < r.Length; i++) r[i] = values0[i] + (values1[i] - values0[i]) * e;
				object v = args["from"];
				updateValue = v is Vector3 ? new Vector3(r[0], r[1], r[2]) : v is Color ? new Color(r[0], r[1], r[2], r[3]) : (object)r[0];
				break;
			case "move":
				if (method == "by") { t.position += t.rotation * (p - last); last = p; }
				else if (isLocal) t.localPosition = p;
				else t.position = p;
				break;
			case "scale":
				t.localScale = p;
				break;
			case "shake":
				float d = 1f - percentage;
				Vector3 jolt = new Vector3(UnityEngine.Random.Range(-to.x * d, to.x * d), UnityEngine.Random.Range(-to.y * d, to.y * d), UnityEngine.Random.Range(-to.z * d, to.z * d));
				if (isLocal) t.localPosition = from + jolt; else t.position = from + jolt;
				break;
		}
	}

	// The eased share (0..1) of the way at the given share of the time.
	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutQuart: t--; return -(t * t * t * t - 1f);
			case EaseType.easeOutQuint: t--; return t * t * t * t * t + 1f;
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeInExpo: return (float)Math.Pow(2, 10 * (t - 1));
			case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeInCirc: return -((float)Math.Sqrt(1f - t * t) - 1f);
			case EaseType.easeOutCirc: t--; return (float)Math.Sqrt(1f - t * t);
			case EaseType.easeInOutCirc:
				t *= 2f;
				if (t < 1f) return -0.5f * ((float)Math.Sqrt(1f - t * t) - 1f);
				t -= 2f;
				return 0.5f * ((float)Math.Sqrt(1f - t * t) + 1f);
			default: return t;
		}
	}

	void CallBack(string callback)
	{
		if (!args.Contains(callback)) return;
		GameObject target = args.Contains(callback + "target") ? (GameObject)args[callback + "target"] : gameObject;
		target.SendMessage((string)args[callback], callback == "onupdate" ? updateValue : null, SendMessageOptions.DontRequireReceiver);
	}

	void OnDestroy()
	{
		tweens.Remove(this);
	}

	void Dispose()
	{
		disposed = true;
		tweens.Remove(this);
		Destroy(this);
	}
}
