// Stand-in for Unity 4's UnityEngine.Ray: a half-line from an origin along a unit direction.

namespace UnityEngine
{
	/// <summary>
	/// A ray, as Camera.ScreenPointToRay makes it and Physics.Raycast follows it. The direction is
	/// always normalised.
	/// </summary>
	public struct Ray
	{
		private Vector3 _origin;
		private Vector3 _direction;

		public Ray(Vector3 origin, Vector3 direction) {
			_origin = origin;
			_direction = direction.normalized;
		}

		public Vector3 origin { get { return _origin; } }
		public Vector3 direction { get { return _direction; } }

		/// <summary>The point distance units along the ray.</summary>
		public Vector3 GetPoint(float distance) {
			return _origin + _direction * distance;
		}
	}
}
