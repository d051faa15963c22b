// Stand-in for the Unity 4 engine: Transform, position, rotation and scale in a parent hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Vector3 _local_position = Vector3.zero;
		Quaternion _local_rotation = Quaternion.identity;
		Vector3 _local_scale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> _children = new List<Transform> ();

		internal IEnumerable<Transform> Children () { return _children.Where (c => !c._destroyed && !c._go._destroyed).ToList (); }

		public Transform parent
		{
			get { return _parent; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				SetParentRaw (value);
				position = pos;
				rotation = rot;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				_local_scale = new Vector3 (Div (scale.x, ps.x), Div (scale.y, ps.y), Div (scale.z, ps.z));
			}
		}

		static float Div (float a, float b) { return b == 0f ? a : a / b; }

		internal void SetParentRaw (Transform value)
		{
			if (_parent != null) _parent._children.Remove (this);
			_parent = value;
			if (_parent != null) _parent._children.Add (this);
		}

		public void SetParent (Transform p) { parent = p; }

		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }

		public int childCount { get { return Children ().Count (); } }

		public Transform GetChild (int index) { return Children ().ElementAt (index); }

		public IEnumerator GetEnumerator () { return Children ().GetEnumerator (); }

		public Transform Find (string name)
		{
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				t = t.Children ().FirstOrDefault (c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild (string name) { return Find (name); }

		public bool IsChildOf (Transform p) { for (Transform t = this; t != null; t = t._parent) if (t == p) return true; return false; }

		public void DetachChildren () { foreach (Transform c in Children ()) c.parent = null; }

		public Vector3 localPosition { get { return _local_position; } set { _local_position = value; } }
		public Quaternion localRotation { get { return _local_rotation; } set { _local_rotation = value; } }
		public Vector3 localScale { get { return _local_scale; } set { _local_scale = value; } }
		public Vector3 localEulerAngles { get { return _local_rotation.eulerAngles; } set { _local_rotation = Quaternion.Euler (value); } }

		public Vector3 lossyScale
		{
			get {
				if (_parent == null) return _local_scale;
				return Vector3.Scale (_parent.lossyScale, _local_scale);
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? _local_position : _parent.TransformPoint (_local_position); }
			set { _local_position = _parent == null ? value : _parent.InverseTransformPoint (value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _local_rotation : _parent.rotation * _local_rotation; }
			set { _local_rotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation (Vector3.up, value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 local = Quaternion.Inverse (rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3 (Div (local.x, s.x), Div (local.y, s.y), Div (local.z, s.z));
		}

		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

		public Vector3 InverseTransformDirection (Vector3 d) { return Quaternion.Inverse (rotation) * d; }

		public void Translate (Vector3 t) { Translate (t, Space.Self); }

		public void Translate (Vector3 t, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection (t) : t;
		}

		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }

		public void Rotate (Vector3 euler) { Rotate (euler, Space.Self); }

		public void Rotate (Vector3 euler, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler (euler);
			if (relativeTo == Space.Self) _local_rotation = _local_rotation * q;
			else rotation = q * rotation;
		}

		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }

		public void Rotate (Vector3 axis, float angle) { Rotate (axis, angle, Space.Self); }

		public void Rotate (Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			if (relativeTo == Space.Self) _local_rotation = _local_rotation * q;
			else rotation = q * rotation;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void RotateAroundLocal (Vector3 axis, float angle)
		{
			_local_rotation = _local_rotation * Quaternion.AngleAxis (angle * Mathf.Rad2Deg, axis);
		}

		public void LookAt (Transform target) { LookAt (target.position); }

		public void LookAt (Vector3 worldPosition) { LookAt (worldPosition, Vector3.up); }

		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation (dir, worldUp);
		}

		internal override Component CloneInto (GameObject target) { throw new InvalidOperationException (); }

		internal void CopyLocal (Transform from)
		{
			_local_position = from._local_position;
			_local_rotation = from._local_rotation;
			_local_scale = from._local_scale;
		}
	}
}
