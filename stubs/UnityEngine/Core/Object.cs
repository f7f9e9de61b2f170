// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EnginePlayer.ScheduleDestroy(obj, Time.time + t);
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation, null); }

		static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return (Object)original.MemberwiseClone();
			GameObject copy = Cloner.CloneTree(src, parent, pos, rot);
			if (original is GameObject) return copy;
			int index = src.components.IndexOf((Component)original);
			return copy.components[index];
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			return GameObject.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c)).Cast<Object>().ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	// Instantiate: a deep copy of the hierarchy with its components and their serialized fields (no delegates: Unity serializes none);
	// references inside the copied tree point at the copy, as Unity does.
	static class Cloner
	{
		public static GameObject CloneTree(GameObject src, Transform parent, Vector3? pos, Quaternion? rot)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(src, map, parent == null ? src.activeSelf : src.activeSelf);
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = src.name + "(Clone)";
			if (parent != null) copy.transform.SetParent(parent, false);
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			copy.Activate();
			return copy;
		}

		static GameObject CopyObjects(GameObject src, Dictionary<Object, Object> map, bool active)
		{
			var go = new GameObject(src.name, false);
			go.activeSelf = active;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			var t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			t.CopyRect(src.transform);
			map[src.transform] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = go.AddComponentInternal(c.GetType(), false);
				if (c is Behaviour) ((Behaviour)n).enabledField = ((Behaviour)c).enabledField;
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyObjects(child.gameObject, map, child.gameObject.activeSelf);
				cc.transform.SetParentRaw(t);
			}
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
				}
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			foreach (var f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is Array)
			{
				var a = (Array)((Array)v).Clone();
				if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
			{
				var l = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in (IList)v) l.Add(CopyValue(e, map));
				return l;
			}
			if (v is IList && v.GetType().IsGenericType)
				return Activator.CreateInstance(v.GetType(), v);
			return v;
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class TextAsset : Object
	{
		byte[] _bytes;
		public TextAsset() { _bytes = new byte[0]; }
		public TextAsset(string text) { _bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
		public TextAsset(byte[] bytes) { _bytes = bytes ?? new byte[0]; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(_bytes); } }
		public byte[] bytes { get { return _bytes; } }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type t) { types = new[] { t }; }
		public RequireComponent(Type a, Type b) { types = new[] { a, b }; }
	}
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
