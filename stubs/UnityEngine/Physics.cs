// Stand-in for the Unity 4 engine: the camera's conversions and a plain physics: colliders as boxes or
// spheres around their transform, ray casts against them, rigidbody velocity, CharacterController.Move,
// and trigger/collision messages on overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An orthographic camera looking along its forward axis (+z unrotated).</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 384f;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 local = new Vector3 ((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 local = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			return new Vector3 (local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
		}

		public Ray ScreenPointToRay (Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint (new Vector3 (p.x, p.y, nearClipPlane));
			return new Ray (origin, transform.rotation * Vector3.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody> (); } }

		internal virtual Bounds WorldBounds () { return new Bounds (transform.position, Vector3.zero); }

		/// <summary>The box of a local center and size, turned and scaled by the transform, as a world box.</summary>
		internal Bounds BoxBounds (Vector3 center, Vector3 size) { return BoxBounds (transform, center, size); }

		internal static Bounds BoxBounds (Transform transform, Vector3 center, Vector3 size)
		{
			Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = center + Vector3.Scale (size * 0.5f, new Vector3 ((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = transform.TransformPoint (corner);
				min = Vector3.Min (min, w);
				max = Vector3.Max (max, w);
			}
			Bounds b = new Bounds ();
			b.SetMinMax (min, max);
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Bounds WorldBounds () { return BoxBounds (center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Bounds WorldBounds () { return BoxBounds (center, Vector3.one * radius * 2f); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation, isKinematic;
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		public bool isGrounded;

		internal override Bounds WorldBounds () { return BoxBounds (center, new Vector3 (radius * 2f, height, radius * 2f)); }

		public CollisionFlags Move (Vector3 motion)
		{
			transform.position += motion;
			isGrounded = false;
			foreach (Collider c in Physics.Colliders ()) {
				// In Unity the controller stops at walls and ceilings and slides along them. This
				// stub only lifts it onto a solid collider it overlaps while moving down or
				// standing still, and passes through anything else.
				if (c == this || c.isTrigger || !c.WorldBounds ().Intersects (WorldBounds ())) continue;
				Bounds o = c.WorldBounds ();
				if (motion.y <= 0f) {
					Vector3 p = transform.position;
					p.y += o.max.y - WorldBounds ().min.y;
					transform.position = p;
					isGrounded = true;
				}
			}
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Vector2 textureCoord;
		/// <summary>
		/// Unity gives the second UV set here; this stub repeats textureCoord.
		/// </summary>
		public Vector2 textureCoord2 { get { return textureCoord; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> Colliders ()
		{
			return Host.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.LiveComponents ().OfType<Collider> ()).Where (c => c.enabled).ToList ();
		}

		/// <summary>The point where the ray enters the box, or null; as in Unity, a box that holds the ray's origin is not hit.</summary>
		static float? Enter (Ray ray, Bounds b)
		{
			float tmin = float.MinValue, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Math.Abs (d) < 1e-9f) {
					if (o < lo || o > hi) return null;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				tmin = Math.Max (tmin, Math.Min (t1, t2));
				tmax = Math.Min (tmax, Math.Max (t1, t2));
			}
			if (tmin < 0f || tmax < tmin) return null;
			return tmin;
		}

		static RaycastHit Hit (Ray ray, Collider c, float t)
		{
			// Unity fills textureCoord only for a MeshCollider hit and leaves it zero otherwise;
			// this stub works one out for every collider.
			Vector3 p = ray.GetPoint (t);
			Vector3 local = c.transform.InverseTransformPoint (p);
			// The sprite mesh is a unit plane in local x/z: texture u along -x, v along -z after its (90,-180,0) turn.
			return new RaycastHit {
				collider = c, point = p, distance = t,
				textureCoord = new Vector2 (Mathf.Clamp01 (0.5f - local.x), Mathf.Clamp01 (0.5f - local.z))
			};
		}

		public static RaycastHit[] RaycastAll (Ray ray) { return RaycastAll (ray, float.PositiveInfinity); }

		public static RaycastHit[] RaycastAll (Ray ray, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit> ();
			foreach (Collider c in Colliders ()) {
				// Each collider is tested as the world axis-aligned box around its turned shape,
				// spheres included. A hit can therefore land where Unity's exact shape would be
				// missed.
				float? t = Enter (ray, c.WorldBounds ());
				if (t.HasValue && t.Value <= distance) hits.Add (Hit (ray, c, t.Value));
			}
			return hits.ToArray ();
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo) { return Raycast (ray, out hitInfo, float.PositiveInfinity); }

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			RaycastHit[] hits = RaycastAll (ray, distance);
			hitInfo = hits.OrderBy (h => h.distance).FirstOrDefault ();
			return hits.Length > 0;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast (new Ray (origin, direction), out hitInfo, distance);
		}

		static readonly HashSet<Tuple<Collider, Collider>> _touching = new HashSet<Tuple<Collider, Collider>> ();

		/// <summary>Moves rigidbodies by their velocity and sends trigger and collision messages on overlap.</summary>
		internal static void Step ()
		{
			// Unlike Unity, rigidbodies get no gravity or drag, and overlapping bodies are not
			// pushed apart.
			foreach (Rigidbody rb in Host.Objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Rigidbody> ()).Where (r => r != null && !r.isKinematic))
				rb.transform.position += rb.velocity * Time.deltaTime;
			List<Collider> all = Colliders ().ToList ();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					// Unity needs a non-kinematic rigidbody for collision messages and gives a
					// CharacterController OnControllerColliderHit instead. This stub messages any
					// overlapping pair with a rigidbody or controller on either side.
					if (a.gameObject == b.gameObject || (a.attachedRigidbody == null && b.attachedRigidbody == null && !(a is CharacterController) && !(b is CharacterController))) continue;
					if (!a.WorldBounds ().Intersects (b.WorldBounds ())) continue;
					now.Add (Tuple.Create (a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					bool was = _touching.Contains (Tuple.Create (a, b));
					Send (a, b, trigger, was ? "Stay" : "Enter");
					Send (b, a, trigger, was ? "Stay" : "Enter");
				}
			foreach (Tuple<Collider, Collider> gone in _touching.Where (p => !now.Contains (p)).ToList ()) {
				if (!gone.Item1 || !gone.Item2) continue;
				bool trigger = gone.Item1.isTrigger || gone.Item2.isTrigger;
				Send (gone.Item1, gone.Item2, trigger, "Exit");
				Send (gone.Item2, gone.Item1, trigger, "Exit");
			}
			_touching.Clear ();
			_touching.UnionWith (now);
		}

		static void Send (Collider self, Collider other, bool trigger, string phase)
		{
			if (!self || !other) return;
			object arg = other;
			if (!trigger) {
				Vector3 normal = (self.transform.position - other.transform.position).normalized;
				arg = new Collision { collider = other, contacts = new[] { new ContactPoint { normal = normal } } };
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			// Unity sends collision and trigger messages to disabled behaviours too; this stub
			// skips them.
			foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour> ())
				if (mb.isActiveAndEnabled) Host.SendMessage (mb, message, arg);
		}
	}
}
