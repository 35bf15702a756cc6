// Stands in for UnityEngine.GameObject: components, activity, tags and the scene-wide lookups (active objects, creation order).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal Transform tr;
		internal List<Component> comps = new List<Component>();
		internal bool self = true, asset;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name){ nm = name; tr = new Transform(); Attach(tr); Loop.objs.Add(this); }

		internal void Attach(Component c){ c.go = this; comps.Add(c); }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when a tag not defined in the
		/// project is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && !dead && !asset && (tr.par == null || tr.par.go.activeInHierarchy); } }
		public void SetActive(bool value){ if (self == value) return; self = value; Loop.Refresh(this); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType){
			if (typeof(Transform).IsAssignableFrom(componentType)) return componentType == typeof(RectTransform) ? Rect() : tr;
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (componentType.Namespace == "UnityEngine.UI" || c is Canvas || c is CanvasGroup) Rect();
			Loop.Refresh(this, false);
			return c;
		}

		// UI objects carry a RectTransform in place of the Transform
		internal RectTransform Rect(){
			if (tr is RectTransform r) return r;
			r = new RectTransform { lp = tr.lp, le = tr.le, ls = tr.ls, par = tr.par, kids = tr.kids, go = this };
			comps[0] = r;
			if (r.par != null) r.par.kids[r.par.kids.IndexOf(tr)] = r;
			foreach (Transform k in r.kids) k.par = r;
			tr.dead = true;
			tr = r;
			return r;
		}

		public T GetComponent<T>(){ foreach (Component c in comps) if (c is T x) return x; return default; }
		public Component GetComponent(Type type){ return comps.Find(type.IsInstanceOfType); }
		public T[] GetComponents<T>(){ var l = new List<T>(); foreach (Component c in comps) if (c is T x) l.Add(x); return l.ToArray(); }
		public T GetComponentInChildren<T>(){ var l = new List<T>(); Collect(l, false, true); return l.Count > 0 ? l[0] : default; }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false){ var l = new List<T>(); Collect(l, includeInactive, false); return l.ToArray(); }
		void Collect<T>(List<T> l, bool inactive, bool first){
			if (!inactive && !activeInHierarchy) return;
			foreach (Component c in comps) if (c is T x) { l.Add(x); if (first) return; }
			foreach (Transform k in tr.kids) { k.go.Collect(l, inactive, first); if (first && l.Count > 0) return; }
		}

		public static GameObject Find(string name){
			if (name.Contains('/')) {
				string[] p = name.TrimStart('/').Split('/', 2);
				foreach (GameObject g in Loop.objs)
					if (g.nm == p[0] && g.activeInHierarchy && (name[0] != '/' || g.tr.par == null)) {
						Transform t = p.Length > 1 ? g.tr.Find(p[1]) : g.tr;
						if (t != null && t.go.activeInHierarchy) return t.go;
					}
				return null;
			}
			return Loop.objs.Find(g => g.nm == name && g.activeInHierarchy);
		}
		/// <summary>
		/// A tag that is not defined simply matches nothing in this stub, unlike Unity, which
		/// throws an exception for an undefined tag here and in FindGameObjectsWithTag.
		/// </summary>
		public static GameObject FindWithTag(string tag){ return Loop.objs.Find(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag){ return Loop.objs.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}
}
