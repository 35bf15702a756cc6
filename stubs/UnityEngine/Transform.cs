// Stands in for Unity's Transform and RectTransform: the object tree, local/world position, scale and rotation (positions follow z rotation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		internal Vector3 lp, le, ls = new Vector3(1, 1, 1);

		/// <summary>
		/// World angles are the plain sum of the parents' angles, which matches Unity only for
		/// rotations about z alone.
		/// </summary>
		internal Vector3 WE { get { return par == null ? le : par.WE + le; } }
		internal Vector3 LS { get { if (par == null) return ls; Vector3 p = par.LS; return new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z); } }

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public void SetParent(Transform parent, bool worldPositionStays){
			Vector3 p = position, e = WE, s = LS;
			par?.kids.Remove(this);
			par = parent;
			par?.kids.Add(this);
			if (worldPositionStays) {
				position = p;
				eulerAngles = e;
				if (par != null) { Vector3 q = par.LS; s = new Vector3(D(s.x, q.x, ls.x), D(s.y, q.y, ls.y), D(s.z, q.z, ls.z)); }
				ls = s;
			}
			Loop.Refresh(go);
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position { get { return par == null ? lp : par.Point(lp); } set { lp = par == null ? value : par.Local(value, lp); } }
		public Vector3 eulerAngles { get { Vector3 e = WE; return new Vector3(N(e.x), N(e.y), N(e.z)); } set { le = par == null ? value : value - par.WE; } }
		public Quaternion rotation { get { Vector3 e = WE; return Quaternion.Euler(e.x, e.y, e.z); } set { eulerAngles = value.eulerAngles; } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		public void Translate(float x, float y, float z){ position = position + rotation * new Vector3(x, y, z); }
		public void Rotate(float xAngle, float yAngle, float zAngle){ le = le + new Vector3(xAngle, yAngle, zAngle); }

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index){ return kids[index]; }
		public int GetSiblingIndex(){ return par != null ? par.kids.IndexOf(this) : Loop.objs.FindAll(g => g.tr.par == null).IndexOf(go); }
		// a direct child by name, or a path "a/b"; inactive children too
		public Transform Find(string name){
			Transform t = this;
			foreach (string s in name.Split('/')) if ((t = t.kids.Find(k => k.go.nm == s)) == null) return null;
			return t;
		}
		public Transform FindChild(string name){ return Find(name); }
		public IEnumerator GetEnumerator(){ return kids.ToArray().GetEnumerator(); }

		/// <summary>
		/// A parent's rotation about x or y is ignored and only z turns the point, unlike Unity's
		/// full rotation.
		/// </summary>
		internal Vector3 Point(Vector3 v){
			Vector3 s = LS, o = position;
			float x = v.x * s.x, y = v.y * s.y;
			Rot(WE.z, ref x, ref y);
			return new Vector3(o.x + x, o.y + y, o.z + v.z * s.z);
		}
		internal Vector3 Local(Vector3 w, Vector3 old){
			Vector3 s = LS, o = position;
			float x = w.x - o.x, y = w.y - o.y;
			Rot(-WE.z, ref x, ref y);
			return new Vector3(D(x, s.x, old.x), D(y, s.y, old.y), D(w.z - o.z, s.z, old.z));
		}
		static void Rot(float deg, ref float x, ref float y){
			if (deg % 360 == 0) return;
			double r = deg * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			float nx = (float)(x * c - y * s);
			y = (float)(x * s + y * c);
			x = nx;
		}
		static float D(float v, float s, float old){ return s == 0 ? old : v / s; }
		static float N(float a){ a %= 360; return a < 0 ? a + 360 : a; }
	}

	public sealed class RectTransform : Transform {
		internal Vector2 sd;
		/// <summary>
		/// Taken straight from the local position, with no anchors or pivot, unlike Unity's, which
		/// measures from the anchors.
		/// </summary>
		public Vector2 anchoredPosition { get { return lp; } set { lp = new Vector3(value.x, value.y, lp.z); } }
		public Vector2 sizeDelta { get { return sd; } set { sd = value; } }
	}
}
