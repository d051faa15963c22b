// Stand-in for Unity 4's UnityEngine.Random: one shared generator, seeded from the clock as Unity's is.

namespace UnityEngine
{
	/// <summary>
	/// Random numbers. The int Range excludes max, the float Range includes it.
	/// </summary>
	public static class Random
	{
		private static System.Random _generator = new System.Random();

		/// <summary>A float in 0..1, both ends included.</summary>
		public static float value {
			get { return (float)(_generator.Next() / (double)(int.MaxValue - 1)); }
		}

		/// <summary>A float from min to max, both included (min greater than max is allowed).</summary>
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		/// <summary>
		/// An int from min up to but not including max. As in Unity, when min is greater than max the
		/// result lies in (max, min], and when they are equal it is min.
		/// </summary>
		public static int Range(int min, int max) {
			if (min < max)
				return min + (int)(_generator.NextInt64((long)max - min));
			if (min > max)
				return min - (int)(_generator.NextInt64((long)min - max));
			return min;
		}
	}
}
