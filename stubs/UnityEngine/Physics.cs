// Stands in for Unity's 2D physics (not simulated): colliders and Rigidbody2D keep their values; Linecast/Raycast test BoxCollider2D boxes; contacts come from StandIn.
using System;

namespace UnityEngine {
	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
	}

	public sealed class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = new Vector2(1, 1);
	}

	/// <summary>
	/// No cast in this stub ever hits a PolygonCollider2D, unlike Unity, which tests every collider
	/// type.
	/// </summary>
	public sealed class PolygonCollider2D : Collider2D {}

	public class Collision2D {
		internal Collider2D c;
		public Collider2D collider { get { return c; } }
		public GameObject gameObject { get { return c.go; } }
	}

	public sealed class Rigidbody2D : Component {
		internal float mass = 1;
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		// a force applied for one physics step of 0.02 s
		public void AddForce(Vector2 force){ Vector2 v = velocity; velocity = new Vector2(v.x + force.x * 0.02f / mass, v.y + force.y * 0.02f / mass); }
	}

	public struct RaycastHit2D {
		internal Collider2D col;
		public Collider2D collider { get { return col; } }
		public Vector2 point { get; set; }
		public static implicit operator bool(RaycastHit2D hit){ return hit.col != null; }
	}

	public struct LayerMask {
		public static int NameToLayer(string layerName){
			switch (layerName) {
			case "Default": return 0;
			case "TransparentFX": return 1;
			case "Ignore Raycast": return 2;
			case "Water": return 4;
			case "UI": return 5;
			case "Terrain": return 8;
			default: return -1;
			}
		}
	}

	public static class Physics2D {
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask){ return Cast(start, end, layerMask); }
		// default mask: every layer but Ignore Raycast
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance){
			float m = direction.magnitude;
			if (m == 0) return default;
			float k = Math.Min(distance, 1e6f) / m;
			return Cast(origin, new Vector2(origin.x + direction.x * k, origin.y + direction.y * k), ~(1 << 2));
		}

		// the first enabled BoxCollider2D (active object, layer in mask) along the segment
		static RaycastHit2D Cast(Vector2 a, Vector2 b, int mask){
			RaycastHit2D best = default;
			float bt = 2, dx = b.x - a.x, dy = b.y - a.y;
			foreach (GameObject g in Loop.objs) {
				if ((mask & (1 << g.layer)) == 0 || !g.activeInHierarchy) continue;
				foreach (Component c in g.comps) if (c is BoxCollider2D bc && bc.en) {
					// The box is treated as axis-aligned and the transform's rotation is ignored,
					// whereas Unity casts against the rotated collider.
					Vector3 s = g.tr.LS, p = g.tr.position;
					float cx = p.x + bc.offset.x * s.x, cy = p.y + bc.offset.y * s.y, hx = Math.Abs(bc.size.x * s.x) / 2, hy = Math.Abs(bc.size.y * s.y) / 2;
					float t0 = 0, t1 = 1;
					if (Slab(a.x, dx, cx - hx, cx + hx, ref t0, ref t1) && Slab(a.y, dy, cy - hy, cy + hy, ref t0, ref t1) && t0 < bt) {
						bt = t0;
						best = new RaycastHit2D { col = bc, point = new Vector2(a.x + dx * t0, a.y + dy * t0) };
					}
				}
			}
			return best;
		}
		static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1){
			if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
			float u = (lo - o) / d, v = (hi - o) / d;
			if (u > v) { float w = u; u = v; v = w; }
			t0 = Math.Max(t0, u); t1 = Math.Min(t1, v);
			return t0 <= t1;
		}
	}
}
