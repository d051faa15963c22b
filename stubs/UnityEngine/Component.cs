// Stand-in for the Unity 4 engine: Component, Behaviour and MonoBehaviour, the scripts' base classes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _go;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		public string tag { get { return _go.tag; } }

		public Renderer renderer { get { return _go.renderer; } }
		public Collider collider { get { return _go.collider; } }
		public AudioSource audio { get { return _go.audio; } }
		public Animation animation { get { return _go.animation; } }
		public Rigidbody rigidbody { get { return _go.rigidbody; } }
		public GUIText guiText { get { return _go.guiText; } }
		public GUITexture guiTexture { get { return _go.guiTexture; } }

		public T GetComponent<T> () where T : Component { return _go.GetComponent<T> (); }
		public Component GetComponent (string type) { return _go.GetComponent (type); }

		/// <summary>Copy for Instantiate; scripts override through MonoBehaviour.</summary>
		internal virtual Component CloneInto (GameObject target)
		{
			Component c = (Component)MemberwiseClone ();
			c._go = target;
			return c;
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				Host.EnabledChanged (this);
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && _go.activeInHierarchy; } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds (float seconds) { _seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal object _waiting;
		internal float _wake_time;
		internal bool _done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;


		public void Invoke (string methodName, float time) { Host.AddInvoke (this, methodName, time); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine); }

		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }

		public Coroutine StartCoroutine (string methodName, object value)
		{
			object result = Host.SendMessage (this, methodName, value == null ? new object[0] : new[] { value });
			return Host.StartCoroutine (this, (IEnumerator)result);
		}

		internal override Component CloneInto (GameObject target)
		{
			MonoBehaviour c = (MonoBehaviour)Activator.CreateInstance (GetType (), true);
			c._go = target;
			c._enabled = _enabled;
			Cloner.CopySerializedFields (this, c);
			return c;
		}
	}
}
