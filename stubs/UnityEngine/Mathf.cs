// Stands in for Unity's math helpers Mathf and Random (Random on System.Random).
using System;

namespace UnityEngine {
	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public static float Abs(float f){ return Math.Abs(f); }
		public static float Atan(float f){ return (float)Math.Atan(f); }
		public static float Sin(float f){ return (float)Math.Sin(f); }
		public static float Sqrt(float f){ return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p){ return (float)Math.Pow(f, p); }
		public static float Sign(float f){ return f >= 0 ? 1 : -1; }
		public static int FloorToInt(float f){ return (int)Math.Floor(f); }
		public static int RoundToInt(float f){ return (int)Math.Round(f); }
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static void InitState(int seed){ rng = new System.Random(seed); }
		// max inclusive
		public static float Range(float min, float max){ return min + (max - min) * (rng.Next(16777217) / 16777216f); }
		// max exclusive; min when the range is empty
		public static int Range(int min, int max){ return max <= min ? min : rng.Next(min, max); }
	}
}
