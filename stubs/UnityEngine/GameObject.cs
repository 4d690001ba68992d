// Stand-in for the Unity engine (UnityEngine 4.x API): GameObject and Component, with name, tag, layer,
// active state, components, Find, messages and the old shortcuts (.renderer, .collider, .audio, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool isAsset;
		/// <summary>
		/// Any string is taken as a tag in this stub; Unity throws when the tag is not defined in
		/// the Tag Manager.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any number is kept as the layer here, whereas Unity accepts only 0 to 31 and logs an
		/// error otherwise.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			components.Add(new Transform { gameObjectRef = this });
			all.Add(this);
			foreach (Type t in types) AddComponent(t);
		}
		internal GameObject(string name, bool noTransform)
		{
			this.name = name;
			all.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset) return false;
				for (Transform t = transform; t != null; t = t.parentRef)
					if (!t.gameObject.activeFlag) return false;
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			ChangeState(transform, () => activeFlag = value);
		}
		public void SetActiveRecursively(bool value)
		{
			ChangeState(transform, () => SetFlagRecursively(transform, value));
		}
		static void SetFlagRecursively(Transform t, bool value)
		{
			t.gameObject.activeFlag = value;
			foreach (Transform c in t.children) SetFlagRecursively(c, value);
		}

		// Applies a change to a hierarchy and sends Awake/OnEnable/OnDisable to the scripts whose state it changed.
		internal static void ChangeState(Transform root, System.Action change)
		{
			List<Behaviour> before = new List<Behaviour>();
			List<Behaviour> scripts = new List<Behaviour>();
			CollectBehaviours(root, scripts);
			foreach (Behaviour b in scripts) if (b.isLive) before.Add(b);
			change();
			List<Behaviour> now = new List<Behaviour>();
			CollectBehaviours(root, now);
			foreach (Behaviour b in before)
				if (!b.isLive && !b.destroyed) b.SendDisable();
			foreach (Behaviour b in now)
			{
				if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
				b.EnsureAwake();
				if (b.isLive && !before.Contains(b) && !b.destroyed) b.SendEnable();
			}
		}
		static void CollectBehaviours(Transform t, List<Behaviour> list)
		{
			foreach (Component c in t.gameObject.components) if (c is Behaviour) list.Add((Behaviour)c);
			foreach (Transform child in t.children.ToArray()) CollectBehaviours(child, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(FindType(className)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.type) == null) AddComponent(need.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			if (type.Assembly != typeof(Component).Assembly) Serialize(c);
			components.Add(c);
			if (c is Behaviour && activeInHierarchy)
			{
				Behaviour b = (Behaviour)c;
				b.EnsureAwake();
				if (b.isLive && !b.destroyed) b.SendEnable();
			}
			return c;
		}

		// As Unity's serializer leaves them: a serialized string, array, list or plain class field is never null.
		static void Serialize(object o)
		{
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetCustomAttribute<NonSerializedAttribute>() != null || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (ft.IsClass && (ft.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(ft) && ft.Assembly != typeof(object).Assembly && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object value = Activator.CreateInstance(ft);
						f.SetValue(o, value);
						Serialize(value);
					}
				}
		}

		internal static Type FindType(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className, false) ?? a.GetType("UnityEngine." + className, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			if (type == null) return null;
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type) { return GetComponent(FindType(type)); }
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) list.Add((T)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list) where T : Component
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (c is T && !c.destroyed) list.Add((T)c);
			foreach (Transform child in t.children) Collect(child, includeInactive, list);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Messages.Send(c, methodName, value, true)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in all.ToArray())
			{
				if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				int i = path.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parentRef;
					if (t == null || t.name != path[i]) break;
				}
				if (i < 0 && (!name.StartsWith("/") || t.parentRef == null)) return go;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			foreach (GameObject go in all) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			bool wasActive = activeInHierarchy;
			foreach (Component c in components.ToArray())
				if (c is Behaviour) ((Behaviour)c).Teardown(wasActive);
			foreach (Component c in components) c.destroyed = true;
			if (transform.parentRef != null) transform.parentRef.children.Remove(transform);
			transform.parentRef = null;
			destroyed = true;
			all.Remove(this);
		}

		// Instantiate: a copy of the hierarchy, its components' serialized fields copied, references inside it remapped.
		internal GameObject Clone(Transform parent, Dictionary<object, object> map)
		{
			bool top = map == null;
			if (top) map = new Dictionary<object, object>();
			GameObject copy = new GameObject(name + (top ? "(Clone)" : ""), true);
			copy.tag = tag; copy.layer = layer; copy.activeFlag = activeFlag;
			map[this] = copy;
			List<Component> pending = new List<Component>();
			foreach (Component c in components)
			{
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObjectRef = copy;
				copy.components.Add(nc);
				map[c] = nc;
			}
			Transform tr = copy.transform;
			tr.localPositionRef = transform.localPositionRef;
			tr.localRotationRef = transform.localRotationRef;
			tr.localScaleRef = transform.localScaleRef;
			if (parent != null) { tr.parentRef = parent; parent.children.Add(tr); }
			foreach (Transform child in transform.children) child.gameObject.Clone(tr, map);
			if (top)
			{
				CopyFields(map);
				foreach (object o in map.Keys)
					if (o is GameObject) ((GameObject)map[o]).AwakeCopy();
			}
			return copy;
		}
		void AwakeCopy()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is Behaviour && !c.destroyed)
				{
					Behaviour b = (Behaviour)c;
					b.EnsureAwake();
					if (b.isLive && !b.destroyed) b.SendEnable();
				}
		}
		static void CopyFields(Dictionary<object, object> map)
		{
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != null && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						bool engineField = t.Assembly == typeof(Component).Assembly;
						if (f.IsInitOnly || (!f.IsPublic && !engineField && f.GetCustomAttribute<SerializeField>() == null)) continue;
						if (f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
						// Unity does not serialize multidimensional arrays: the copy keeps its own initial value.
						if (f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1) continue;
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
					}
			}
		}
		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Array)
			{
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in (IList)value) list.Add(Remap(o, map));
				return list;
			}
			Type t = value.GetType();
			if (t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !(value is string) && !(value is Object) && t.Assembly != typeof(object).Assembly)
			{
				// A serialized plain class is copied with its fields, as Unity's serializer does.
				object copy = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;
		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef.transform; } }
		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

		public Renderer renderer { get { return gameObjectRef.renderer; } }
		public Collider collider { get { return gameObjectRef.collider; } }
		public AudioSource audio { get { return gameObjectRef.audio; } }
		public Camera camera { get { return gameObjectRef.camera; } }
		public Light light { get { return gameObjectRef.light; } }
		public ParticleSystem particleSystem { get { return gameObjectRef.particleSystem; } }
		public Rigidbody rigidbody { get { return gameObjectRef.rigidbody; } }
		public Animation animation { get { return gameObjectRef.animation; } }

		public T GetComponent<T>() where T : Component { return gameObjectRef.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return gameObjectRef.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObjectRef.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObjectRef.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (this is Behaviour) ((Behaviour)this).Teardown(gameObjectRef.activeInHierarchy);
			destroyed = true;
			gameObjectRef.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		[NonSerialized] internal bool awoken, started;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				bool was = isLive;
				enabledFlag = value;
				if (was && !isLive) SendDisable();
				else if (!was && isLive && awoken) SendEnable();
			}
		}
		internal bool isLive { get { return enabledFlag && !destroyed && gameObjectRef.activeInHierarchy; } }
		internal void EnsureAwake()
		{
			if (awoken) return;
			awoken = true;
			Messages.Send(this, "Awake", null, false);
		}
		internal virtual void SendEnable() { Messages.Send(this, "OnEnable", null, false); }
		internal virtual void SendDisable() { Messages.Send(this, "OnDisable", null, false); }
		internal void Teardown(bool wasActive)
		{
			if (wasActive && isLive) SendDisable();
			if (this is MonoBehaviour) ((MonoBehaviour)this).StopAllCoroutines();
			if (awoken) Messages.Send(this, "OnDestroy", null, false);
		}
	}
}
