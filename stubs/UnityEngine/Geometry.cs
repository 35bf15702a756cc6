// Stands in for Unity's math types Rect, Bounds and Plane.
namespace UnityEngine {
	public struct Rect {
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }
		public Rect(float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p){ return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Bounds {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		public Bounds(Vector3 center, Vector3 size){ this.center = center; this.size = size; }
	}

	public struct Plane {
		/// <summary>
		/// Unity exposes normal and distance as public properties; here both are private and
		/// reached only through GetDistanceToPoint.
		/// </summary>
		Vector3 normal;
		float distance;
		public Plane(Vector3 inNormal, Vector3 inPoint){ normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
		public Plane(Vector3 inNormal, float d){ normal = inNormal.normalized; distance = d; }
		public float GetDistanceToPoint(Vector3 p){ return Vector3.Dot(normal, p) + distance; }
	}
}
