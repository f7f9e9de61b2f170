// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
	}

	public static class Application
	{
		static string _data = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
			?? Path.Combine(Path.GetTempPath(), "game-persistent-data");
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(_data); return _data; }
			set { _data = value; PlayerPrefs.Reload(); }
		}
		public static string streamingAssetsPath { get { return Path.Combine(EnginePlayer.AssetsRoot, "StreamingAssets"); } }
		public static string dataPath { get { return EnginePlayer.AssetsRoot; } }
		public static string version { get; set; } = "1.0";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		// No browser here: the address is logged and kept for the host.
		public static void OpenURL(string url) { EnginePlayer.OpenedURL = url; Debug.Log("[engine] open url: " + url); }
		public static void Quit() { EnginePlayer.QuitRequested = true; Debug.Log("[engine] quit"); }
		public static void LoadLevel(string name) { EnginePlayer.RequestScene(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return EnginePlayer.RequestScene(name, false); }
		public static AsyncOperation LoadLevelAsync(int index) { return EnginePlayer.RequestScene("#" + index, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EnginePlayer.RequestScene(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return EnginePlayer.RequestScene("#" + index, true); }
	}

	// Kept in a file under Application.persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload() { values = null; }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}
		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(FilePath, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; set; } = "stand-in-device";
		public static string deviceModel { get { return "stand-in"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	// Input of this stand-in: the host presses keys for the next frame; there is no mouse or touch.
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static void PressKey(KeyCode key) { down.Add(key); }
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { EndFrame(); mousePosition = Vector3.zero; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal int startedFrame;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		bool _done;
		public bool isDone { get { return _done; } }
		public float progress { get { return _done ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; } = true;
		internal virtual void Finish(Object result) { _done = true; }
	}
	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		internal override void Finish(Object result) { asset = result; base.Finish(result); }
	}
}
