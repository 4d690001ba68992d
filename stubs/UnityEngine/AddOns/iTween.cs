// Stand-in for the iTween add-on (the tweening library for Unity, iTween 2.0.x API): the static calls
// and the Hashtable keys the scripts use. As in iTween, each call adds an iTween component to the
// target GameObject; in Update it waits "delay", then over "time" seconds (Time.deltaTime) moves,
// scales, rotates, colours (renderer.material.color) or produces a value (sent by "onupdate"),
// eased by "easetype"; at the end it sets the exact end state, removes itself and sends "oncomplete"
// (to "oncompletetarget", default the target, with "oncompleteparams"). Shakes and punches go back
// to where they started. Stop and StopByName remove running tweens. Nothing else of iTween is here.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// The curves the scripts name, and easeOutExpo, iTween's curve when none is given.
	public enum EaseType
	{
		easeInOutQuad,
		easeOutQuart,
		easeInSine,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		linear,
		easeInOutBounce,
		easeInBack,
		easeOutBack,
		easeOutElastic,
	}

	// Every tween component that has been launched and not yet removed, as iTween's own list.
	static readonly List<iTween> tweens = new List<iTween>();
	static readonly System.Random random = new System.Random();

	// A tween's state is not copied by Instantiate: a copied iTween component removes itself.
	[System.NonSerialized] Hashtable args;
	[System.NonSerialized] string type, method, tweenName;
	[System.NonSerialized] float time, delay, waited, runningTime;
	[System.NonSerialized] EaseType easeType;
	[System.NonSerialized] bool isLocal, tweenStarted, disposed;

	[System.NonSerialized] Vector3 fromVector, toVector, lastOffset;
	[System.NonSerialized] Color fromColor, toColor;
	[System.NonSerialized] Material colorMaterial;
	[System.NonSerialized] float fromFloat, toFloat;
	[System.NonSerialized] Vector3[] path;

	// ---- Building the argument table ----

	/// Pairs of key and value, as iTween.Hash: an odd count is an error and gives null.
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length - 1; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// As iTween's CleanArgs: a copy with keys in lower case (any key object by its text) and ints
	// and doubles turned into floats, so the caller's table is never changed.
	static Hashtable CleanArgs(Hashtable source)
	{
		Hashtable clean = new Hashtable(source.Count);
		foreach (DictionaryEntry item in source)
		{
			object value = item.Value;
			if (value is int) value = (float)(int)value;
			else if (value is double) value = (float)(double)value;
			clean[item.Key.ToString().ToLower()] = value;
		}
		return clean;
	}

	/// iTween's warm-up call; this stand-in has nothing to prepare.
	public static void Init(GameObject target) { }

	// ---- The tweens ----

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, CleanArgs(args), "move", "to"); }

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, CleanArgs(args), "scale", "to"); }

	/// Sets the scale given at once and tweens back to the scale the object had.
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Hashtable args = CleanArgs(Hash("scale", scale, "time", time));
		args["scale"] = target.transform.localScale;
		target.transform.localScale = scale;
		Launch(target, args, "scale", "to");
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, CleanArgs(args), "rotate", "to"); }

	public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }
	public static void ColorTo(GameObject target, Hashtable args) { ColorToClean(target, CleanArgs(args)); }
	// As iTween, the children are coloured too (their tweens send no callbacks), and colour tweens are
	// linear unless an easetype is given.
	static void ColorToClean(GameObject target, Hashtable args)
	{
		if (!args.Contains("includechildren") || (bool)args["includechildren"])
		{
			foreach (Transform child in target.transform)
			{
				Hashtable childArgs = (Hashtable)args.Clone();
				childArgs["ischild"] = true;
				ColorToClean(child.gameObject, childArgs);
			}
		}
		if (!args.Contains("easetype")) args["easetype"] = EaseType.linear;
		Launch(target, args, "color", "to");
	}

	/// Tweens a float from "from" to "to" and sends each value by "onupdate".
	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		if (!args.Contains("onupdate") || !(args["from"] is float) || !(args["to"] is float))
		{
			Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and float 'from' and 'to' properties.");
			return;
		}
		Launch(target, args, "value", "float");
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, CleanArgs(Hash("amount", amount, "time", time)), "shake", "position"); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, CleanArgs(args), "shake", "rotation"); }
	public static void ShakeScale(GameObject target, Vector3 amount, float time) { ShakeScale(target, Hash("amount", amount, "time", time)); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, CleanArgs(args), "shake", "scale"); }

	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, CleanArgs(args), "punch", "position"); }
	public static void PunchRotation(GameObject target, Vector3 amount, float time) { Launch(target, CleanArgs(Hash("amount", amount, "time", time)), "punch", "rotation"); }

	/// One frame of easing toward a target: moves by (target - current) * speed * Time.deltaTime.
	public static float FloatUpdate(float currentValue, float targetValue, float speed)
	{
		float diff = targetValue - currentValue;
		return currentValue + diff * speed * Time.deltaTime;
	}

	// ---- Stopping ----

	/// Removes every tween.
	public static void Stop()
	{
		foreach (iTween item in tweens.ToArray()) item.Dispose();
		tweens.Clear();
	}

	/// Removes the tweens launched with this "name".
	public static void StopByName(string name)
	{
		foreach (iTween item in tweens.ToArray())
			if (item.tweenName == name) item.Dispose();
	}

	// ---- The component ----

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		tweens.RemoveAll(t => t == null);
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.type = type;
		tween.method = method;
		tween.tweenName = args["name"] as string;
		tween.time = args["time"] is float ? (float)args["time"] : 1f;
		tween.delay = args["delay"] is float ? (float)args["delay"] : 0f;
		tween.easeType = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.isLocal = args["islocal"] is bool && (bool)args["islocal"];
		tweens.Add(tween);
	}

	void Update()
	{
		if (disposed) return;
		if (args == null) { Dispose(); return; }
		if (!tweenStarted)
		{
			waited += Time.deltaTime;
			if (waited < delay) return;
			tweenStarted = true;
			ConflictCheck();
			if (disposed) return;
			GenerateTargets();
		}
		runningTime += Time.deltaTime;
		float percentage = time > 0f ? System.Math.Min(1f, runningTime / time) : 1f;
		Apply(percentage);
		CallBack("onupdate");
		if (percentage >= 1f)
		{
			Dispose();
			CallBack("oncomplete");
		}
	}

	void OnDestroy()
	{
		disposed = true;
		tweens.Remove(this);
	}

	void Dispose()
	{
		if (disposed) return;
		disposed = true;
		tweens.Remove(this);
		Destroy(this);
	}

	// As iTween: a new tween replaces a running one of the same kind on the same object, unless both
	// were given the same arguments, in which case the new one is dropped. Value tweens never clash,
	// nor do shakes or punches of different kinds.
	void ConflictCheck()
	{
		if (type == "value") return;
		foreach (iTween item in tweens.ToArray())
		{
			if (item == this || item == null || item.disposed || !item.tweenStarted) continue;
			if (item.gameObject != gameObject || item.type != type) continue;
			if (item.method != method) return;
			if (SameArgs(item.args, args)) Dispose();
			else item.Dispose();
			return;
		}
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry entry in b)
		{
			if (!a.Contains(entry.Key)) return false;
			object value = a[entry.Key];
			if (value == null ? entry.Value != null : !value.Equals(entry.Value)) return false;
		}
		return true;
	}

	// Reads the start state when the tween starts (after its delay), as iTween does.
	void GenerateTargets()
	{
		Transform t = transform;
		lastOffset = Vector3.zero;
		switch (type)
		{
			case "move":
				fromVector = isLocal ? t.localPosition : t.position;
				if (args["path"] is Vector3[])
				{
					Vector3[] points = (Vector3[])args["path"];
					path = new Vector3[points.Length + 1];
					path[0] = fromVector;
					points.CopyTo(path, 1);
					toVector = path[path.Length - 1];
				}
				else toVector = TargetVector("position", fromVector, false);
				break;
			case "scale":
				fromVector = t.localScale;
				toVector = TargetVector("scale", fromVector, true);
				break;
			case "rotate":
				fromVector = isLocal ? t.localEulerAngles : t.eulerAngles;
				toVector = TargetVector("rotation", fromVector, false);
				// The short way round on each axis, as iTween.
				toVector = new Vector3(fromVector.x + DeltaAngle(fromVector.x, toVector.x),
					fromVector.y + DeltaAngle(fromVector.y, toVector.y),
					fromVector.z + DeltaAngle(fromVector.z, toVector.z));
				break;
			case "color":
				Renderer r = GetComponent<Renderer>();
				colorMaterial = r != null ? r.material : null;
				fromColor = colorMaterial != null ? colorMaterial.color : Color.white;
				toColor = args["color"] is Color ? (Color)args["color"] : fromColor;
				break;
			case "value":
				fromFloat = (float)args["from"];
				toFloat = (float)args["to"];
				break;
			case "shake":
			case "punch":
				toVector = args["amount"] is Vector3 ? (Vector3)args["amount"] : Vector3.zero;
				break;
		}
	}

	// The goal from the key (a Vector3, or a Transform, or for rotations a Quaternion), else from
	// the "x", "y", "z" keys over the start value.
	Vector3 TargetVector(string key, Vector3 start, bool scale)
	{
		object value = args[key];
		if (value is Vector3) return (Vector3)value;
		if (value is Transform)
		{
			Transform other = (Transform)value;
			if (scale) return other.localScale;
			if (key == "rotation") return isLocal ? other.localEulerAngles : other.eulerAngles;
			return isLocal ? other.localPosition : other.position;
		}
		if (value is Quaternion) return ((Quaternion)value).eulerAngles;
		Vector3 goal = start;
		if (args["x"] is float) goal.x = (float)args["x"];
		if (args["y"] is float) goal.y = (float)args["y"];
		if (args["z"] is float) goal.z = (float)args["z"];
		return goal;
	}

	void Apply(float p)
	{
		Transform t = transform;
		switch (type)
		{
			case "move":
			{
				Vector3 v = p >= 1f ? toVector : path != null ? PathPoint(Ease(0f, 1f, p)) : EaseVector(p);
				if (isLocal) t.localPosition = v; else t.position = v;
				break;
			}
			case "scale":
				t.localScale = p >= 1f ? toVector : EaseVector(p);
				break;
			case "rotate":
			{
				Vector3 v = p >= 1f ? toVector : EaseVector(p);
				if (isLocal) t.localEulerAngles = v; else t.eulerAngles = v;
				break;
			}
			case "color":
				if (colorMaterial != null)
					colorMaterial.color = p >= 1f ? toColor : new Color(Ease(fromColor.r, toColor.r, p),
						Ease(fromColor.g, toColor.g, p), Ease(fromColor.b, toColor.b, p), Ease(fromColor.a, toColor.a, p));
				break;
			case "value":
				args["onupdateparams"] = p >= 1f ? toFloat : Ease(fromFloat, toFloat, p);
				break;
			case "shake":
			{
				float impact = 1f - p;
				Vector3 offset = p >= 1f ? Vector3.zero : new Vector3(RandomRange(toVector.x * impact),
					RandomRange(toVector.y * impact), RandomRange(toVector.z * impact));
				Offset(offset);
				break;
			}
			case "punch":
				Offset(new Vector3(Punch(toVector.x, p), Punch(toVector.y, p), Punch(toVector.z, p)));
				break;
		}
	}

	// Shakes and punches add to what other tweens do: each frame moves by the change of offset.
	void Offset(Vector3 offset)
	{
		Vector3 step = offset - lastOffset;
		lastOffset = offset;
		Transform t = transform;
		if (method == "position")
		{
			if (isLocal) t.localPosition = t.localPosition + step; else t.position = t.position + step;
		}
		else if (method == "rotation") t.localEulerAngles = t.localEulerAngles + step;
		else t.localScale = t.localScale + step;
	}

	void CallBack(string key)
	{
		if (!args.Contains(key) || args.Contains("ischild")) return;
		GameObject target = args.Contains(key + "target") ? args[key + "target"] as GameObject : gameObject;
		if (target == null) return;
		if (args[key] is string)
			target.SendMessage((string)args[key], args[key + "params"], SendMessageOptions.DontRequireReceiver);
		else
		{
			Debug.LogError("iTween Error: Callback method references must be passed as a String!");
			Dispose();
		}
	}

	// ---- Curves ----

	Vector3 EaseVector(float p)
	{
		return new Vector3(Ease(fromVector.x, toVector.x, p), Ease(fromVector.y, toVector.y, p), Ease(fromVector.z, toVector.z, p));
	}

	// Along the path's straight segments, each an equal share of the way.
	Vector3 PathPoint(float u)
	{
		int segments = path.Length - 1;
		if (segments <= 0) return path[0];
		float s = System.Math.Max(0f, System.Math.Min(1f, u)) * segments;
		int i = System.Math.Min((int)s, segments - 1);
		float f = s - i;
		return path[i] + (path[i + 1] - path[i]) * f;
	}

	float Ease(float start, float end, float value)
	{
		float change = end - start;
		switch (easeType)
		{
			case EaseType.linear:
				return start + change * value;
			case EaseType.easeInOutQuad:
				value /= 0.5f;
				if (value < 1f) return change * 0.5f * value * value + start;
				value--;
				return -change * 0.5f * (value * (value - 2f) - 1f) + start;
			case EaseType.easeOutQuart:
				value--;
				return -change * (value * value * value * value - 1f) + start;
			case EaseType.easeInSine:
				return -change * Cos(value * (PI * 0.5f)) + change + start;
			case EaseType.easeInOutSine:
				return -change * 0.5f * (Cos(PI * value) - 1f) + start;
			case EaseType.easeInExpo:
				return change * Pow(2f, 10f * (value - 1f)) + start;
			case EaseType.easeOutExpo:
				return change * (-Pow(2f, -10f * value) + 1f) + start;
			case EaseType.easeInBack:
			{
				const float s = 1.70158f;
				return change * value * value * ((s + 1f) * value - s) + start;
			}
			case EaseType.easeOutBack:
			{
				const float s = 1.70158f;
				value -= 1f;
				return change * (value * value * ((s + 1f) * value + s) + 1f) + start;
			}
			case EaseType.easeInOutBounce:
				if (value < 0.5f) return (change - BounceOut(change, 1f - value * 2f)) * 0.5f + start;
				return BounceOut(change, value * 2f - 1f) * 0.5f + change * 0.5f + start;
			case EaseType.easeOutElastic:
			{
				if (value <= 0f) return start;
				if (value >= 1f) return end;
				const float period = 0.3f;
				float s = period * 0.25f;
				return change * Pow(2f, -10f * value) * Sin((value - s) * (2f * PI) / period) + change + start;
			}
		}
		return start + change * value;
	}

	static float BounceOut(float change, float value)
	{
		if (value < 1f / 2.75f) return change * (7.5625f * value * value);
		if (value < 2f / 2.75f) { value -= 1.5f / 2.75f; return change * (7.5625f * value * value + 0.75f); }
		if (value < 2.5f / 2.75f) { value -= 2.25f / 2.75f; return change * (7.5625f * value * value + 0.9375f); }
		value -= 2.625f / 2.75f;
		return change * (7.5625f * value * value + 0.984375f);
	}

	// iTween's punch: a swing of the given size that dies away to nothing at the end.
	static float Punch(float amplitude, float value)
	{
		if (value <= 0f || value >= 1f) return 0f;
		const float period = 0.3f;
		return amplitude * Pow(2f, -10f * value) * Sin(value * (2f * PI) / period);
	}

	static float RandomRange(float extent)
	{
		lock (random) return (float)((random.NextDouble() * 2.0 - 1.0) * extent);
	}

	const float PI = (float)System.Math.PI;
	static float Cos(float f) { return (float)System.Math.Cos(f); }
	static float Sin(float f) { return (float)System.Math.Sin(f); }
	static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }

	static float DeltaAngle(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}
}
