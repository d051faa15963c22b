/*
 * Wraps a SceneInfo: it copies the scene name and display-name id and resolves the display name
 * once, at construction, through its own SceneInfoXMLReader. The two properties then return those
 * stored values.
 */
using UnityEngine;

public class Scene 
{
	private uint _scene_id;

	private string _scene_name;

	private uint _scene_display_name_id;

	private string _scene_display_name;
	
	private SceneInfoXMLReader _xml_reader = new SceneInfoXMLReader();
	
	public Scene (SceneInfo scene_info)
	{
		_scene_name = scene_info._scene_name;
		
		_scene_display_name_id = scene_info._scene_display_name_id;
		
		_scene_display_name = _xml_reader.getSceneNameById(_scene_display_name_id);
	}
	
	public uint scene_display_name_id
    {
        get{ return _scene_display_name_id;}
    }
	
	public string scene_display_name
    {
        get{ return _scene_display_name;}
    }
}
