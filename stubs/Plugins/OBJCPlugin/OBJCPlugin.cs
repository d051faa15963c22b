// Stand-in for the project's iOS native bridge (OBJCPlugin) to the device's music player.
// There is no device music player here: none plays.
public class OBJCPlugin
{
	/// <summary>True while the device's own music player plays; none does here.</summary>
	public static bool IsMusicPlaying()
	{
		return false;
	}
}
