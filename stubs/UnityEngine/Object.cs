// Stands in for UnityEngine.Object: Unity's null rules, deferred Destroy and Instantiate (deep clone of a GameObject tree).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal string nm = "";
		internal bool dead;

		public string name {
			get { return this is Component c ? c.go?.nm : nm; }
			set { if (this is Component c) c.go.nm = value; else nm = value; }
		}
		public override string ToString(){ return dead ? "null" : name + " (" + GetType().FullName + ")"; }

		static bool Null(Object o){ return (object)o == null || o.dead; }
		public static bool operator ==(Object x, Object y){ bool a = Null(x), b = Null(y); return a || b ? a && b : ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y){ return !(x == y); }
		public static implicit operator bool(Object exists){ return !Null(exists); }

		// takes effect at the end of the frame (or after t seconds of scaled time)
		public static void Destroy(Object obj, float t = 0f){ if (!Null(obj)) Loop.destroys.Add((obj, Time.t + t)); }

		public static T Instantiate<T>(T original) where T : Object { return Clone(original, false, default, default); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, true, position, rotation); }

		static T Clone<T>(T original, bool place, Vector3 pos, Quaternion rot) where T : Object {
			GameObject src = original as GameObject ?? (original as Component)?.go;
			// Any other object becomes a shallow member-wise copy that keeps its name; Unity adds
			// "(Clone)" to it as well.
			if (src == null) return (T)((Object)original).MemberwiseClone();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject g = Copy(src, null, map);
			g.tr.lp = src.tr.position; g.tr.le = src.tr.WE;
			if (place) { g.tr.position = pos; g.tr.rotation = rot; }
			g.nm = src.nm + "(Clone)";
			foreach (var kv in map) if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			Animator.CloneEvents(map);
			Loop.Refresh(g);
			return (T)map[original];
		}

		static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map){
			var g = new GameObject(s.nm) { tag = s.tag, layer = s.layer, self = s.self };
			map[s] = g;
			if (s.tr is RectTransform sr) g.Rect().sd = sr.sd;
			Transform t = g.tr;
			map[s.tr] = t;
			t.lp = s.tr.lp; t.le = s.tr.le; t.ls = s.tr.ls;
			if (parent != null) { t.par = parent; parent.kids.Add(t); }
			foreach (Component c in s.comps) if (!(c is Transform)) {
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform k in s.tr.kids) Copy(k.go, t, map);
			return g;
		}

		// Field values copied, references into the cloned tree remapped; arrays and lists copied element-wise;
		// other reference types (not serialised by Unity) keep the clone's own initial value.
		static void CopyFields(Component s, Component d, Dictionary<object, object> map){
			for (Type t = s.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Private fields are copied with or without [SerializeField], auto-property
					// backing fields included; Unity's clone copies only serialised fields and
					// leaves the rest at their initial values.
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					object v = f.GetValue(s);
					if (v == null || v is string || v.GetType().IsValueType || v is Object) v = Map(v, map);
					else if (v is Array a && a.Rank == 1) {
						var na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++) na.SetValue(Map(na.GetValue(i), map), i);
						v = na;
					} else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
						var nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in l) nl.Add(Map(e, map));
						v = nl;
					} else if (!(v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly && !(v is Delegate))) continue;
					f.SetValue(d, v);
				}
		}

		static object Map(object v, Dictionary<object, object> map){ return v is Object o && map.TryGetValue(o, out object r) ? r : v; }
	}
}
