// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Color : IEquatable<Color>
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1f);

		/// <summary>
		/// Compares each channel exactly here, unlike Unity, whose == goes through Vector4 and
		/// counts nearly equal colors as equal.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.Equals(y);
		public static bool operator !=(Color x, Color y) => !x.Equals(y);

		public bool Equals(Color o) => r.Equals(o.r) && g.Equals(o.g) && b.Equals(o.b) && a.Equals(o.a);
		public override bool Equals(object other) => other is Color c && Equals(c);
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}
}
