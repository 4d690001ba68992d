// Stand-in for the Unity engine (UnityEngine 4.x API): Transform, with parent/children and local and world
// positions, rotations and scales.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPositionRef = Vector3.zero;
		internal Quaternion localRotationRef = Quaternion.identity;
		internal Vector3 localScaleRef = Vector3.one;

		public Transform parent
		{
			get { return parentRef; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				GameObject.ChangeState(this, () =>
				{
					if (parentRef != null) parentRef.children.Remove(this);
					parentRef = value;
					if (value != null) value.children.Add(this);
				});
				position = pos;
				rotation = rot;
				Vector3 ps = value != null ? value.lossyScale : Vector3.one;
				localScaleRef = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}
		// As in Unity, a rotation is normalized when set; the zero quaternion counts as none.
		static Quaternion Normalized(Quaternion q)
		{
			float m = Mathf.Sqrt(Quaternion.Dot(q, q));
			return m < 1e-6f ? Quaternion.identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 localPosition { get { return localPositionRef; } set { localPositionRef = value; } }
		public Quaternion localRotation { get { return localRotationRef; } set { localRotationRef = Normalized(value); } }
		public Vector3 localScale { get { return localScaleRef; } set { localScaleRef = value; } }
		public Vector3 localEulerAngles { get { return localRotationRef.eulerAngles; } set { localRotationRef = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentRef == null ? localPositionRef : parentRef.TransformPoint(localPositionRef); }
			set { localPositionRef = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentRef == null ? localRotationRef : parentRef.rotation * localRotationRef; }
			set { value = Normalized(value); localRotationRef = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return parentRef == null ? localScaleRef : Vector3.Scale(parentRef.lossyScale, localScaleRef); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotationRef = localRotationRef * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotationRef = localRotationRef * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 target)
		{
			Vector3 f = (target - position).normalized;
			if (f == Vector3.zero) return;
			float ey = (float)(System.Math.Atan2(f.x, f.z) * 180.0 / System.Math.PI);
			float ex = (float)(-System.Math.Asin(f.y) * 180.0 / System.Math.PI);
			rotation = Quaternion.Euler(ex, ey, 0);
		}
	}
}
