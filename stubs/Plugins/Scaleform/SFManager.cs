// Stand-in for the Scaleform GFx Unity plug-in: SFManager, which holds the Flash movies of one SFCamera and
// advances them each frame. When a movie is new, the Flash UI calls its OnRegisterSWFCallback(Value root)
// once, as it does when the SWF has loaded.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Scaleform
{
	/// <summary>
	/// The movies created on one camera, in creation order.
	/// </summary>
	public class SFManager
	{
		readonly List<Movie> _movies = new List<Movie>();
		readonly HashSet<Movie> _registered = new HashSet<Movie>();

		internal void AddMovie(Movie movie)
		{
			_movies.Add(movie);
		}

		/// <summary>
		/// One frame of the Flash player: movies loaded since the last frame get their register callback
		/// first, then every live movie's Update runs.
		/// </summary>
		public void Advance()
		{
			foreach (Movie movie in _movies.ToArray()) {
				if (!movie.IsLive || _registered.Contains(movie)) continue;
				_registered.Add(movie);
				MethodInfo callback = movie.GetType().GetMethod("OnRegisterSWFCallback", new System.Type[] { typeof(Value) });
				if (callback == null) continue;
				try {
					callback.Invoke(movie, new object[] { Value.ObjectRef("root", movie.MovieID) });
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			foreach (Movie movie in _movies.ToArray()) {
				if (movie.IsLive) movie.Update();
			}
		}

		/// <summary>
		/// Closes every movie of this manager (its camera is gone).
		/// </summary>
		internal void DestroyMovies()
		{
			foreach (Movie movie in _movies) movie.Close();
			_movies.Clear();
			_registered.Clear();
		}
	}
}
