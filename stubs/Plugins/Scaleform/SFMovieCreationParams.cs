// Stand-in for the Scaleform GFx Unity plug-in: the settings a Flash movie is created with.
// Nothing is kept: there is no SWF to load here.
namespace Scaleform
{
	/// <summary>
	/// Settings of one Flash movie: the name of its SWF.
	/// </summary>
	public class SFMovieCreationParams
	{
		public SFMovieCreationParams(string movie_name)
		{
		}
	}
}
