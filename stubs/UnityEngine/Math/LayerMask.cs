// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's builtin layers, then the game's own layers from 8.
		private static readonly string[] names =
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Enemy", "Enemy2", "Enemy3", "Item", "Player", "Teach", "Temp", "Tip"
		};

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return System.Array.IndexOf(names, layerName);
		}

		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
	}
}
