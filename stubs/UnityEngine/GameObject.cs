// Stand-in for the Unity 4 engine: GameObject, a named, tagged holder of components in the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component> ();
		internal bool _active_self = true;
		internal bool _keep_on_load;
		string _tag = "Untagged";

		public int layer;

		public GameObject (string name) : this (name, new Type[0]) { }

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Transform t = new Transform ();
			t._go = this;
			_components.Add (t);
			Host.Register (this);
			foreach (Type type in components) AddComponent (type);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return (Transform)_components[0]; } }

		public string tag { get { return _tag; } set { _tag = value; } }

		public bool activeInHierarchy
		{
			get {
				if (_destroyed || !_active_self) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			if (_active_self == value) return;
			List<Behaviour> before = Host.EnabledBehaviours (this);
			_active_self = value;
			Host.ActivationChanged (this, before);
		}

		public void SetActiveRecursively (bool state)
		{
			foreach (Transform child in transform.Children ()) child.gameObject.SetActiveRecursively (state);
			SetActive (state);
		}

		// Shortcuts of Unity 4.
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (string className)
		{
			Type type = Host.FindType (className);
			return type == null ? null : AddComponent (type);
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (req.m_Type0) == null) AddComponent (req.m_Type0 == typeof (Renderer) ? typeof (MeshRenderer) : req.m_Type0);
			Component c = (Component)Activator.CreateInstance (type, true);
			c._go = this;
			_components.Add (c);
			Host.ComponentAdded (c);
			return c;
		}

		internal IEnumerable<Component> LiveComponents () { return _components.Where (c => !c._destroyed); }

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in _components)
				if (!c._destroyed && type.IsInstanceOfType (c)) return c;
			return null;
		}

		/// <summary>The first component whose class, or a class it derives from, has the name.</summary>
		public Component GetComponent (string type)
		{
			foreach (Component c in _components)
				for (Type t = c.GetType (); t != null && !c._destroyed; t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public T[] GetComponents<T> () where T : Component { return LiveComponents ().OfType<T> ().ToArray (); }

		public T[] GetComponentsInChildren<T> () where T : Component { return GetComponentsInChildren<T> (false); }

		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component
		{
			List<T> found = new List<T> ();
			Collect (this, includeInactive, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange (go.LiveComponents ().OfType<T> ());
			foreach (Transform child in go.transform.Children ()) Collect (child.gameObject, includeInactive, found);
		}

		public static GameObject Find (string name)
		{
			if (name == null) return null;
			if (name.Contains ("/")) {
				string[] parts = name.Trim ('/').Split ('/');
				foreach (GameObject root in Host.LiveObjects ().Where (g => g.transform.parent == null && g.name == parts[0])) {
					Transform t = root.transform.Find (string.Join ("/", parts.Skip (1)));
					if (parts.Length == 1) t = root.transform;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Host.LiveObjects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Host.LiveObjects ().FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.LiveObjects ().Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}

		public static GameObject CreatePrimitive (PrimitiveType type)
		{
			GameObject go = new GameObject (type.ToString ());
			go.AddComponent<MeshFilter> ();
			go.AddComponent<MeshRenderer> ();
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider> ();
			else go.AddComponent<BoxCollider> ();
			return go;
		}
	}
}
