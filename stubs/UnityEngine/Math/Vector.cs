// Stand-in for Unity 4's UnityEngine.Vector2 and UnityEngine.Vector3 (left-handed, y up, z forward).
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 2D point or direction: positions in scene data, screen points, texture offsets.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		/// <summary>Drops z, as Unity does.</summary>
		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		/// <summary>z becomes 0, as Unity does.</summary>
		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}

		/// <summary>Unity's format: one decimal, "(x, y)".</summary>
		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	/// <summary>
	/// A 3D point or direction. == and != are approximate like Unity's (squared distance under 1e-10).
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float this[int index] {
			get { return index == 0 ? x : index == 1 ? y : z; }
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 Min(Vector3 a, Vector3 b) {
			return new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z));
		}

		public static Vector3 Max(Vector3 a, Vector3 b) {
			return new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z));
		}

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

		/// <summary>Unit vector in the same direction; zero when the vector is (nearly) zero.</summary>
		public Vector3 normalized {
			get {
				float mag = magnitude;
				return mag > 1e-5f ? this / mag : zero;
			}
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		/// <summary>Straight-line blend; t is clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) {
			t = Mathf.Clamp01(t);
			return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
		}

		/// <summary>
		/// Turns the direction of from towards to by the fraction t of the angle between them, while the
		/// length goes linearly from one length to the other; t is clamped to 0..1.
		/// </summary>
		public static Vector3 Slerp(Vector3 from, Vector3 to, float t) {
			t = Mathf.Clamp01(t);
			float from_len = from.magnitude;
			float to_len = to.magnitude;
			if (from_len < 1e-6f || to_len < 1e-6f)
				return Lerp(from, to, t);
			Vector3 from_dir = from / from_len;
			Vector3 to_dir = to / to_len;
			float dot = Mathf.Clamp(Dot(from_dir, to_dir), -1f, 1f);
			if (dot > 0.999999f)
				return Lerp(from, to, t);
			Vector3 side;
			if (dot < -0.999999f) {
				// Opposite directions: any perpendicular is a shortest way round.
				side = Cross(from_dir, System.Math.Abs(from_dir.x) < 0.9f ? new Vector3(1f, 0f, 0f) : up).normalized;
			} else {
				side = (to_dir - from_dir * dot).normalized;
			}
			double angle = System.Math.Acos(dot) * t;
			Vector3 dir = from_dir * (float)System.Math.Cos(angle) + side * (float)System.Math.Sin(angle);
			return dir * (from_len + (to_len - from_len) * t);
		}

		/// <summary>Mirrors direction in the plane whose normal is in_normal.</summary>
		public static Vector3 Reflect(Vector3 direction, Vector3 in_normal) {
			return direction - 2f * Dot(in_normal, direction) * in_normal;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public static bool operator ==(Vector3 a, Vector3 b) {
			return (a - b).sqrMagnitude < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		/// <summary>Exact equality, as Unity's Equals (unlike ==).</summary>
		public override bool Equals(object other) {
			if (!(other is Vector3))
				return false;
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode() {
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		}

		/// <summary>Unity's format: one decimal, "(x, y, z)".</summary>
		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}
}
