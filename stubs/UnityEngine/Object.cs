// Stand-in for the Unity 4 engine (UnityEngine.dll): the base of every engine object.
// A destroyed object equals null (==, != and the implicit bool), as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int _next_id = 1;
		internal bool _destroyed;
		internal readonly int _instance_id = _next_id++;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		public int GetInstanceID () { return _instance_id; }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o._destroyed; }

		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !IsNull (o); }

		public override bool Equals (object o)
		{
			if (o == null) return IsNull (this);
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode () { return _instance_id; }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone (original, position, rotation);
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Cloner.Clone (original, null, null); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }

		public static void Destroy (Object obj, float t)
		{
			if (IsNull (obj)) return;
			Host.QueueDestroy (obj, Time.time + t);
		}

		public static void DestroyObject (Object obj) { Destroy (obj, 0f); }

		public static void DestroyImmediate (Object obj)
		{
			if (IsNull (obj)) return;
			Host.DestroyNow (obj);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject._keep_on_load = true;
		}

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }

		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in Host.LiveObjects ()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom (typeof (GameObject))) found.Add (go);
				foreach (Component c in go._components)
					if (type.IsInstanceOfType (c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add (c);
			}
			return found.ToArray ();
		}

		internal virtual void OnDestroyed () { }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Unity's attribute also has m_Type1 and m_Type2, with constructors taking two and three
		/// types; this stub takes only one.
		/// </summary>
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
