// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// 0 to 1, both ends included.
		public static float value => rng.Next(0, 0x1000001) / (float)0x1000000;

		// Both ends included; min may be greater than max.
		public static float Range(float min, float max) => min + (max - min) * value;

		// max excluded; min returned when min == max; (max, min] when min > max.
		public static int Range(int min, int max)
		{
			if (min < max) return rng.Next(min, max);
			if (min > max) return min - rng.Next(0, min - max);
			return min;
		}
	}
}
