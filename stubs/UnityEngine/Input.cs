// Stands in for Unity's Input (keys, virtual buttons, mouse, touches), Touch, TouchPhase and KeyCode; the host feeds it through StandIn, frame by frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Escape = 27, Space = 32, R = 114, T = 116, Y = 121, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		internal class Frame { public HashSet<string> down = new HashSet<string>(), up = new HashSet<string>(); public List<Touch> t = new List<Touch>(); public Vector3? mouse; }
		internal static List<Frame> queue = new List<Frame>();
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static Touch[] ts = new Touch[0];
		static Vector3 mouse;

		internal static string Name(KeyCode k){
			switch (k) {
			case KeyCode.UpArrow: return "up";
			case KeyCode.DownArrow: return "down";
			case KeyCode.RightArrow: return "right";
			case KeyCode.LeftArrow: return "left";
			default: return k.ToString().ToLowerInvariant();
			}
		}
		internal static Frame At(int i){ while (queue.Count <= i) queue.Add(new Frame()); return queue[i]; }
		internal static void Begin(){
			down.Clear(); up.Clear(); ts = new Touch[0];
			if (queue.Count > 0) {
				Frame f = queue[0];
				queue.RemoveAt(0);
				down.UnionWith(f.down); up.UnionWith(f.up); ts = f.t.ToArray();
				if (f.mouse != null) mouse = f.mouse.Value;
			}
			held.UnionWith(down);
			foreach (string u in up) if (!down.Contains(u)) held.Remove(u);
		}
		internal static void End(){ held.ExceptWith(up); }
		internal static void Clear(){ queue.Clear(); held.Clear(); down.Clear(); up.Clear(); ts = new Touch[0]; mouse = default; }

		/// <summary>
		/// An unknown button or key name just gives false in this stub, unlike Unity, which throws
		/// an ArgumentException for a button not set up in the Input Manager or a key name it does
		/// not know.
		/// </summary>
		public static bool GetButton(string buttonName){ return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName){ return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName){ return up.Contains(buttonName); }
		public static bool GetKey(string name){ return held.Contains(name); }
		public static bool GetKeyDown(KeyCode key){ return down.Contains(Name(key)); }
		public static bool GetKeyDown(string name){ return down.Contains(name); }
		public static bool GetKeyUp(KeyCode key){ return up.Contains(Name(key)); }
		public static bool GetKeyUp(string name){ return up.Contains(name); }
		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return ts.Length; } }
		public static Touch[] touches { get { return (Touch[])ts.Clone(); } }
	}
}
