// Stand-in for Unity 4's UnityEngine.Quaternion: unit quaternions for rotations, Unity's Euler order (Z, then X, then Y).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A rotation. Euler angles are in degrees; Euler(x, y, z) turns z about Z, then x about X, then
	/// y about Y, and eulerAngles reads them back in 0..360. The operators, Inverse, AngleAxis,
	/// FromToRotation and LookRotation are what Transform (up, LookAt, RotateAroundLocal, world and
	/// local rotation) builds on.
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) {
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>The rotation as Euler angles in degrees, each in 0..360 (the inverse of Euler).</summary>
		public Vector3 eulerAngles {
			get {
				// Rotation matrix entries of the normalised quaternion (m[row][column]).
				Quaternion q = Normalized(this);
				float m00 = 1f - 2f * (q.y * q.y + q.z * q.z);
				float m02 = 2f * (q.x * q.z + q.w * q.y);
				float m10 = 2f * (q.x * q.y + q.w * q.z);
				float m11 = 1f - 2f * (q.x * q.x + q.z * q.z);
				float m12 = 2f * (q.y * q.z - q.w * q.x);
				float m20 = 2f * (q.x * q.z - q.w * q.y);
				float m22 = 1f - 2f * (q.x * q.x + q.y * q.y);
				// For Ry * Rx * Rz: m12 = -sin(x), m02/m22 = tan(y), m10/m11 = tan(z).
				double ax = Math.Asin(Math.Clamp(-m12, -1f, 1f));
				double ay, az;
				if (Math.Abs(m12) < 0.99999f) {
					ay = Math.Atan2(m02, m22);
					az = Math.Atan2(m10, m11);
				} else {
					// Gimbal lock: y and z turn about the same axis; put it all in y.
					ay = Math.Atan2(-m20, m00);
					az = 0.0;
				}
				return new Vector3(Wrap360(ax * Mathf.Rad2Deg), Wrap360(ay * Mathf.Rad2Deg), Wrap360(az * Mathf.Rad2Deg));
			}
		}

		/// <summary>Rotation of angle degrees about axis.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		/// <summary>The shortest rotation that turns from_direction onto to_direction.</summary>
		public static Quaternion FromToRotation(Vector3 from_direction, Vector3 to_direction) {
			Vector3 a = from_direction.normalized;
			Vector3 b = to_direction.normalized;
			float dot = Vector3.Dot(a, b);
			if (dot < -0.999999f) {
				Vector3 axis = Vector3.Cross(new Vector3(1f, 0f, 0f), a);
				if (axis.sqrMagnitude < 1e-6f)
					axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalized(new Quaternion(c.x, c.y, c.z, 1f + dot));
		}

		/// <summary>The rotation whose forward (z) is forward and whose up (y) leans towards upwards.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude < 1e-10f)
				return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-10f)
				return FromToRotation(Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			// Columns of the rotation matrix are r, u, f.
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f) {
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}

		public static Quaternion Inverse(Quaternion rotation) {
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		public static float Dot(Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// <summary>Blends component-wise along the shorter way and normalises; t is clamped to 0..1.</summary>
		public static Quaternion Lerp(Quaternion from, Quaternion to, float t) {
			t = Mathf.Clamp01(t);
			float sign = Dot(from, to) < 0f ? -1f : 1f;
			return Normalized(new Quaternion(
				from.x + (sign * to.x - from.x) * t,
				from.y + (sign * to.y - from.y) * t,
				from.z + (sign * to.z - from.z) * t,
				from.w + (sign * to.w - from.w) * t));
		}

		/// <summary>Turns at constant speed along the shorter arc; t is clamped to 0..1.</summary>
		public static Quaternion Slerp(Quaternion from, Quaternion to, float t) {
			t = Mathf.Clamp01(t);
			float dot = Dot(from, to);
			if (dot < 0f) {
				dot = -dot;
				to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
			}
			if (dot > 0.9995f)
				return Lerp(from, to, t);
			double theta = Math.Acos(Math.Min(dot, 1f));
			double sin_theta = Math.Sin(theta);
			float a = (float)(Math.Sin((1 - t) * theta) / sin_theta);
			float b = (float)(Math.Sin(t * theta) / sin_theta);
			return new Quaternion(a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
		}

		/// <summary>The rotation rhs followed by lhs.</summary>
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) {
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		/// <summary>Rotates point.</summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
			float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
			float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
			float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
				(xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
				(xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
		}

		private static Quaternion Normalized(Quaternion q) {
			float len = (float)Math.Sqrt(Dot(q, q));
			if (len < 1e-10f)
				return identity;
			return new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
		}

		private static float Wrap360(double degrees) {
			float d = (float)(degrees % 360.0);
			if (d < 0f)
				d += 360f;
			// A tiny negative wraps to 360f in float, and -0 prints as "-0"; both are reported as 0.
			return d >= 360f || d == 0f ? 0f : d;
		}
	}
}
