// Stands in for Unity's rendering types (nothing is drawn; values are kept): Renderer, SpriteRenderer, Sprite, Texture, Material, Shader,
// Camera (orthographic view, main = the object tagged "MainCamera"), GeometryUtility, Canvas, CanvasGroup, GUIElement/GUITexture/GUIText, ParticleSystem.
using System;

namespace UnityEngine {
	public class Renderer : Component {
		internal bool vis;
		internal Vector3 size = new Vector3(1, 1, 0);
		Material mat;
		public bool enabled { get; set; } = true;
		public bool isVisible { get { return vis; } }
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		// the transform's position, with a size (1x1 unless the builder gives one) scaled by the transform
		public Bounds bounds { get { Vector3 s = transform.LS; return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z * Math.Abs(s.z))); } }
	}

	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class Sprite : Object {
		internal Rect r;
		internal Sprite() {}
		public Rect rect { get { return r; } }
		/// <summary>
		/// Texture and pivot are ignored and the sprite keeps only the rect, unlike Unity, whose
		/// sprite draws from that texture around that pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot){ return new Sprite { r = rect }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit){ return new Sprite { r = rect }; }
	}

	public class Texture : Object {}
	public sealed class Texture2D : Texture {}

	public class Material : Object {
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }
	}

	public sealed class Shader : Object {
		internal Shader() {}
		/// <summary>
		/// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name){ return new Shader { nm = name }; }
	}

	public sealed class Camera : Behaviour {
		internal float size = 5;
		internal float W { get { return size * Screen.width / Screen.height; } }
		public static Camera main { get {
			foreach (GameObject g in Loop.objs) if (g.tag == "MainCamera" && g.activeInHierarchy) { Camera c = g.GetComponent<Camera>(); if (c != null && c.en) return c; }
			return null;
		} }
		public Vector3 WorldToViewportPoint(Vector3 position){
			Vector3 p = transform.position;
			return new Vector3((position.x - p.x) / (2 * W) + 0.5f, (position.y - p.y) / (2 * size) + 0.5f, position.z - p.z);
		}
		internal bool Sees(Bounds b){ Vector3 p = transform.position, c = b.center, s = b.size; return Math.Abs(c.x - p.x) <= W + s.x / 2 && Math.Abs(c.y - p.y) <= size + s.y / 2; }
	}

	public static class GeometryUtility {
		// left, right, bottom, top, near, far; normals point into the view
		public static Plane[] CalculateFrustumPlanes(Camera camera){
			Vector3 p = camera.transform.position;
			float w = camera.W, h = camera.size;
			// The planes ignore the camera's rotation and use a fixed near of 0.3 and far of 1000,
			// while Unity builds them from the camera's own rotation and clip planes.
			return new[] {
				new Plane(new Vector3(1, 0, 0), new Vector3(p.x - w, p.y, p.z)), new Plane(new Vector3(-1, 0, 0), new Vector3(p.x + w, p.y, p.z)),
				new Plane(new Vector3(0, 1, 0), new Vector3(p.x, p.y - h, p.z)), new Plane(new Vector3(0, -1, 0), new Vector3(p.x, p.y + h, p.z)),
				new Plane(new Vector3(0, 0, 1), new Vector3(p.x, p.y, p.z + 0.3f)), new Plane(new Vector3(0, 0, -1), new Vector3(p.x, p.y, p.z + 1000f)) };
		}
	}

	public sealed class Canvas : Behaviour {}

	public sealed class CanvasGroup : Behaviour {
		public float alpha { get; set; } = 1;
	}

	public class GUIElement : Behaviour {
		public virtual bool HitTest(Vector3 screenPosition){ return false; }
	}

	public sealed class GUITexture : GUIElement {
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		// the inset placed at the transform's viewport position
		public override bool HitTest(Vector3 screenPosition){
			Vector3 p = transform.position;
			Rect r = pixelInset;
			return new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height).Contains(screenPosition);
		}
	}

	public sealed class GUIText : GUIElement {}

	public sealed class ParticleSystem : Component {
		internal bool playing;
		public void Play(){ playing = true; }
		public void Stop(){ playing = false; }
		public float emissionRate;
	}
}
