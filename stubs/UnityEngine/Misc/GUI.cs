// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.

namespace UnityEngine
{
	// Immediate-mode debug GUI: nothing is drawn and no button is ever pressed.
	public class GUI
	{
		public static bool Button(Rect position, string text) => false;
	}

	public class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) => false;
	}

	public sealed class GUILayoutOption
	{
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUIText : GUIElement
	{
		public string text = string.Empty;
	}

	public class Handheld
	{
		// No movie is played; the call returns at once.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => false;
	}
}
