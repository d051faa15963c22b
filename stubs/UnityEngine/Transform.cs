// Stand-in for the Unity 4 engine: Transform, position, rotation and scale in a parent hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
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

		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }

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

		public Vector3 localPosition { get { return _local_position; } set { _local_position = value; } }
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

		/// <summary>
		/// Unity uses the full local-to-world matrix. This stub scales by lossyScale before
		/// turning, so under a turned, non-uniformly scaled parent, points can land elsewhere than
		/// in Unity.
		/// </summary>
		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 local = Quaternion.Inverse (rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3 (Div (local.x, s.x), Div (local.y, s.y), Div (local.z, s.z));
		}

		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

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
