// Stand-in for the Scaleform GFx Unity plug-in: Value, one ActionScript value passed between C# and the Flash UI
// (a string, number or bool, or a reference to an object of the movie such as its root or a text field).
using System.Globalization;

namespace Scaleform
{
	/// <summary>
	/// One value of a Flash movie. It keeps what it was made from; SetText replaces that with the new text.
	/// </summary>
	public class Value
	{
		object _value;
		bool _is_object_ref;
		string _path;

		public Value(string value, long movie_id) { _value = value; }
		public Value(int value, long movie_id) { _value = value; }
		public Value(uint value, long movie_id) { _value = value; }
		public Value(float value, long movie_id) { _value = value; }
		public Value(bool value, long movie_id) { _value = value; }

		/// <summary>
		/// A reference to an object of the movie (e.g. "root"), as the Flash UI hands it to C#.
		/// </summary>
		internal static Value ObjectRef(string path, long movie_id)
		{
			Value v = new Value(path, movie_id);
			v._is_object_ref = true;
			v._path = path;
			return v;
		}

		/// <summary>
		/// Sets the text of the text field this value refers to; the value then holds that text.
		/// </summary>
		public void SetText(string text)
		{
			Movie.FlashCalls.Add((_path ?? "value") + ".text = \"" + text + "\"");
			_value = text;
			_is_object_ref = false;
		}

		/// <summary>The value as ActionScript source: strings quoted, numbers and bools plain.</summary>
		internal string ToFlashLiteral()
		{
			if (_value == null) return "null";
			if (_value is string) {
				if (_is_object_ref) return (string)_value;
				return "\"" + ((string)_value).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
			}
			return ToString();
		}

		public override string ToString()
		{
			if (_value == null) return "null";
			if (_value is bool) return (bool)_value ? "true" : "false";
			if (_value is float) return ((float)_value).ToString(CultureInfo.InvariantCulture);
			if (_value is int) return ((int)_value).ToString(CultureInfo.InvariantCulture);
			if (_value is uint) return ((uint)_value).ToString(CultureInfo.InvariantCulture);
			return _value.ToString();
		}
	}
}
