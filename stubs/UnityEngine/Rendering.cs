// Stand-in for the Unity 4 engine's rendering components. Nothing is drawn: they keep the state the scripts
// set, and the host prints what would be visible (see Host.ScreenText).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> _floats = new Dictionary<string, float> ();
		readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2> ();
		readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2> ();

		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material (Shader shader) { this.shader = shader; }

		public Material (Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			name = source.name;
			foreach (var kv in source._floats) _floats[kv.Key] = kv.Value;
			foreach (var kv in source._offsets) _offsets[kv.Key] = kv.Value;
			foreach (var kv in source._scales) _scales[kv.Key] = kv.Value;
		}

		public void SetFloat (string propertyName, float value) { _floats[propertyName] = value; }
		public void SetTextureOffset (string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }
		public void SetTextureScale (string propertyName, Vector2 scale) { _scales[propertyName] = scale; }
	}

	public class Renderer : Component
	{
		Material _shared = new Material ((Shader)null);
		bool _own_material;
		public bool enabled = true;

		public Material sharedMaterial { get { return _shared; } }

		/// <summary>As in Unity, the first use gives this renderer its own copy of the shared material, named "&lt;name&gt; (Instance)".</summary>
		public Material material
		{
			get {
				if (!_own_material) { _shared = new Material (_shared); _shared.name += " (Instance)"; _own_material = true; }
				return _shared;
			}
			set { _shared = value; _own_material = true; }
		}

		internal override Component CloneInto (GameObject target)
		{
			Renderer r = (Renderer)base.CloneInto (target);
			r._own_material = false;
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	public class LineRenderer : Renderer
	{
		internal Vector3[] _positions = new Vector3[0];

		public void SetVertexCount (int count) { Array.Resize (ref _positions, count); }
		public void SetPosition (int index, Vector3 position) { _positions[index] = position; }
		public void SetColors (Color start, Color end) { }
	}

	public class ParticleSystem : Component
	{
		public void Play () { }
		public void Stop () { }
	}

	public class Light : Behaviour { }

	/// <summary>The glow around a light or object. Not a public scripting type in Unity 4: scripts reach it
	/// by name, (Behaviour)GetComponent("Halo"), and switch it with enabled.</summary>
	internal sealed class Halo : Behaviour { }

	public class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIElement : Behaviour
	{
		/// <summary>Screen rect of the element, from its position (0..1 of the screen) and pixel inset.</summary>
		internal virtual Rect ScreenRect ()
		{
			Vector3 p = transform.position;
			return new Rect (p.x * Screen.width, p.y * Screen.height, 0, 0);
		}

		public bool HitTest (Vector3 screenPosition) { return ScreenRect ().Contains (new Vector2 (screenPosition.x, screenPosition.y)); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;

		internal override Rect ScreenRect ()
		{
			Vector3 p = transform.position;
			Vector3 s = transform.localScale;
			float x = p.x * Screen.width, y = p.y * Screen.height, w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect (x - w / 2 + pixelInset.x, y - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Vector2 pixelOffset;
		public int fontSize;
		public Material material = new Material ((Shader)null);
		public Color color { set { material.color = value; } }
	}

	public class GUILayer : Behaviour { }

	public static class Gizmos
	{
		public static void DrawSphere (Vector3 center, float radius) { }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float time;
		public float speed = 1f;
		public float length = 1f;
		public bool enabled;
		public WrapMode wrapMode;
	}

	/// <summary>Legacy Animation: clips play over their length by the state's speed; no pose is computed.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState> ();
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get {
				AnimationState s;
				if (!_states.TryGetValue (name, out s)) _states[name] = s = new AnimationState ();
				return s;
			}
		}

		public bool Play () { return Play (clip != null ? clip.name : "default"); }

		/// <summary>Stops the other clips; a clip that is already playing goes on without a rewind.</summary>
		public bool Play (string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState other in _states.Values) if (other != s) other.enabled = false;
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			Host.Animations.Add (this);
			return true;
		}

		public void Rewind (string name) { this[name].time = 0f; }

		public bool IsPlaying (string name) { AnimationState s; return _states.TryGetValue (name, out s) && s.enabled; }

		public bool isPlaying { get { foreach (AnimationState s in _states.Values) if (s.enabled) return true; return false; } }

		internal void Advance (float dt)
		{
			foreach (AnimationState s in _states.Values) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time >= s.length && s.wrapMode != WrapMode.Loop && wrapMode != WrapMode.Loop) s.enabled = false;
			}
		}
	}
}
