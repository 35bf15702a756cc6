// Stands in for the iTween plug-in: the called tweens worked over frames by an iTween component, callbacks called by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only three ease types exist in this stub; iTween has many more.
	/// </summary>
	public enum EaseType { easeOutExpo, easeInOutSine, linear }

	static List<iTween> tweens = new List<iTween>();

	string type;
	Hashtable args;
	float time, delay, elapsed;
	EaseType ease;
	bool running, done, local;
	Vector3 from, to;
	Vector3[] points;
	float fromF, toF;
	List<Material> materials;
	AudioSource audioSource;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, "color", Hash("alpha", alpha, "time", time)); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, "audio", args); }

	// Meant to be called every frame: eases the position toward the target (SmoothDamp over 5% of the time, as iTween).
	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		Vector3 p = target.transform.position;
		time *= 0.05f;
		target.transform.position = new Vector3(damp(p.x, position.x, time), damp(p.y, position.y, time), damp(p.z, position.z, time));
	}

	public static int Count(GameObject target)
	{
		int n = 0;
		foreach (iTween t in tweens) if (t != null && !t.done && t.gameObject == target) n++;
		return n;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in tweens.ToArray()) if (t != null && t.gameObject == target) t.dispose();
	}

	public static void Stop()
	{
		foreach (iTween t in tweens.ToArray()) if (t != null) t.dispose();
	}

	static void Launch(GameObject target, string type, Hashtable args)
	{
		tweens.RemoveAll(t => t == null);
		iTween tw = target.AddComponent<iTween>();
		tw.type = type;
		tw.args = args;
		tw.time = num(args, "time", 1);
		tw.delay = num(args, "delay", 0);
		// A string easetype fails this cast here, whereas iTween also accepts ease names given as
		// strings.
		tw.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tw.local = args["islocal"] is bool b && b;
		tweens.Add(tw);
	}

	void Update()
	{
		if (done) return;
		if (!running) {
			delay -= Time.deltaTime;
			if (delay > 0) return;
			begin();
			if (done) return;
		}
		elapsed += Time.deltaTime;
		float p = time > 0 ? Math.Min(elapsed / time, 1) : 1;
		apply(p >= 1 ? 1 : eased(p));
		if (p < 1) return;
		// looptype is never read, so every tween runs once, unlike iTween, which repeats loop and
		// pingPong tweens.
		dispose();
		if (args.Contains("oncomplete")) send(args["oncompletetarget"] as GameObject ?? gameObject, (string)args["oncomplete"], args["oncompleteparams"]);
	}

	void begin()
	{
		running = true;
		// A new tween replaces the running one of its kind on this object, or is dropped when it is the same tween.
		if (type != "value") foreach (iTween t in tweens.ToArray()) {
			if (t == this || t == null || !t.running || t.done || t.type != type || t.gameObject != gameObject) continue;
			if (same(t.args, args)) { dispose(); return; }
			t.dispose();
		}
		switch (type) {
		case "move":
			from = to = local ? transform.localPosition : transform.position;
			if (args["path"] is Vector3[] path && path.Length > 0) points = spline(from, path);
			else if (args["position"] is Transform tr) to = tr.position;
			else if (args["position"] is Vector3 v) to = v;
			else {
				// Only x and y are read; iTween's MoveTo also takes z. A speed argument is ignored
				// here, while iTween lets it replace time.
				if (args.Contains("x")) to.x = num(args, "x", 0);
				if (args.Contains("y")) to.y = num(args, "y", 0);
			}
			break;
		case "color":
			materials = new List<Material>();
			collect(transform);
			fromF = materials.Count > 0 ? materials[0].color.a : 0;
			toF = num(args, "alpha", 0);
			break;
		case "value":
			fromF = num(args, "from", 0);
			toF = num(args, "to", 0);
			break;
		case "audio":
			audioSource = GetComponent<AudioSource>();
			fromF = audioSource != null ? audioSource.volume : 0;
			toF = num(args, "volume", fromF);
			break;
		}
	}

	void apply(float k)
	{
		float f = fromF + (toF - fromF) * k;
		switch (type) {
		case "move":
			Vector3 p = points != null ? along(k) : from + (to - from) * k;
			if (local) transform.localPosition = p; else transform.position = p;
			break;
		case "color":
			foreach (Material m in materials) { Color c = m.color; c.a = f; m.color = c; }
			break;
		case "value":
			// onupdate is called only for value tweens in this stub, whereas iTween calls it for
			// every tween type.
			send(args["onupdatetarget"] as GameObject ?? gameObject, args["onupdate"] as string, f);
			break;
		case "audio":
			if (audioSource != null) audioSource.volume = f;
			break;
		}
	}

	void dispose()
	{
		done = true;
		tweens.Remove(this);
		Destroy(this);
	}

	void OnDestroy() { tweens.Remove(this); }

	void collect(Transform t)
	{
		Renderer r = t.GetComponent<Renderer>();
		if (r != null && r.material != null) materials.Add(r.material);
		foreach (Transform c in t) collect(c);
	}

	float eased(float p)
	{
		switch (ease) {
		case EaseType.linear: return p;
		case EaseType.easeInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * p) - 1);
		default: return 1 - (float)Math.Pow(2, -10 * p);
		}
	}

	// Catmull-Rom path through the current position (when it is not the path's start) and the path's points, as iTween draws it.
	static Vector3[] spline(Vector3 start, Vector3[] path)
	{
		List<Vector3> pts = new List<Vector3>(path);
		if (!start.Equals(path[0])) pts.Insert(0, start);
		pts.Insert(0, pts[0] + (pts[0] - pts[1 % pts.Count]));
		pts.Add(pts[pts.Count - 1] + (pts[pts.Count - 1] - pts[pts.Count - 2]));
		return pts.ToArray();
	}

	Vector3 along(float k)
	{
		int sections = points.Length - 3;
		if (sections < 1) return points[1];
		int i = Math.Min((int)Math.Floor(k * sections), sections - 1);
		float u = k * sections - i, u2 = u * u, u3 = u2 * u;
		Vector3 a = points[i], b = points[i + 1], c = points[i + 2], d = points[i + 3];
		return 0.5f * ((b * 3 - a - c * 3 + d) * u3 + (a * 2 - b * 5 + c * 4 - d) * u2 + (c - a) * u + b * 2);
	}

	static bool same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in b) if (!a.Contains(e.Key) || !Equals(a[e.Key], e.Value)) return false;
		return true;
	}

	static float num(Hashtable a, string key, float fallback) { return a.Contains(key) ? Convert.ToSingle(a[key]) : fallback; }

	// Unity's Mathf.SmoothDamp from rest, one frame long.
	static float damp(float current, float target, float smoothTime)
	{
		float dt = Time.deltaTime, omega = 2 / Math.Max(0.0001f, smoothTime), x = omega * dt;
		float exp = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
		float change = current - target, temp = omega * change * dt;
		float output = target + (change + temp) * exp;
		if (target - current > 0 == output > target) output = target;
		return output;
	}

	// Calls the named method on the target's scripts, with the value when it takes one (iTween's SendMessage).
	static void send(GameObject target, string method, object value)
	{
		if (target == null || method == null) return;
		foreach (MonoBehaviour c in target.transform.GetComponents<MonoBehaviour>())
			for (Type ty = c.GetType(); ty != typeof(MonoBehaviour); ty = ty.BaseType) {
				MethodInfo m = Array.Find(ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					mi => mi.Name == method && mi.GetParameters().Length <= 1);
				if (m == null) continue;
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
				break;
			}
	}
}

// Stands in for iTween's path component: the scene builder registers each path's points by name.
public class iTweenPath : MonoBehaviour
{
	public static Dictionary<string, Vector3[]> paths = new Dictionary<string, Vector3[]>(StringComparer.OrdinalIgnoreCase);

	public static Vector3[] GetPath(string requestedName)
	{
		Vector3[] p;
		return paths.TryGetValue(requestedName, out p) ? p : null;
	}
}
