// Stand-in for Unity 4's UnityEngine.Rect: a rectangle from its left-top corner (x, y), width and height.

namespace UnityEngine
{
	/// <summary>
	/// A rectangle, in GUI space (y down) for the IMGUI calls. Contains includes the min edges and
	/// excludes the max edges, as Unity's does.
	/// </summary>
	public struct Rect
	{
		private float _x;
		private float _y;
		private float _width;
		private float _height;

		public Rect(float left, float top, float width, float height) {
			_x = left;
			_y = top;
			_width = width;
			_height = height;
		}

		public float x { get { return _x; } }
		public float y { get { return _y; } }
		public float width { get { return _width; } }
		public float height { get { return _height; } }

		public float xMin { get { return _x; } }
		public float yMin { get { return _y; } }
		public float xMax { get { return _x + _width; } }
		public float yMax { get { return _y + _height; } }

		public Vector2 center { get { return new Vector2(_x + _width / 2f, _y + _height / 2f); } }

		public static Rect MinMaxRect(float left, float top, float right, float bottom) {
			return new Rect(left, top, right - left, bottom - top);
		}

		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
	}
}
