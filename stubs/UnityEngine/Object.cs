// Stand-in for the Unity engine (UnityEngine 4.x API): Object with Unity's null rules,
// Destroy, Instantiate (a copy of a GameObject hierarchy with its components' fields) and DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool dontDestroyOnLoad;
		string objName;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a)) return IsNull(b);
			if (IsNull(b)) return false;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t)
		{
			if (IsNull(o)) return;
			PlayerLoop.ScheduleDestroy(o, Time.time + t);
		}
		public static void DestroyObject(Object o) { Destroy(o, 0f); }
		public static void DestroyObject(Object o, float t) { Destroy(o, t); }
		public static void DestroyImmediate(Object o)
		{
			if (IsNull(o)) return;
			o.DestroyNow();
		}
		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
			else if (o != null) o.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject) return ((GameObject)original).Clone(null, null);
			if (original is Component)
			{
				Component c = (Component)original;
				return c.gameObject.Clone(null, null).GetComponent(c.GetType());
			}
			// A plain Object is copied field by field and keeps its name. Unity's Instantiate
			// gives the copy the original's name with " (Clone)" appended.
			Object copy = (Object)original.MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	// Calls a script message as Unity does: by name, on the most derived type that declares it, private ones included.
	// A message that throws is logged and ends there; the caller and the frame go on.
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo m;
			if (cache.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; break; }
				}
				if (m != null) break;
			}
			cache[(type, name)] = m;
			return m;
		}

		internal static bool Send(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 1 ? new object[] { hasArg ? arg : null } : new object[0];
			object result;
			try { result = m.Invoke(m.IsStatic ? null : c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			if (result is System.Collections.IEnumerator && c is MonoBehaviour)
				((MonoBehaviour)c).StartCoroutine((System.Collections.IEnumerator)result);
			return true;
		}
	}
}
