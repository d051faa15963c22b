// Stand-in for Unity 4's UnityEngine.Mathf: float maths with Unity's clamping and rounding rules.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float helpers. Lerp and LerpAngle clamp t to 0..1, as Unity's do.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static int Max(int a, int b) {
			return a > b ? a : b;
		}

		public static int Min(int a, int b) {
			return a < b ? a : b;
		}

		public static float Min(float a, float b) {
			return a < b ? a : b;
		}

		public static float Sin(float f) {
			return (float)Math.Sin(f);
		}

		public static float Cos(float f) {
			return (float)Math.Cos(f);
		}

		public static float Clamp(float value, float min, float max) {
			if (value < min)
				return min;
			if (value > max)
				return max;
			return value;
		}

		public static int Clamp(int value, int min, int max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0f, 1f);
		}

		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}

		public static float Lerp(float from, float to, float t) {
			return from + (to - from) * Clamp01(t);
		}

		/// <summary>Lerp between angles in degrees, going the shorter way round (e.g. 350 to 10 passes 0).</summary>
		public static float LerpAngle(float a, float b, float t) {
			float delta = (b - a) % 360f;
			if (delta < 0f)
				delta += 360f;
			if (delta > 180f)
				delta -= 360f;
			return a + delta * Clamp01(t);
		}
	}
}
