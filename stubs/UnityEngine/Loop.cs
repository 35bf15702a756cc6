// Stands in for Unity's player loop and Time: frames, messages by reflection, coroutines, Invokes, deferred Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Time {
		internal static double t, ft, rt;
		internal static float dt, udt;
		public static float time { get { return (float)t; } }
		public static float deltaTime { get { return dt; } }
		public static float unscaledDeltaTime { get { return udt; } }
		public static float fixedTime { get { return (float)ft; } }
		public static float timeScale { get; set; } = 1;
	}

	internal static class Loop {
		internal class Inv { public MonoBehaviour m; public string name; public double due; public float rep; public bool gone; }

		internal static List<GameObject> objs = new List<GameObject>();
		internal static List<Coroutine> cos = new List<Coroutine>();
		internal static List<Inv> invokes = new List<Inv>();
		internal static List<(Object o, double due)> destroys = new List<(Object, double)>();
		internal static List<Animator> anims = new List<Animator>();
		internal static List<GameObject> deferred = new List<GameObject>();
		internal static List<Exception> errors = new List<Exception>();
		internal static int frame, defer;
		internal static string scene = "", loadName;
		internal static AsyncOperation loadOp;
		static Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		const double EPS = 1e-5;

		internal static void Step(float dt){
			frame++;
			Input.Begin();
			Time.udt = dt; Time.dt = dt * Time.timeScale; Time.t += Time.dt; Time.rt += dt;
			Each(m => { if (!m.started) { m.started = true; Send(m, "Start"); } }, false);
			// FixedUpdate runs at most once per frame here, timed with the frame, whereas Unity
			// runs it zero or more times per frame at fixed-timestep intervals.
			if (Time.timeScale > 0) { Time.ft = Time.t; Each(m => Send(m, "FixedUpdate"), true); }
			Each(m => Send(m, "Update"), true);
			Invokes();
			Resume(false);
			for (int i = 0; i < anims.Count; i++) anims[i].Tick(Time.dt);
			anims.RemoveAll(a => a.dead || a.pend.Count == 0);
			Each(m => Send(m, "LateUpdate"), true);
			Visibility();
			Resume(true);
			for (int n = 0; n < 10; n++) {
				var due = destroys.FindAll(d => Time.t >= d.due - EPS);
				if (due.Count == 0) break;
				destroys.RemoveAll(d => Time.t >= d.due - EPS);
				foreach (var d in due) Kill(d.o, true);
			}
			if (loadName != null) {
				string s = loadName; AsyncOperation op = loadOp;
				loadName = null; loadOp = null;
				Load(s);
				if (op != null) op.done = true;
			}
			Input.End();
		}

		static void Each(Action<MonoBehaviour> a, bool started){
			for (int i = 0; i < objs.Count; i++) {
				List<Component> cs = objs[i].comps;
				for (int j = 0; j < cs.Count; j++) if (cs[j] is MonoBehaviour m && m.live && (m.started || !started)) a(m);
			}
		}

		static void Invokes(){
			for (int i = 0; i < invokes.Count; i++) {
				Inv v = invokes[i];
				if (v.gone || v.m.dead || Time.t < v.due - EPS) continue;
				if (v.rep > 0) v.due += v.rep; else v.gone = true;
				MethodInfo mi = Method(v.m.GetType(), v.name);
				if (mi != null) Call(v.m, mi, null);
			}
			invokes.RemoveAll(v => v.gone || v.m.dead);
		}

		internal static Coroutine Start(MonoBehaviour m, IEnumerator e, string name){
			if (!m.go.activeInHierarchy) { Debug.Log("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = m, name = name };
			c.st.Push(e);
			cos.Add(c);
			Advance(c);
			return c;
		}

		static void Resume(bool endOfFrame){
			for (int i = 0; i < cos.Count; i++) if (!cos[i].done && Ready(cos[i], endOfFrame)) Advance(cos[i]);
			cos.RemoveAll(c => c.done);
		}

		static bool Ready(Coroutine c, bool endOfFrame){
			object w = c.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || frame < c.ready) return false;
			if (w is WaitForSeconds) return Time.t >= c.due - EPS;
			if (w is WaitForSecondsRealtime) return Time.rt >= c.due - EPS;
			if (w is Coroutine n) return n.done;
			if (w is AsyncOperation op) return op.done;
			return true;
		}

		static void Advance(Coroutine c){
			while (!c.done) {
				if (c.st.Count == 0) { c.done = true; return; }
				IEnumerator e = c.st.Peek();
				bool more;
				try { more = e.MoveNext(); } catch (Exception x) { Err(c.owner, "coroutine", x); c.done = true; return; }
				if (c.done) return;
				if (!more) { c.st.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator n) { c.st.Push(n); continue; }
				c.wait = y; c.ready = frame + 1;
				if (y is WaitForSeconds w) c.due = Time.t + w.s;
				else if (y is WaitForSecondsRealtime r) c.due = Time.rt + r.s;
				return;
			}
		}

		// OnBecameVisible / OnBecameInvisible: a renderer's bounds against the main camera's view
		static void Visibility(){
			// Only the main camera decides visibility in this stub, whereas Unity counts a
			// renderer visible to any camera, the editor's scene view included.
			Camera cam = Camera.main;
			for (int i = 0; i < objs.Count; i++) {
				GameObject g = objs[i];
				List<Component> cs = g.comps;
				for (int j = 0; j < cs.Count; j++) if (cs[j] is Renderer r) {
					bool act = g.activeInHierarchy, v = act && cam != null && r.enabled && cam.Sees(r.bounds);
					if (v == r.vis) continue;
					r.vis = v;
					if (act) SendAll(g, v ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
			}
		}

		// Activity changed: Awake the first time active, OnEnable/OnDisable as components go live or not.
		internal static void Refresh(GameObject g, bool deep = true){
			if ((object)g == null) return;
			if (defer > 0) { deferred.Add(g); return; }
			Sync(g, deep);
		}

		static void Sync(GameObject g, bool deep){
			if (g.dead) return;
			Component[] cs = g.comps.ToArray();
			bool act = g.activeInHierarchy;
			foreach (Component c in cs) if (c is Behaviour b && !(c is MonoBehaviour) && act && b.en != b.live) { b.live = !b.live; b.Live(b.live, act); }
			foreach (Component c in cs) if (c is MonoBehaviour m && !m.dead) {
				if (!m.awoke && g.activeInHierarchy) { m.awoke = true; Send(m, "Awake"); }
				bool on = !m.dead && m.en && g.activeInHierarchy;
				if (on && !m.live) { m.live = true; Send(m, "OnEnable"); }
				else if (!on && m.live) { m.live = false; Send(m, "OnDisable"); }
			}
			if (!g.activeInHierarchy) {
				foreach (Component c in cs) if (c is Behaviour b && !(c is MonoBehaviour) && b.live) { b.live = false; b.Live(false, false); }
				foreach (Coroutine co in cos) if (co.owner.go == g) co.done = true;
			}
			if (deep) foreach (Transform k in g.tr.kids.ToArray()) Sync(k.go, true);
		}

		internal static void Kill(Object o, bool messages){
			if (o == null) return;
			if (o is GameObject g) {
				var all = new List<GameObject>();
				Tree(g, all);
				if (messages) foreach (GameObject x in all) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour m) Bye(m);
				foreach (GameObject x in all) { x.dead = true; foreach (Component c in x.comps) c.dead = true; }
				g.tr.par?.kids.Remove(g.tr);
				objs.RemoveAll(x => x.dead);
			} else if (o is Component c) {
				if (c is Transform) return;
				if (messages && c is MonoBehaviour m) Bye(m);
				c.dead = true;
				c.go.comps.Remove(c);
			} else o.dead = true;
			foreach (Coroutine co in cos) if (co.owner.dead) co.done = true;
		}
		static void Tree(GameObject g, List<GameObject> all){ all.Add(g); foreach (Transform k in g.tr.kids) Tree(k.go, all); }
		static void Bye(MonoBehaviour m){
			if (m.live) { m.live = false; Send(m, "OnDisable"); }
			if (m.awoke) { m.awoke = false; Send(m, "OnDestroy"); }
		}

		// Every object goes (with OnDisable/OnDestroy), sceneLoaded builds the new scene, then its objects wake.
		internal static void Load(string name){
			for (int n = 0; n < 5; n++) foreach (GameObject g in objs.ToArray()) if (g.tr.par == null) Kill(g, true);
			destroys.Clear();
			scene = name;
			defer++;
			try { SceneManager.Raise(name); } catch (Exception x) { Err(null, "sceneLoaded", x); }
			defer--;
			GameObject[] l = deferred.ToArray();
			deferred.Clear();
			foreach (GameObject g in l) Refresh(g);
		}

		internal static void SendAll(GameObject g, string msg, object arg){
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m && !m.dead) Send(m, msg, arg);
		}
		// as in Unity, a message (Start, a contact, an animation event) that returns an IEnumerator runs as a coroutine
		internal static void Send(MonoBehaviour m, string msg, object arg = null){
			MethodInfo mi = Method(m.GetType(), msg);
			if (mi != null && Call(m, mi, arg) is IEnumerator e) Start(m, e, msg);
		}

		// the most derived method of that name with at most one parameter (fewest first), public or not
		internal static MethodInfo Method(Type t, string name){
			if (cache.TryGetValue((t, name), out MethodInfo mi)) return mi;
			for (Type x = t; mi == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
				foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= (mi == null ? 1 : 0)) mi = m;
			return cache[(t, name)] = mi;
		}

		internal static object Call(MonoBehaviour m, MethodInfo mi, object arg){
			ParameterInfo[] ps = mi.GetParameters();
			object[] a = null;
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				a = new[] { arg == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null) : pt.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, pt) };
			}
			try { return mi.Invoke(m, a); }
			catch (TargetInvocationException x) { Err(m, mi.Name, x.InnerException); return null; }
		}

		// Unity logs an exception in a script and goes on; kept in StandIn.Errors
		internal static void Err(MonoBehaviour m, string where, Exception x){
			errors.Add(x);
			string at = x.StackTrace?.Split('\n')[0].Trim();
			Console.Error.WriteLine((m != null ? m.GetType().Name + "." : "") + where + ": " + x.GetType().Name + ": " + x.Message + " " + at);
		}
	}
}
