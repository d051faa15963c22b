// Stand-in for the Scaleform GFx Unity plug-in: the settings a Flash movie is created with.
// Only the movie's name is kept; there is no SWF to load here.
namespace Scaleform
{
	/// <summary>
	/// Settings of one Flash movie: the name of its SWF.
	/// </summary>
	public class SFMovieCreationParams
	{
		public string MovieName { get; private set; }

		public SFMovieCreationParams(string movie_name)
		{
			MovieName = movie_name;
		}
	}
}
