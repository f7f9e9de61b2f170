// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject _gameObject;
		internal virtual void Attach(GameObject go) { _gameObject = go; }

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		/// <summary>
		/// Any tag is accepted here; Unity throws when the tag is not defined in its tag list.
		/// </summary>
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		/// <summary>
		/// A tag that is not defined just gives false here, unlike Unity, which logs an error.
		/// </summary>
		public bool CompareTag(string tag) { return _gameObject.tag == tag; }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
		public void SendMessageUpwards(string methodName, object value) { _gameObject.SendMessageUpwards(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				var mb = this as MonoBehaviour;
				if (mb == null || !gameObject.activeInHierarchy || !mb.awoken) return;
				if (value) Messages.Call(mb, "OnEnable", null); else Messages.Call(mb, "OnDisable", null);
			}
		}
		public bool isActiveAndEnabled { get { return enabledField && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal static readonly List<MonoBehaviour> All = new List<MonoBehaviour>();
		internal bool awoken, started, onEnabled;

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				All.Add(this);
				Messages.Call(this, "Awake", null);
			}
			if (enabledField && !onEnabled && gameObject.activeInHierarchy && !destroyed)
			{
				onEnabled = true;
				Messages.Call(this, "OnEnable", null);
			}
		}

		internal void Sleep()
		{
			EnginePlayer.StopCoroutines(this, null);
			if (onEnabled)
			{
				onEnabled = false;
				Messages.Call(this, "OnDisable", null);
			}
		}

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { EnginePlayer.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EnginePlayer.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EnginePlayer.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { EnginePlayer.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return EnginePlayer.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return EnginePlayer.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return EnginePlayer.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
			return EnginePlayer.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { EnginePlayer.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { EnginePlayer.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { EnginePlayer.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { EnginePlayer.StopCoroutines(this, null); }
	}

	// Calls the message methods of scripts by name, public or not, the most derived first.
	static class Messages
	{
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			}
			cache[key] = found;
			return found;
		}

		// Calls name(value) or name(); false when the object has no such method.
		internal static bool Call(Object target, string name, object value)
		{
			Type type = target.GetType();
			MethodInfo m = Find(type, name, 1);
			if (m != null && (value != null || !m.GetParameters()[0].ParameterType.IsValueType)
				&& (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
			{
				Invoke(target, m, new[] { value });
				return true;
			}
			m = Find(type, name, 0);
			if (m == null) return false;
			Invoke(target, m, null);
			return true;
		}

		internal static void Invoke(Object target, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(target, args);
				var routine = r as IEnumerator;
				if (routine != null && target is MonoBehaviour) EnginePlayer.StartCoroutine((MonoBehaviour)target, routine, m.Name);
			}
			catch (TargetInvocationException e)
			{
				EnginePlayer.ReportException(e.InnerException ?? e);
			}
		}
	}
}
