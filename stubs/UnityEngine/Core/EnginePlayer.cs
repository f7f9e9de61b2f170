// Plain stand-in of the Unity engine (not Unity's code): the part that Unity's player does.
// A host (the launcher, the tests) resets it, steps frames or runs for a time; each frame calls
// FixedUpdate (not before Start, as in Unity), Start, Update, the due Invokes and coroutines, LateUpdate, then destroys and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class EnginePlayer
	{
		public const float FrameStep = 1f / 30f;
		internal static bool buildingAsset;

		// The folder that holds Resources/ and the other engine content (default: ./Assets or one above).
		public static string AssetsRoot { get; set; } = FindAssets();
		// The scene names asked for, the last one being the current scene.
		public static readonly List<string> Scenes = new List<string>();
		public static string CurrentScene { get { return Scenes.Count == 0 ? "" : Scenes[Scenes.Count - 1]; } }
		// Called after a scene is loaded, with its name: the host builds what the unwritten scene holds.
		public static event Action<string> SceneLoaded;
		// Exceptions thrown by the game's scripts, logged as Unity does and kept here.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested { get; internal set; }
		public static string OpenedURL { get; internal set; }

		class Invocation { public MonoBehaviour target; public string name; public float time, repeat; }
		class Pending { public Object obj; public float time; }

		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Pending> destroys = new List<Pending>();
		static string pendingScene;
		static bool pendingAdditive;

		static string FindAssets()
		{
			for (string d = Directory.GetCurrentDirectory(); d != null; d = Path.GetDirectoryName(d))
				if (Directory.Exists(Path.Combine(d, "Assets"))) return Path.Combine(d, "Assets");
			return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		}

		// Unloads everything and sets the clock back, as a fresh start of the player.
		public static void Reset()
		{
			foreach (var go in GameObject.Live.ToArray()) DestroyNow(go);
			GameObject.Live.Clear();
			MonoBehaviour.All.Clear();
			invokes.Clear(); coroutines.Clear(); destroys.Clear(); Scenes.Clear(); Exceptions.Clear();
			pendingScene = null;
			SceneLoaded = null;
			QuitRequested = false;
			OpenedURL = null;
			Time.Reset();
			Resources.ClearCache();
			Input.Reset();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void RunFor(float seconds)
		{
			float end = Time.time + seconds;
			int guard = (int)(seconds / FrameStep) + 2;
			while (Time.time < end && guard-- > 0) Frame();
		}

		// Runs frames until the condition holds or the game time runs out; tells whether it held.
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			int frames = (int)(maxSeconds / FrameStep) + 1;
			for (int i = 0; i < frames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		// Runs frames until the condition holds or the real time runs out, giving sockets and HTTP
		// time to answer between frames; tells whether it held.
		public static bool RunUntilRealTime(Func<bool> condition, double seconds)
		{
			var end = DateTime.UtcNow.AddSeconds(seconds);
			while (DateTime.UtcNow < end)
			{
				if (condition()) return true;
				Frame();
				System.Threading.Thread.Sleep(2);
			}
			return condition();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return MonoBehaviour.All.ToArray().Where(b => !b.destroyed && b.isActiveAndEnabled);
		}

		static void Frame()
		{
			Time.Advance(FrameStep);
			foreach (var b in Running()) if (b.started) Messages.Call(b, "FixedUpdate", null);
			Resume(c => c.waitFor is WaitForFixedUpdate);
			foreach (var b in Running())
				if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Messages.Call(b, "Start", null); }
			foreach (var b in Running()) if (b.started) Messages.Call(b, "Update", null);
			RunInvokes();
			Resume(c => !(c.waitFor is WaitForEndOfFrame) && !(c.waitFor is WaitForFixedUpdate));
			foreach (var b in Running()) if (b.started) Messages.Call(b, "LateUpdate", null);
			Resume(c => c.waitFor is WaitForEndOfFrame);
			Input.EndFrame();
			foreach (var p in destroys.ToArray())
				if (p.time <= Time.time) { destroys.Remove(p); DestroyNow(p.obj); }
			if (pendingScene != null) LoadPending();
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (inv.target.destroyed) { invokes.Remove(inv); continue; }
				if (inv.time > Time.time || !invokes.Contains(inv)) continue;
				if (inv.repeat >= 0) inv.time += Math.Max(inv.repeat, FrameStep); else invokes.Remove(inv);
				var m = Messages.Find(inv.target.GetType(), inv.name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.name + " couldn't be called.");
				else if (inv.target.gameObject.activeInHierarchy || inv.repeat < 0) Messages.Invoke(inv.target, m, null);
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
		{
			invokes.Add(new Invocation { target = target, name = name, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour target, string name)
		{
			invokes.RemoveAll(i => i.target == target && (name == null || i.name == name));
		}
		internal static bool IsInvoking(MonoBehaviour target, string name)
		{
			return invokes.Any(i => i.target == target && (name == null || i.name == name));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.ToArray())
				if (c.owner == owner && (which == null || which(c))) { c.done = true; coroutines.Remove(c); }
		}

		// Resumes each waiting coroutine whose wait is over, once per frame.
		static void Resume(Func<Coroutine, bool> phase)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done || !coroutines.Contains(c) || !phase(c)) continue;
				if (c.owner.destroyed) { c.done = true; coroutines.Remove(c); continue; }
				if (c.startedFrame == Time.frameCount && !(c.waitFor is WaitForEndOfFrame)) continue;
				if (Ready(c.waitFor)) Advance(c);
			}
		}

		static bool Ready(object w)
		{
			if (w is WaitForSeconds) return Time.time >= ((WaitForSeconds)w).until;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { ReportException(e); more = false; }
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			object w = c.routine.Current;
			if (w is IEnumerator) w = StartCoroutine(c.owner, (IEnumerator)w, null);
			if (w is WaitForSeconds) ((WaitForSeconds)w).until = Time.time + ((WaitForSeconds)w).seconds;
			c.waitFor = w;
			c.startedFrame = Time.frameCount;
		}

		internal static void ReportException(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void ScheduleDestroy(Object obj, float time)
		{
			destroys.Add(new Pending { obj = obj, time = time });
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) go.Deactivate();
				// OnDestroy runs on the whole tree, parent first, while all of it is still there.
				var tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
				foreach (var g in tree)
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
						if (mb.awoken && !mb.destroyed) { mb.awoken = false; Messages.Call(mb, "OnDestroy", null); }
				foreach (var g in tree)
				{
					foreach (var c in g.components.ToArray()) DestroyComponent(c);
					g.destroyed = true;
					GameObject.Live.Remove(g);
				}
				go.transform.SetParentRaw(null);
				return;
			}
			var comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) return;
				var mb = comp as MonoBehaviour;
				if (mb != null && comp.gameObject.activeInHierarchy) mb.Sleep();
				DestroyComponent(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && !mb.destroyed)
			{
				if (mb.awoken) Messages.Call(mb, "OnDestroy", null);
				StopCoroutines(mb, null);
				CancelInvoke(mb, null);
				MonoBehaviour.All.Remove(mb);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		internal static AsyncOperation RequestScene(string name, bool additive)
		{
			pendingScene = name;
			pendingAdditive = additive;
			var op = new AsyncOperation();
			sceneOp = op;
			return op;
		}
		static AsyncOperation sceneOp;

		// Scenes are not written: a new scene is empty but for what survives the load.
		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			if (!pendingAdditive)
				foreach (var go in GameObject.Live.ToArray())
					if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Scenes.Add(name);
			Debug.Log("[engine] scene loaded: " + name);
			if (sceneOp != null) { sceneOp.Finish(null); sceneOp = null; }
			SceneLoaded?.Invoke(name);
		}
	}

	public static class Time
	{
		static float _time, _delta, _real;
		public static float time { get { return _time; } }
		public static float deltaTime { get { return _delta; } }
		public static float fixedDeltaTime { get; set; } = EnginePlayer.FrameStep;
		public static float realtimeSinceStartup { get { return _real; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		internal static void Reset() { _time = _delta = _real = 0; frameCount = 0; timeScale = 1f; }
		internal static void Advance(float step)
		{
			frameCount++;
			_real += step;
			_delta = step * timeScale;
			_time += _delta;
		}
	}
}
