/// <summary>
/// Static helper that marks a hidden object as found by setting its current_state to
/// HiddenObject.STATES.Found.
/// </summary>
public static class HiddenObjectReponse  
{
	public static void foundHiddenObject(HiddenObject hidden_object)
	{
		hidden_object.current_state = HiddenObject.STATES.Found;
	}
	
	public static void loadNewScene(LoadScene scene_loader, string scene_id)
	{
	}
	public static void showDiaglouge()
	{
	}
}
