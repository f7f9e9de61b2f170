// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3
	}
}
