// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;

namespace UnityEngine
{
	// Colliders hold their shape; nothing is simulated and no contacts are found.
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Bounds bounds => new Bounds(Center(), Size());

		private Vector3 Center()
		{
			Vector3 s = transform.lossyScale;
			return transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0f);
		}

		private Vector3 Size()
		{
			Vector2 local = LocalSize();
			Vector3 s = transform.lossyScale;
			return new Vector3(Math.Abs(local.x * s.x), Math.Abs(local.y * s.y), 0f);
		}

		internal virtual Vector2 LocalSize() => Vector2.zero;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Vector2 LocalSize() => size;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 LocalSize() => new Vector2(radius * 2f, radius * 2f);
	}

	// What OnCollision*2D receives; the host or a test fills in the other object.
	public class Collision2D
	{
		public GameObject gameObject { get; set; }
	}

	// Holds velocity and settings; forces change the velocity at once, nothing moves the body.
	public class Rigidbody2D : Component
	{
		[field: NonSerialized] public Vector2 velocity { get; set; }
		public float gravityScale = 1f;
		public float mass = 1f;
		public bool isKinematic;
		public RigidbodyConstraints2D constraints;

		public void AddForce(Vector2 force) => Push(force, false);
		public void AddForce(Vector2 force, ForceMode2D mode) => Push(force, mode == ForceMode2D.Impulse);

		public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode) =>
			Push(transform.rotation * (Vector3)relativeForce, mode == ForceMode2D.Impulse);

		public void Sleep() => velocity = Vector2.zero;

		private void Push(Vector2 force, bool impulse)
		{
			if (isKinematic || mass <= 0f) return;
			velocity += force * ((impulse ? 1f : Time.fixedDeltaTime) / mass);
		}
	}
}
