// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		RightArrow = 275,
		LeftArrow = 276
	}

	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public enum RigidbodyConstraints2D
	{
		None = 0,
		FreezePositionY = 2,
		FreezeRotation = 4,
		FreezeAll = 7
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum FullScreenMovieControlMode
	{
		CancelOnInput = 2,
		Hidden = 3
	}
}
