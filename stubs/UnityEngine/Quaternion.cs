// Stands in for Unity's math type Quaternion (Euler angles in degrees, Unity's Z-X-Y order).
using System;

namespace UnityEngine {
	public struct Quaternion {
		/// <summary>
		/// The components and the constructor are private, and there is no identity; Unity exposes
		/// x, y, z and w as public fields.
		/// </summary>
		float x, y, z, w;
		Quaternion(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion Euler(float x, float y, float z){
			double k = Math.PI / 360;
			Quaternion qx = new Quaternion((float)Math.Sin(x * k), 0, 0, (float)Math.Cos(x * k));
			Quaternion qy = new Quaternion(0, (float)Math.Sin(y * k), 0, (float)Math.Cos(y * k));
			Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(z * k), (float)Math.Cos(z * k));
			return qy * qx * qz;
		}

		public Vector3 eulerAngles { get {
			double sx = Math.Clamp(2.0 * (w * x - y * z), -1, 1), ex, ey, ez;
			ex = Math.Asin(sx);
			if (Math.Abs(sx) < 0.99999) {
				ey = Math.Atan2(2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y));
				ez = Math.Atan2(2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z));
			} else {
				ey = Math.Atan2(-2.0 * (x * z - w * y), 1 - 2.0 * (y * y + z * z));
				ez = 0;
			}
			return new Vector3(Deg(ex), Deg(ey), Deg(ez));
		} }
		static float Deg(double r){ float d = (float)(r * 180 / Math.PI % 360); return d < 0 ? d + 360 : d; }

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v){
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}
}
