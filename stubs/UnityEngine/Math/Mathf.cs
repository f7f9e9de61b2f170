// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Abs(float f) => Math.Abs(f);
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		// Unity rounds halves to even, like Math.Round.
		public static float Round(float f) => (float)Math.Round(f);

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static bool Approximately(float a, float b) =>
			Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
	}
}
