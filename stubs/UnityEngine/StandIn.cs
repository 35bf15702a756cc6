// Stand-in only (no Unity counterpart): the host's and the tests' handle on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Frames: Reset(); Step(float dt); Run(float seconds) (1/60 s frames); LoadScene(string name) (load now, outside a frame).
	/// Scenes: Wire(Component c); Prefab(string name) (an object outside the scene, to Instantiate);
	///   Asset&lt;T&gt;(string name) (blank Sprite, AudioClip, Material, Texture2D); Clip(string name, float length);
	///   CameraSize(Camera cam, float orthographicSize); RendererSize(Renderer r, Vector3 size).
	/// Animation events: OnAnimation(GameObject go | string goName, string state, float t, string method, object arg = null)
	///   (state "" is the entry state, played when the object becomes active); StateOf(Animator a).
	/// Contacts: Trigger(a, b); TriggerExit(a, b); Collide(a, b); CollideStay(a, b) (messages on a's scripts with b's Collider2D); Pause(bool paused).
	/// Input (queued for the next frames): Key(KeyCode k) / Key(string name) (down, then up the frame after); Touch(x, y) (a tap, also Fire1 and
	///   the mouse); Swipe(x1, y1, x2, y2).
	/// Data and state: PrefsFile { get; set; }; Prefs; All&lt;T&gt;(bool includeInactive = false); Errors (exceptions the scripts threw).
	/// </summary>
	public static class StandIn {
		public static void Reset(){
			foreach (GameObject g in Loop.objs) { g.dead = true; foreach (Component c in g.comps) c.dead = true; }
			Loop.objs.Clear(); Loop.cos.Clear(); Loop.invokes.Clear(); Loop.destroys.Clear(); Loop.anims.Clear(); Loop.deferred.Clear(); Loop.errors.Clear();
			Loop.defer = 0; Loop.frame = 0; Loop.scene = ""; Loop.loadName = null; Loop.loadOp = null;
			Time.t = Time.ft = Time.rt = 0; Time.dt = Time.udt = 0; Time.timeScale = 1;
			PlayerPrefs.file = null; PlayerPrefs.d.Clear();
			Input.Clear();
			Animator.events.Clear();
			Screen.w = 1280; Screen.h = 720;
			Application.targetFrameRate = -1;
			Random.InitState(0);
		}

		public static void Step(float dt){ Loop.Step(dt); }
		public static void Run(float seconds){ for (int n = (int)Math.Ceiling(seconds * 60 - 1e-3); n > 0; n--) Loop.Step(1f / 60); }
		public static void LoadScene(string name){ Loop.Load(name); }

		// Fills each still-null public (or [SerializeField]) field of a Unity-object type: a component of that type already in the scene
		// (in the prefab, for a prefab), else a new child named after the field holding one, itself wired; GameObject fields get a new child;
		// Sprite, AudioClip, Material, Texture get blank assets. Arrays and lists are left alone.
		public static void Wire(Component c){ Wire(c, 0); }
		static void Wire(Component c, int depth){
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !typeof(Object).IsAssignableFrom(ft) || f.GetValue(c) as Object != null) continue;
					if (!f.IsPublic && !Array.Exists(f.GetCustomAttributes(false), a => a.GetType().Name == "SerializeField")) continue;
					object v = null;
					if (ft == typeof(GameObject)) v = Child(c, f.Name);
					else if (ft == typeof(Sprite) || ft == typeof(AudioClip) || ft == typeof(Material) || typeof(Texture).IsAssignableFrom(ft)) v = Blank(ft == typeof(Texture) ? typeof(Texture2D) : ft, f.Name);
					else if (typeof(Component).IsAssignableFrom(ft)) {
						if (!typeof(Transform).IsAssignableFrom(ft)) v = Existing(ft, c.go);
						Type ct = ft == typeof(Collider2D) ? typeof(BoxCollider2D) : ft == typeof(Renderer) ? typeof(SpriteRenderer) : ft;
						if (v == null && !ct.IsAbstract && ct != typeof(Component) && ct != typeof(Behaviour) && ct != typeof(MonoBehaviour)) {
							Component n = Child(c, f.Name).AddComponent(ct);
							if (n is MonoBehaviour && depth < 8) Wire(n, depth + 1);
							v = n;
						}
					}
					if (v != null) f.SetValue(c, v);
				}
		}
		static GameObject Child(Component c, string name){ var g = new GameObject(name); g.tr.SetParent(c.transform, false); return g; }
		static GameObject Root(GameObject g){ Transform t = g.tr; while (t.par != null) t = t.par; return t.go; }
		static Component Existing(Type t, GameObject self){
			GameObject root = Root(self);
			foreach (GameObject g in Loop.objs) {
				GameObject r = Root(g);
				if (root.asset ? r != root : r.asset) continue;
				foreach (Component c in g.comps) if (t.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		static Object Blank(Type t, string name){ var o = (Object)Activator.CreateInstance(t, true); o.nm = name; return o; }

		public static GameObject Prefab(string name){ return new GameObject(name) { asset = true }; }
		public static T Asset<T>(string name) where T : Object { return (T)Blank(typeof(T), name); }
		public static AudioClip Clip(string name, float length){ AudioClip a = Asset<AudioClip>(name); a.len = length; return a; }
		public static void CameraSize(Camera cam, float orthographicSize){ cam.size = orthographicSize; }
		public static void RendererSize(Renderer r, Vector3 size){ r.size = size; }

		public static void OnAnimation(GameObject go, string state, float t, string method, object arg = null){
			Animator.events.Add(new Animator.Ev { go = go, state = state, t = t, method = method, arg = arg });
		}
		// any Animator on an object of that name (a "(Clone)" suffix ignored); the same event again (the scene built anew) is kept once
		public static void OnAnimation(string goName, string state, float t, string method, object arg = null){
			if (!Animator.events.Exists(e => e.goName == goName && e.state == state && e.t == t && e.method == method && Equals(e.arg, arg)))
				Animator.events.Add(new Animator.Ev { goName = goName, state = state, t = t, method = method, arg = arg });
		}
		public static string StateOf(Animator a){ return a.state; }

		public static void Trigger(GameObject a, GameObject b){ Contact(a, "OnTriggerEnter2D", Col(b), Col(b)); }
		public static void TriggerExit(GameObject a, GameObject b){ Contact(a, "OnTriggerExit2D", Col(b), Col(b)); }
		public static void Collide(GameObject a, GameObject b){ Contact(a, "OnCollisionEnter2D", new Collision2D { c = Col(b) }, Col(b)); }
		public static void CollideStay(GameObject a, GameObject b){ Contact(a, "OnCollisionStay2D", new Collision2D { c = Col(b) }, Col(b)); }
		static Collider2D Col(GameObject b){
			Collider2D[] cs = b.GetComponents<Collider2D>();
			if (cs.Length == 0) throw new ArgumentException(b.name + " has no Collider2D");
			return Array.Find(cs, c => c.enabled) ?? cs[0];
		}
		// as in Unity, disabled scripts get contacts too; inactive objects and disabled colliders none; scripts not yet started start first (physics comes after Start)
		static void Contact(GameObject a, string msg, object arg, Collider2D other){
			Collider2D[] own = a.GetComponents<Collider2D>();
			if (!a.activeInHierarchy || !other.enabled || own.Length > 0 && !Array.Exists(own, c => c.enabled)) return;
			foreach (Component c in a.comps.ToArray()) if (c is MonoBehaviour m && m.live && !m.started) { m.started = true; Loop.Send(m, "Start"); }
			Loop.SendAll(a, msg, arg);
		}
		public static void Pause(bool paused){ foreach (GameObject g in Loop.objs.ToArray()) if (g.activeInHierarchy) Loop.SendAll(g, "OnApplicationPause", paused); }

		public static void Key(KeyCode k){ Key(Input.Name(k)); }
		public static void Key(string name){
			string n = Enum.TryParse(name, true, out KeyCode k) ? Input.Name(k) : name.ToLowerInvariant();
			Input.At(0).down.Add(n);
			Input.At(1).up.Add(n);
		}
		// Began and Fire1 down this frame, Ended and Fire1 up the next; the mouse at the point
		public static void Touch(float x, float y){
			Input.Frame f = Input.At(0);
			f.down.Add("Fire1"); f.mouse = new Vector3(x, y, 0); f.t.Add(new UnityEngine.Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
			f = Input.At(1);
			f.up.Add("Fire1"); f.mouse = new Vector3(x, y, 0); f.t.Add(new UnityEngine.Touch { position = new Vector2(x, y), phase = TouchPhase.Ended });
		}
		// Began at the start, Moved to the end the next frame, Ended the frame after
		public static void Swipe(float x1, float y1, float x2, float y2){
			Input.Frame f = Input.At(0);
			f.down.Add("Fire1"); f.mouse = new Vector3(x1, y1, 0); f.t.Add(new UnityEngine.Touch { position = new Vector2(x1, y1), phase = TouchPhase.Began });
			f = Input.At(1);
			f.mouse = new Vector3(x2, y2, 0); f.t.Add(new UnityEngine.Touch { position = new Vector2(x2, y2), phase = TouchPhase.Moved });
			f = Input.At(2);
			f.up.Add("Fire1"); f.t.Add(new UnityEngine.Touch { position = new Vector2(x2, y2), phase = TouchPhase.Ended });
		}

		// PlayerPrefs load from the file when it is set and save to it on every write
		public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.file = value; PlayerPrefs.Read(); } }
		public static IReadOnlyDictionary<string, int> Prefs { get { return PlayerPrefs.d; } }

		// components in the scene (active objects unless asked), in creation order
		public static List<T> All<T>(bool includeInactive = false){
			var l = new List<T>();
			foreach (GameObject g in Loop.objs) if (includeInactive ? !Root(g).asset : g.activeInHierarchy) foreach (Component c in g.comps) if (c is T x) l.Add(x);
			return l;
		}
		public static List<Exception> Errors { get { return Loop.errors; } }
	}
}
