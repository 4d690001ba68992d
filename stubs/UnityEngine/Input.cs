// Stand-in for the Unity engine (UnityEngine 4.x API): Input is state that the host or a test sets before a
// frame; Physics.RaycastAll against collider bounds; colliders, rigidbodies, layers and the on-screen keyboard.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static float scrollWheel;
		public static readonly List<Touch> touches = new List<Touch>();
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly List<int> pendingPress = new List<int>(), pendingRelease = new List<int>();
		static readonly List<KeyCode> keysDown = new List<KeyCode>(), keysUp = new List<KeyCode>();
		static readonly List<KeyCode> pendingKeys = new List<KeyCode>();

		// Host and test side: what happens before the next frame.
		public static void Press(int button) { pendingPress.Add(button); }
		public static void Release(int button) { pendingRelease.Add(button); }
		public static void TapKey(KeyCode key) { pendingKeys.Add(key); }

		internal static void BeginFrame()
		{
			foreach (int b in pendingPress) { down[b] = true; held[b] = true; }
			foreach (int b in pendingRelease) { up[b] = true; held[b] = false; }
			pendingPress.Clear(); pendingRelease.Clear();
			keysDown.AddRange(pendingKeys); keysUp.AddRange(pendingKeys);
			pendingKeys.Clear();
		}
		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keysDown.Clear(); keysUp.Clear();
			scrollWheel = 0f;
		}
		internal static void Reset()
		{
			EndFrame();
			for (int i = 0; i < 3; i++) held[i] = false;
			pendingPress.Clear(); pendingRelease.Clear(); pendingKeys.Clear();
			touches.Clear();
			mousePosition = Vector3.zero;
		}

		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// Any axis other than the scroll wheel reads 0 in this stub, unlike Unity, which returns
		/// configured axes such as "Horizontal" and throws for a name not set up in the input
		/// manager.
		/// </summary>
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scrollWheel : 0f; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "AM", "HO", "MG", "VR", "DL", "IGMENU", "GUI" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string name) { return System.Array.IndexOf(names, name); }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>
		/// The force is added straight to velocity, with no mass, time step or force mode, unlike
		/// Unity, which applies it over the next physics step scaled by the body's mass.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force; }
	}

	public class SpringJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public float spring, damper, minDistance, maxDistance;
	}

	public static class Physics
	{
		/// <summary>
		/// The mask -1 takes every layer here, including "Ignore Raycast", unlike Unity, whose
		/// default raycast mask leaves that layer out.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, -1); }
		// Every enabled collider of an active object in the mask whose bounds the ray crosses, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					float d;
					if (col == null || !col.enabled || c.destroyed || !Crosses(ray, col.bounds, out d) || d > distance) continue;
					hits.Add(new RaycastHit { collider = col, distance = d, point = ray.origin + ray.direction * d });
				}
			}
			// Unity returns RaycastAll hits in no set order, so code run against the real engine
			// cannot rely on this nearest-first sort.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		static bool Crosses(Ray ray, Bounds b, out float enter)
		{
			float tMin = 0f, tMax = float.MaxValue;
			enter = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Mathf.Abs(d) < 1e-6f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tMin = Mathf.Max(tMin, t1); tMax = Mathf.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			enter = tMin;
			return true;
		}
	}

	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard
	{
		public string text = "";
		public bool active = true;
		public bool done;
		public static TouchScreenKeyboard last;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			last = new TouchScreenKeyboard { text = text };
			return last;
		}
	}
}
