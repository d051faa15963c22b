// Stand-in for the Unity 4 engine: the player loop that Unity runs around the scripts.
// Not a Unity API: the start program (play/) and the tests drive it. Each frame runs Start where due, Update,
// due Invokes and coroutines, LateUpdate, mouse messages, OnGUI, then the destroys that are due.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		static readonly List<GameObject> _objects = new List<GameObject> ();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour> ();
		static readonly List<Invocation> _invokes = new List<Invocation> ();
		static readonly List<Coroutine> _coroutines = new List<Coroutine> ();
		static readonly List<KeyValuePair<Object, float>> _destroy_queue = new List<KeyValuePair<Object, float>> ();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo> ();

		/// <summary>Level names of the build, index 0 first.</summary>
		public static List<string> Levels = new List<string> ();

		/// <summary>Called after a level's objects are cleared, to create that level (the host plays the scene's part).</summary>
		public static Action<string> LevelLoader;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Length of one frame in seconds.</summary>
		public static float FrameTime = 1f / 30f;

		static string _pending_level;

		/// <summary>The script whose OnGUI runs now (keeps GUI focus per script).</summary>
		internal static string CurrentScript;

		internal static readonly HashSet<Animation> Animations = new HashSet<Animation> ();

		/// <summary>Clears the whole world: objects, timers and time. Tests start from here.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in LiveObjects ()) {
				go._destroyed = true;
				foreach (Component c in go._components) c._destroyed = true;
			}
			_objects.Clear ();
			_behaviours.Clear ();
			_invokes.Clear ();
			_coroutines.Clear ();
			_destroy_queue.Clear ();
			Animations.Clear ();
			_pending_level = null;
			QuitRequested = false;
			Time.time = 0f;
			Time.deltaTime = FrameTime;
			Application._loaded_level_name = "";
			Input.Reset ();
			GUI.ResetFrame ();
			GUI.Unfocus ();
			PlayerPrefs.Reload ();
		}

		internal static void Register (GameObject go) { _objects.Add (go); }

		internal static IEnumerable<GameObject> LiveObjects () { return _objects.Where (g => !g._destroyed).ToList (); }

		/// <summary>Every live object of the scene, in creation order; inactive root objects serve as prefabs.</summary>
		public static IEnumerable<GameObject> Objects { get { return LiveObjects (); } }

		internal static Type FindType (string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type t = a.GetType (name, false) ?? a.GetType ("UnityEngine." + name, false);
				if (t != null) return t;
			}
			return null;
		}

		// ---------------------------------------------------------------- messages

		static MethodInfo FindMethod (Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo m;
			if (_methods.TryGetValue (key, out m)) return m;
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == argc);
				if (m != null) break;
			}
			_methods[key] = m;
			return m;
		}

		/// <summary>Calls a message method found by name on the most derived class; returns its result.</summary>
		public static object SendMessage (MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo m = FindMethod (target.GetType (), name, args.Length);
			if (m == null) return null;
			try {
				return m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		internal static bool HasMessage (MonoBehaviour target, string name, int argc) { return FindMethod (target.GetType (), name, argc) != null; }

		// ---------------------------------------------------------------- life cycle

		internal static void ComponentAdded (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			_behaviours.Add (mb);
			if (c.gameObject.activeInHierarchy) Awaken (mb);
		}

		static void Awaken (MonoBehaviour mb)
		{
			if (mb._awoken || mb._destroyed) return;
			mb._awoken = true;
			SendMessage (mb, "Awake");
			if (mb._enabled && !mb._destroyed) SendMessage (mb, "OnEnable");
		}

		internal static List<Behaviour> EnabledBehaviours (GameObject go)
		{
			return go.GetComponentsInChildren<MonoBehaviour> (true).Where (b => b.isActiveAndEnabled).Cast<Behaviour> ().ToList ();
		}

		internal static void ActivationChanged (GameObject go, List<Behaviour> before)
		{
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour> (true)) {
				bool was = before.Contains (mb);
				bool was_awake = mb._awoken;
				if (mb.gameObject.activeInHierarchy) Awaken (mb);
				bool now = mb.isActiveAndEnabled;
				if (was_awake && was && !now) SendMessage (mb, "OnDisable");
				else if (was_awake && !was && now) SendMessage (mb, "OnEnable");
			}
		}

		internal static void EnabledChanged (Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb._awoken || !mb.gameObject.activeInHierarchy) return;
			SendMessage (mb, mb._enabled ? "OnEnable" : "OnDisable");
		}

		internal static void QueueDestroy (Object obj, float when) { _destroy_queue.Add (new KeyValuePair<Object, float> (obj, when)); }

		internal static void DestroyNow (Object obj)
		{
			if (obj._destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.Children ()) DestroyNow (child.gameObject);
				foreach (Component c in go._components.ToList ()) DestroyComponent (c);
				go._destroyed = true;
				go.transform.SetParentRaw (null);
				_objects.Remove (go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				// A Transform is left in place without a word here; Unity also refuses to destroy
				// a Transform, but it logs an error.
				if (comp is Transform) return;
				DestroyComponent (comp);
				comp.gameObject._components.Remove (comp);
				return;
			}
			obj._destroyed = true;
			obj.OnDestroyed ();
		}

		static void DestroyComponent (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb._destroyed && mb._awoken) {
				if (mb.isActiveAndEnabled) SendMessage (mb, "OnDisable");
				SendMessage (mb, "OnDestroy");
			}
			c._destroyed = true;
			c.OnDestroyed ();
			if (mb != null) _behaviours.Remove (mb);
		}

		// ---------------------------------------------------------------- invokes and coroutines

		internal static void AddInvoke (MonoBehaviour target, string method, float delay)
		{
			_invokes.Add (new Invocation { target = target, method = method, time = Time.time + delay });
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { _owner = owner, _routine = routine };
			if (routine == null) { co._done = true; return co; }
			_coroutines.Add (co);
			Step (co);
			return co;
		}

		static void Step (Coroutine co)
		{
			if (co._done) return;
			if (!co._routine.MoveNext ()) { co._done = true; return; }
			object w = co._routine.Current;
			co._waiting = w;
			WaitForSeconds wait = w as WaitForSeconds;
			if (wait != null) co._wake_time = Time.time + wait._seconds;
		}

		static bool Ready (Coroutine co)
		{
			object w = co._waiting;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time >= co._wake_time - 1e-4f;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w)._done;
			return true;
		}

		// ---------------------------------------------------------------- levels

		internal static void RequestLevel (string name) { _pending_level = name; }

		/// <summary>Destroys what no DontDestroyOnLoad keeps, then has the host create the level.</summary>
		public static void LoadLevelNow (string name)
		{
			_pending_level = null;
			foreach (GameObject go in LiveObjects ())
				if (go.transform.parent == null && !go._keep_on_load) DestroyNow (go);
			Application._loaded_level_name = name;
			if (LevelLoader != null) LevelLoader (name);
		}

		// ---------------------------------------------------------------- the frame

		static IEnumerable<MonoBehaviour> Active () { return _behaviours.Where (b => !b._destroyed && b.isActiveAndEnabled).ToList (); }

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame ()
		{
			// Game time advances by exactly FrameTime each frame here, whereas Unity's deltaTime
			// and time follow the real length of each frame.
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			GUI.ResetFrame ();

			foreach (MonoBehaviour mb in Active ()) StartIfDue (mb);
			foreach (MonoBehaviour mb in Active ()) {
				if (mb._destroyed || !mb.isActiveAndEnabled) continue;
				StartIfDue (mb);
				SendMessage (mb, "Update");
			}

			foreach (Invocation inv in _invokes.Where (i => i.time <= Time.time + 1e-4f).OrderBy (i => i.time).ToList ()) {
				_invokes.Remove (inv);
				if (inv.target._destroyed) continue;
				if (inv.target.isActiveAndEnabled) SendMessage (inv.target, inv.method);
			}

			foreach (Coroutine co in _coroutines.ToList ()) {
				if (co._done) continue;
				if (co._owner._destroyed || !co._owner.gameObject.activeInHierarchy) { co._done = true; continue; }
				if (Ready (co)) Step (co);
			}
			_coroutines.RemoveAll (c => c._done);

			foreach (MonoBehaviour mb in Active ()) if (mb._started) SendMessage (mb, "LateUpdate");

			// Animations advance after LateUpdate here. Unity samples animations before
			// LateUpdate, so in this stub an animation can overwrite changes that a LateUpdate
			// made to animated transforms.
			foreach (Animation a in Animations.ToList ()) {
				if (a._destroyed) { Animations.Remove (a); continue; }
				a.Advance (Time.deltaTime);
			}
			// Physics steps once per frame here, after LateUpdate. Unity steps physics on a fixed
			// timestep, possibly several times a frame, before Update.
			Physics.Step ();

			MouseEvents.Dispatch ();

			foreach (MonoBehaviour mb in Active ()) {
				if (!mb._started || !HasMessage (mb, "OnGUI", 0)) continue;
				CurrentScript = mb.GetType ().Name + mb.GetInstanceID ();
				GUI.BeginScript ();
				// OnGUI is called once per frame here. Unity calls it at least twice per frame,
				// for layout and repaint, and again for each input event.
				SendMessage (mb, "OnGUI");
			}

			foreach (KeyValuePair<Object, float> d in _destroy_queue.Where (d => d.Value <= Time.time + 1e-4f).ToList ()) {
				_destroy_queue.Remove (d);
				DestroyNow (d.Key);
			}

			Input.EndFrame ();
			if (_pending_level != null) LoadLevelNow (_pending_level);
		}

		static void StartIfDue (MonoBehaviour mb)
		{
			if (mb._started || mb._destroyed || !mb.isActiveAndEnabled) return;
			mb._started = true;
			SendMessage (mb, "Start");
		}

		/// <summary>Runs frames for the given number of seconds.</summary>
		public static void Run (float seconds)
		{
			int frames = Math.Max (1, (int)Math.Round (seconds / FrameTime));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame ();
		}

		/// <summary>Sends OnApplicationPause or OnApplicationQuit to every script, as the host's player does.</summary>
		public static void SendToAll (string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Active ()) SendMessage (mb, message, args);
		}
	}
}
