/*
 * Groups the scene, hidden, button and movie objects that make up one dialogue box under a single
 * dialogue id.
 */
using System.Collections.Generic;

public struct DilogueBoxStruct
{
    public uint _dialogue_id;
    public List<SceneObject> _scene_object_list;
    public List<HiddenObjectStruct> _hidden_object_list;
    public List<ButtonObjectStruct> _button_object_list;
    public List<MovieObjectStruct> _movie_object_list;
}
