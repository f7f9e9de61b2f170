// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Bounds : IEquatable<Bounds>
	{
		public Vector3 center { get; set; }
		public Vector3 extents { get; set; }

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 size
		{
			get => extents * 2f;
			set => extents = value * 0.5f;
		}

		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public static bool operator ==(Bounds a, Bounds b) => a.center == b.center && a.extents == b.extents;
		public static bool operator !=(Bounds a, Bounds b) => !(a == b);

		public bool Equals(Bounds o) => center.Equals(o.center) && extents.Equals(o.extents);
		public override bool Equals(object other) => other is Bounds b && Equals(b);
		public override int GetHashCode() => HashCode.Combine(center, extents);
		public override string ToString() => $"Center: {center}, Extents: {extents}";
	}
}
