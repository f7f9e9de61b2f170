// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every live GameObject of the scene (assets such as prefabs are not in it).
		internal static readonly List<GameObject> Live = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		internal bool isAsset;
		bool _active = true;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		internal GameObject(string name, bool awake)
		{
			this.name = name;
			isAsset = EnginePlayer.buildingAsset;
			// Every object gets a RectTransform here, whereas a new Unity GameObject gets a plain
			// Transform.
			_transform = new RectTransform();
			_transform.Attach(this);
			components.Add(_transform);
			if (!isAsset) Live.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return _active; } internal set { _active = value; } }
		public bool activeInHierarchy
		{
			get { return !isAsset && !destroyed && _active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool wasActive = activeInHierarchy;
			_active = value;
			if (isAsset) return;
			if (!wasActive && activeInHierarchy) Activate();
			else if (wasActive && !activeInHierarchy) Deactivate();
		}

		// Awake (once) and OnEnable for every behaviour that is now active, children included.
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (var c in components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && activeInHierarchy) mb.Wake();
			}
			foreach (var child in _transform.children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.Activate();
		}

		internal void Deactivate()
		{
			foreach (var child in _transform.children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.Deactivate();
			foreach (var c in components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null) mb.Sleep();
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return _transform;
			Component c = AddComponentInternal(type);
			var mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy) mb.Wake();
			return c;
		}

		internal Component AddComponentInternal(Type type, bool required = true)
		{
			if (required)
				foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
					foreach (var t in r.types)
						if (GetComponent(t) == null) AddComponentInternal(t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeSelf) return;
			list.AddRange(go.GetComponents<T>());
			foreach (var child in go._transform.children) Collect(child.gameObject, includeInactive, list);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && Messages.Call(c, methodName, value)) found = true;
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		/// <summary>
		/// The options are ignored, so no error is logged even with RequireReceiver, whereas Unity
		/// logs one when RequireReceiver finds no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour) Messages.Call(c, methodName, value);
		}
		public void SendMessageUpwards(string methodName, object value)
		{
			for (Transform t = _transform; t != null; t = t.parent)
				foreach (var c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour) Messages.Call(c, methodName, value);
		}

		static IEnumerable<GameObject> ActiveObjects() { return Live.Where(g => g.activeInHierarchy).ToArray(); }

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string path = name.TrimStart('/');
			string first = path.Split('/')[0];
			foreach (var go in ActiveObjects())
			{
				if (go.name != first) continue;
				if (name.StartsWith("/") && go._transform.parent != null) continue;
				if (first == path) return go;
				var t = go._transform.Find(path.Substring(first.Length + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return ActiveObjects().FirstOrDefault(g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return ActiveObjects().Where(g => g.tag == tag).ToArray(); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
