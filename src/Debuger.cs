using UnityEngine;

/// <summary>
/// The game's log: passes messages to Debug while EnableLog is on (Cover turns it off at start).
/// </summary>
public static class Debuger
{
	public static bool EnableLog = true;

	public static void Log(object message)
	{
		if (EnableLog)
			Debug.Log(message);
	}

	public static void LogError(object message)
	{
		if (EnableLog)
			Debug.LogError(message);
	}
}
