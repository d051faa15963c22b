// Stand-in for the Scaleform GFx Unity plug-in: Movie, one Flash movie (SWF) shown by the plug-in.
// There is no Flash player here: a call into the Flash UI (Invoke) is recorded in FlashCalls, which is what the
// screen shows, and the Flash UI's own calls into the movie's public methods are made by the host through
// CallFromFlash.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Scaleform
{
	/// <summary>
	/// A Flash movie. Subclasses (SORT_UI) hold the C# side of the movie's interface.
	/// </summary>
	public class Movie
	{
		/// <summary>
		/// Every call made into the Flash UI, oldest first, as ActionScript:
		/// <c>root.onReceiveLanguageCode("en.xml")</c>, arguments separated by ", ", strings quoted.
		/// </summary>
		public static readonly List<string> FlashCalls = new List<string>();

		/// <summary>The live movies, oldest first.</summary>
		public static readonly List<Movie> Movies = new List<Movie>();

		static long _next_movie_id = 1;

		/// <summary>Unique per movie; every Value of the movie is made with it.</summary>
		public long MovieID { get; private set; }

		/// <summary>False once the movie has been closed with its camera.</summary>
		public bool IsLive { get; private set; }

		public Movie(SFManager sfmgr, SFMovieCreationParams cp)
		{
			MovieID = _next_movie_id++;
			IsLive = true;
			Movies.Add(this);
			if (sfmgr != null) sfmgr.AddMovie(this);
		}

		public void SetFocus(bool focus)
		{
		}

		/// <summary>
		/// Calls the ActionScript function <paramref name="name"/> of the movie. The call is recorded in
		/// FlashCalls; no Flash runs here, so nothing is returned.
		/// </summary>
		public Value Invoke(string name, params Value[] args)
		{
			string arg_text = args == null ? "" : string.Join(", ", args.Select(a => a == null ? "null" : a.ToFlashLiteral()));
			FlashCalls.Add(name + "(" + arg_text + ")");
			return null;
		}

		/// <summary>Runs once a frame, driven by the SFCamera the movie was created on.</summary>
		public virtual void Update()
		{
		}

		internal void Close()
		{
			IsLive = false;
			Movies.Remove(this);
		}

		/// <summary>
		/// A call from the Flash UI into the movie: finds the newest live movie whose class has a public method
		/// <paramref name="method"/> taking as many arguments, converts the text arguments to its parameter types
		/// (string, int, uint, long, float, double, bool, an enum, or Value) and calls it. Returns what it returns.
		/// </summary>
		public static object CallFromFlash(string method, params string[] args)
		{
			if (args == null) args = new string[0];
			for (int i = Movies.Count - 1; i >= 0; i--) {
				Movie movie = Movies[i];
				MethodInfo target = movie.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
					.FirstOrDefault(m => m.Name == method && m.DeclaringType != typeof(Movie) && m.DeclaringType != typeof(object)
						&& m.GetParameters().Length == args.Length);
				if (target == null) continue;
				ParameterInfo[] parameters = target.GetParameters();
				object[] values = new object[args.Length];
				for (int p = 0; p < parameters.Length; p++) {
					values[p] = ConvertArgument(args[p], parameters[p].ParameterType, movie.MovieID);
				}
				try {
					return target.Invoke(movie, values);
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
			}
			throw new MissingMethodException("No live Flash movie has a public method " + method + " taking "
				+ args.Length + " argument(s).");
		}

		static object ConvertArgument(string text, Type type, long movie_id)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (type == typeof(string)) return text;
			// What the Flash UI hands over as a Value is a reference to an object of the movie (a text field, its root).
			if (type == typeof(Value)) return Value.ObjectRef(text, movie_id);
			if (type == typeof(int)) return int.Parse(text, inv);
			if (type == typeof(uint)) return uint.Parse(text, inv);
			if (type == typeof(long)) return long.Parse(text, inv);
			if (type == typeof(float)) return float.Parse(text, inv);
			if (type == typeof(double)) return double.Parse(text, inv);
			if (type == typeof(bool)) {
				if (text == "1") return true;
				if (text == "0") return false;
				return bool.Parse(text);
			}
			if (type.IsEnum) return Enum.Parse(type, text, true);
			throw new ArgumentException("A Flash call cannot pass a " + type.Name + " (argument \"" + text + "\").");
		}
	}
}
