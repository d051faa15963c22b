// Stand-in for the Scaleform GFx Unity plug-in: SFRTT, a component that shows a Flash movie on a render
// texture. Here it only creates the movie object on an SFCamera; nothing is rendered.
using System;
using System.Reflection;
using UnityEngine;

namespace Scaleform
{
	/// <summary>
	/// Creates a movie of a given Movie class on an SFCamera.
	/// </summary>
	public class SFRTT : MonoBehaviour
	{
		/// <summary>Name of the Movie subclass to create (inspector value).</summary>
		public string MovieClassName;

		public virtual void Start()
		{
		}

		public virtual void Update()
		{
		}

		/// <summary>
		/// Creates a movie of type <paramref name="movie_type"/> on the camera's manager. The type needs a
		/// constructor (SFManager, SFMovieCreationParams) or (camera type, SFManager, SFMovieCreationParams).
		/// </summary>
		public bool CreateRenderMovie(SFCamera camera, Type movie_type)
		{
			if (camera == null || movie_type == null || !typeof(Movie).IsAssignableFrom(movie_type)) return false;
			SFManager manager = camera.GetSFManager();
			SFMovieCreationParams cp = new SFMovieCreationParams(movie_type.Name);
			object[] args = null;
			ConstructorInfo ctor = movie_type.GetConstructor(new Type[] { typeof(SFManager), typeof(SFMovieCreationParams) });
			if (ctor != null) {
				args = new object[] { manager, cp };
			} else {
				foreach (ConstructorInfo c in movie_type.GetConstructors()) {
					ParameterInfo[] p = c.GetParameters();
					if (p.Length == 3 && p[0].ParameterType.IsInstanceOfType(camera)
						&& p[1].ParameterType == typeof(SFManager) && p[2].ParameterType == typeof(SFMovieCreationParams)) {
						ctor = c;
						args = new object[] { camera, manager, cp };
						break;
					}
				}
			}
			if (ctor == null) return false;
			ctor.Invoke(args);
			return true;
		}
	}
}
