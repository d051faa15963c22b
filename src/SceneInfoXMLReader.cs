using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
using System.Collections;

/**
 * @class SceneInfoXMLReader
 * @brief This class is used to store,get and parse all the xml files in scene XMLs folder
 */
public class SceneInfoXMLReader
{
    /// <summary>
    /// The same SceneInfo instance is filled on every getSceneInfo call; whether callers share it
    /// depends on whether SceneInfo is a struct.
    /// </summary>
    public SceneInfo _scene_info;
    private SpriteManager _sprite_manager;
    private LanguageManager _language_manager;
    /// <summary>
    /// Shared document that getSceneInfo, getHiddenObjectsFromScene, getAllObjectsFromScene and
    /// getAllButtonObjectsFromScene each reload, so each of those calls replaces the content seen
    /// by the previous one.
    /// </summary>
    private XmlDocument sceneXML = new XmlDocument();

    public SceneInfoXMLReader () {        
    }

    /**
     * @brief This method will load the scene file and parse for the objects, get all the info and store it in struct
     * @param scene_name to determine which level to store
     * @retval SceneInfo struct is filled with info from scene xml
     */
    public SceneInfo getSceneInfo(string scene_name)
    {
        string _xml_name = scene_name + ".xml";
        // Scene files are read from the "XML Files" subfolder under the XML folder path; the name
        // gets ".xml" added.
        sceneXML.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + _xml_name);
        XmlNode _scnene_node = sceneXML.SelectSingleNode("root/scene");

        /// set scene name
        _scene_info._scene_name = _scnene_node.Attributes["n"].Value.ToString();

        /// set diaplay name msg id
        if(_scnene_node.Attributes["display_name"] != null)
        {
            // A display name id of 0 means that no display name was given.
            _scene_info._scene_display_name_id = uint.Parse(_scnene_node.Attributes["display_name"].Value);
        }
        else
        {
            _scene_info._scene_display_name_id = 0;
        }

        /// set scene loaded flag 
        if (_scnene_node.Attributes["is_loaded"] != null)
            {
                // bool.Parse accepts only "True" or "False" (in any case); any other text throws.
                _scene_info._is_loaded = bool.Parse(_scnene_node.Attributes["is_loaded"].Value);
            } 
            else
            {
                _scene_info._is_loaded = false;
            }


        /// set the library textures
        XmlNodeList _library_textures_node = sceneXML.GetElementsByTagName("library");
        // Only the first "library" element in the document is read; any later ones are ignored. A
        // missing element makes [0] fail.
        _scene_info._library = new string[_library_textures_node[0].ChildNodes.Count];
        for (int _library_loop = 0; _library_loop < _library_textures_node[0].ChildNodes.Count; _library_loop++)
        {
            string _name = _library_textures_node[0].ChildNodes[_library_loop].Attributes["n"].Value;
            // Drops the last four characters, which assumes every library name ends in a
            // four-character extension such as ".png". A name shorter than four characters throws.
            _scene_info._library[_library_loop] = _name.Substring(0, _name.Length -4);//remove the extension.
        }

        /// load the scene information
        XmlNodeList _sceneObjectNode = sceneXML.SelectNodes("root/scene/sceneObjects");
        // Every child node of sceneObjects is read as an object, so comments or text nodes inside
        // that element would break the attribute reads.
        _scene_info._scene_objects = new SceneObject[_sceneObjectNode[0].ChildNodes.Count];
        for (int _loop = 0; _loop < _sceneObjectNode[0].ChildNodes.Count; _loop++)
        {
            _scene_info._scene_objects[_loop]._name = _sceneObjectNode[0].ChildNodes[_loop].Attributes["n"].Value.ToString();
            _scene_info._scene_objects[_loop]._display_name_id = uint.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["dn"].Value.ToString());
            _scene_info._scene_objects[_loop]._position = new Vector2(float.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["x"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["y"].Value, CultureInfo.InvariantCulture));
            _scene_info._scene_objects[_loop]._depth = uint.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["d"].Value);

            _scene_info._scene_objects[_loop]._id = uint.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["id"].Value);

            _scene_info._scene_objects[_loop]._rotation = new Vector3(float.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["rx"].Value, CultureInfo.InvariantCulture),
                                                                        float.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["ry"].Value, CultureInfo.InvariantCulture),
                                                                        float.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["rz"].Value, CultureInfo.InvariantCulture));
            _scene_info._scene_objects[_loop]._is_animated = bool.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["isAn"].Value);
            _scene_info._scene_objects[_loop]._loop_animation = bool.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["lpAn"].Value);
            _scene_info._scene_objects[_loop]._is_visible = bool.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["isVs"].Value);
            _scene_info._scene_objects[_loop]._layer = uint.Parse(_sceneObjectNode[0].ChildNodes[_loop].Attributes["layer"].Value);
        }   

        /// load the hidden object information
        XmlNodeList _hiddenObjectNode = sceneXML.SelectNodes("root/scene/hiddenObjects");
        // The array is indexed by child position, and each hidden object's own child nodes are
        // read as its events.
        _scene_info._hidden_objects = new HiddenObjectStruct[_hiddenObjectNode[0].ChildNodes.Count];
        for (int _loop = 0; _loop < _hiddenObjectNode[0].ChildNodes.Count; _loop++)
        {
            _scene_info._hidden_objects[_loop]._name = _hiddenObjectNode[0].ChildNodes[_loop].Attributes["n"].Value.ToString();
            _scene_info._hidden_objects[_loop]._display_name_id = uint.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["dn"].Value.ToString());
            _scene_info._hidden_objects[_loop]._position = new Vector2(float.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["x"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["y"].Value, CultureInfo.InvariantCulture));
            _scene_info._hidden_objects[_loop]._depth = uint.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["d"].Value);

            _scene_info._hidden_objects[_loop]._id = uint.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["id"].Value);

            _scene_info._hidden_objects[_loop]._rotation = new Vector3(float.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["rx"].Value, CultureInfo.InvariantCulture),
                                                                        float.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["ry"].Value, CultureInfo.InvariantCulture),
                                                                        float.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["rz"].Value, CultureInfo.InvariantCulture));
            _scene_info._hidden_objects[_loop]._is_animated = bool.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["isAn"].Value);
            _scene_info._hidden_objects[_loop]._loop_animation = bool.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["lpAn"].Value);
            _scene_info._hidden_objects[_loop]._is_visible = bool.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["isVs"].Value);
            _scene_info._hidden_objects[_loop]._layer = uint.Parse(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["layer"].Value);

            _scene_info._hidden_objects[_loop]._ho_state = _hiddenObjectNode[0].ChildNodes[_loop].Attributes["hst"].Value;

            // set the inventory item name
            if(_hiddenObjectNode[0].ChildNodes[_loop].Attributes["invName"] != null)
            {
                _scene_info._hidden_objects[_loop]._inventory_item_name = _hiddenObjectNode[0].ChildNodes[_loop].Attributes["invName"].Value;
            }
            else
            {
                _scene_info._hidden_objects[_loop]._inventory_item_name = null;
            }

            // Every child of a hidden object is taken as an event element with a "type" attribute.
            _scene_info._hidden_objects[_loop]._event_response_list = new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>();
            XmlNodeList _event_response = _hiddenObjectNode[0].ChildNodes[_loop].ChildNodes;
            for (int eventloop = 0; eventloop < _event_response.Count; eventloop++)
            {
                string _type = _event_response[eventloop].Attributes["type"].Value.ToString();
                XmlNodeList _responses = _event_response[eventloop].ChildNodes;
                List<ResponseObject> _response_object_list = new List<ResponseObject>();

                for (int responseLoop = 0; responseLoop < _responses.Count; responseLoop++)
                {
                    ResponseObject _temp_response_object = new ResponseObject();
                    string _response_id = _responses[responseLoop].Attributes["id"].Value.ToString();
                    // Enum.Parse is case-sensitive here and throws when the id is not a
                    // RESPONSE_ID name.
                    _temp_response_object.id = (GameConstants.RESPONSE_ID)System.Enum.Parse(typeof(GameConstants.RESPONSE_ID), _response_id);
                    _temp_response_object.action = _responses[responseLoop].Attributes["action"].Value.ToString();
                    _response_object_list.Add(_temp_response_object);
                }

                GameConstants.EVENT_ID _event_type_parsed = (GameConstants.EVENT_ID)System.Enum.Parse(typeof(GameConstants.EVENT_ID), _type);
                // Dictionary.Add throws when the same event type appears twice on one object, so
                // each type may appear only once per object.
                _scene_info._hidden_objects[_loop]._event_response_list.Add(_event_type_parsed, _response_object_list);
            }
        }

        /// load the movie object information
        string _movie_object_node_path = "root/scene/movieObjects/object";
        // Movie and button objects are read from fixed paths, so an object is found only when it
        // sits directly under that element.
        _scene_info._movie_objects = getMovieObjects(sceneXML, _movie_object_node_path);

        /// load the button object information
        string _button_object_node_path = "root/scene/buttonObjects/object";
        _scene_info._button_objects = getButtonObjects(sceneXML, _button_object_node_path);        

        /// load the layer information
        XmlNodeList _layer_list_node = sceneXML.GetElementsByTagName("layers");
        _scene_info._layer_list = new LayerStruct[_layer_list_node[0].ChildNodes.Count];
        for (int _loop = 0; _loop < _layer_list_node[0].ChildNodes.Count; _loop++)
        {
            _scene_info._layer_list[_loop]._layer_no = uint.Parse(_layer_list_node[0].ChildNodes[_loop].Attributes["no"].Value);
            _scene_info._layer_list[_loop]._min_depth = uint.Parse(_layer_list_node[0].ChildNodes[_loop].Attributes["min_depth"].Value);
            _scene_info._layer_list[_loop]._max_depth = uint.Parse(_layer_list_node[0].ChildNodes[_loop].Attributes["max_depth"].Value);
            _scene_info._layer_list[_loop]._is_locked = bool.Parse(_layer_list_node[0].ChildNodes[_loop].Attributes["is_locked"].Value);
        }

        // Get the quest info
        _scene_info._quest_list = getQuestListFromScene(sceneXML);

        /// load the dialogue objects
        _scene_info._dialogue_box_list = new List<DilogueBoxStruct>();

        // Each dialogue is looked up by id in the paths below, so dialogue ids must be unique; if
        // two dialogues share an id, both get the objects of both.
        XmlNodeList _dialogue_box_node = sceneXML.SelectNodes("root/scene/dialogues/dialogue");
        foreach (XmlNode _dialogue_node in _dialogue_box_node)
        {
            DilogueBoxStruct _temp_dialogue_object = new DilogueBoxStruct();

            // get the dialogue box id
            _temp_dialogue_object._dialogue_id = uint.Parse(_dialogue_node.Attributes["id"].Value);

            // set the dialogue box scene object list
            string _scene_object_node_path = "root/scene/dialogues/dialogue[@id='" + _temp_dialogue_object._dialogue_id.ToString() + "']/sceneObjects/object";
            _temp_dialogue_object._scene_object_list = getSceneObjects(sceneXML, _scene_object_node_path);

            // set the dialogue hidden object list
            string _hidden_object_node_path = "root/scene/dialogues/dialogue[@id='" + _temp_dialogue_object._dialogue_id.ToString() + "']/hiddenObjects/object";
            _temp_dialogue_object._hidden_object_list = getHiddenObjects(sceneXML, _hidden_object_node_path);

            // set the dialogue button object list
            string _dialogue_button_object_node_path = "root/scene/dialogues/dialogue[@id='" + _temp_dialogue_object._dialogue_id.ToString() + "']/buttonObjects/object";
            _temp_dialogue_object._button_object_list = getButtonObjects(sceneXML, _dialogue_button_object_node_path);

            // set the dialogue movie object list
            string _dialogue_movie_object_node_path = "root/scene/dialogues/dialogue[@id='" + _temp_dialogue_object._dialogue_id.ToString() + "']/movieObjects/object";
            _temp_dialogue_object._movie_object_list = getMovieObjects(sceneXML, _dialogue_movie_object_node_path);

            // add the dialogue box objects to the list
            _scene_info._dialogue_box_list.Add(_temp_dialogue_object);
        }

        // Get the event sound
        _scene_info._sounds._event_sound_list = getEventSoundList(sceneXML);

        // Get the mini game info
        _scene_info._mini_games_list = getMiniGames(sceneXML);

        // Get the animation data info
        _scene_info._animation_data = getAnimationDataList(sceneXML);

        // Get the sound started playing in loop
        _scene_info._sounds_playing_in_loop = getSoundsPlayingInLoopFromScene(sceneXML);

        // Get the animation started playing in loop
        _scene_info._animations_playing_in_loop = getAnimationsPlayingInLoopFromScene(sceneXML);

        // Get the saved scene state
        _scene_info._scene_state = getSceneState(sceneXML);

        // The struct is returned after all sections are read; any parse failure above aborts the
        // whole load.
        return _scene_info;
    }

    /**
     * @brief This method will get all the scene objects from a scene
     * @param scene_name name of the scene
     * @param path xml path for the scene object node     
     * @retval list of scene objects from the scene
     */
    public List<SceneObject> getSceneObjects(string scene_name, string path)
    {
        XmlDocument _scene_object_xml = new XmlDocument();
        string _xml_name = scene_name + ".xml";
        _scene_object_xml.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + _xml_name);

        return getSceneObjects(_scene_object_xml, path);
    }

    /**
     * @brief This overloaded method will get all the scene objects from a given xml document
     * @param scene_xml XmlDocument to get information from
     * @param path xml path for the scene object node 
     * @retval list of scene objects from the given XmlDocument
     */
    public List<SceneObject> getSceneObjects(XmlDocument scene_xml, string path)
    {
        List<SceneObject> _scene_object_list = new List <SceneObject>();

        // An empty result gives an empty list. Every attribute read below is required and throws
        // when it is missing.
        XmlNodeList _scene_object_node_list = scene_xml.SelectNodes(path);
        foreach(XmlNode _scene_object_node in _scene_object_node_list)
        {
            SceneObject _scene_object = new SceneObject();
            _scene_object._name = _scene_object_node.Attributes["n"].Value.ToString();
            _scene_object._display_name_id = uint.Parse(_scene_object_node.Attributes["dn"].Value.ToString());
            _scene_object._position = new Vector2(float.Parse(_scene_object_node.Attributes["x"].Value, CultureInfo.InvariantCulture),
                                                  float.Parse(_scene_object_node.Attributes["y"].Value, CultureInfo.InvariantCulture));
            _scene_object._depth = uint.Parse(_scene_object_node.Attributes["d"].Value);

            _scene_object._id = uint.Parse(_scene_object_node.Attributes["id"].Value);

            _scene_object._rotation = new Vector3(float.Parse(_scene_object_node.Attributes["rx"].Value, CultureInfo.InvariantCulture),
                                                  float.Parse(_scene_object_node.Attributes["ry"].Value, CultureInfo.InvariantCulture),
                                                  float.Parse(_scene_object_node.Attributes["rz"].Value, CultureInfo.InvariantCulture));
            _scene_object._is_animated = bool.Parse(_scene_object_node.Attributes["isAn"].Value);
            _scene_object._loop_animation = bool.Parse(_scene_object_node.Attributes["lpAn"].Value);
            _scene_object._is_visible = bool.Parse(_scene_object_node.Attributes["isVs"].Value);
            _scene_object._layer = uint.Parse(_scene_object_node.Attributes["layer"].Value);
            
            _scene_object_list.Add(_scene_object);
        }

        return _scene_object_list;
    }

    /**
     * @brief This method will get all the hidden objects from a scene
     * @param scene_name name of the scene
     * @param path xml path for the scene object node   
     * @retval list of hidden objects from the scene
     */
    public List<HiddenObjectStruct> getHiddenObjects(string scene_name, string path)
    {
        XmlDocument _scene_object_xml = new XmlDocument();
        _scene_object_xml.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name +".xml");

        return getHiddenObjects(_scene_object_xml, path);
    }

    /*
     * @brief This overloaded method will get all the hidden objects from a given xml document
     * @param scene_xml XmlDoucmnet to ge the hidden object data from
     * @param path xml path for the scene object node   
     * @retval list of hidden objects from the given XmlDocument
     */
    public List<HiddenObjectStruct> getHiddenObjects(XmlDocument scene_xml, string path)
    {
        List<HiddenObjectStruct> _hidden_object_list = new List<HiddenObjectStruct>();

        XmlNodeList _hidden_object_node_list = scene_xml.SelectNodes(path);
        foreach (XmlNode _hidden_object_node in _hidden_object_node_list)
        {
            HiddenObjectStruct _hidden_object = new HiddenObjectStruct();

            _hidden_object._name = _hidden_object_node.Attributes["n"].Value.ToString();
            _hidden_object._display_name_id = uint.Parse(_hidden_object_node.Attributes["dn"].Value.ToString());
            _hidden_object._position = new Vector2(float.Parse(_hidden_object_node.Attributes["x"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hidden_object_node.Attributes["y"].Value, CultureInfo.InvariantCulture));
            _hidden_object._depth = uint.Parse(_hidden_object_node.Attributes["d"].Value);

            _hidden_object._id = uint.Parse(_hidden_object_node.Attributes["id"].Value);
            
            _hidden_object._rotation = new Vector3(float.Parse(_hidden_object_node.Attributes["rx"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hidden_object_node.Attributes["ry"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hidden_object_node.Attributes["rz"].Value, CultureInfo.InvariantCulture));
            _hidden_object._is_animated = bool.Parse(_hidden_object_node.Attributes["isAn"].Value);
            _hidden_object._loop_animation = bool.Parse(_hidden_object_node.Attributes["lpAn"].Value);
            _hidden_object._is_visible = bool.Parse(_hidden_object_node.Attributes["isVs"].Value);
            _hidden_object._layer = uint.Parse(_hidden_object_node.Attributes["layer"].Value);
            _hidden_object._ho_state = _hidden_object_node.Attributes["hst"].Value;            

            // set the inventory item name
            if(_hidden_object_node.Attributes["invName"] != null)
            {
                _hidden_object._inventory_item_name = _hidden_object_node.Attributes["invName"].Value;
            }
            else
            {
                _hidden_object._inventory_item_name = null;
            }

            /// parse the event - response
            _hidden_object._event_response_list = new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>();
            // Events are found again by the object's id, so two objects with the same id under
            // this path would merge their events and then hit a duplicate-key throw.
            XmlNodeList _event_response_node_list = scene_xml.SelectNodes(path + "[@id='"+_hidden_object._id+"']/event");
            foreach(XmlNode _event_node in _event_response_node_list)
            {
                // taking event type
                string _type = _event_node.Attributes["type"].Value.ToString();

                // Responses are chosen by event type. If one object has two events of the same
                // type, both lists are merged here and the second Add throws.
                XmlNodeList _response_node_list = scene_xml.SelectNodes(path + "[@id='" + _hidden_object._id + "']/event[@type='"+_type+"']/response");
                List<ResponseObject> _response_object_list = new List<ResponseObject>();

                foreach (XmlNode _response_node in _response_node_list)
                {
                    ResponseObject _temp_response_object = new ResponseObject();
                    string _response_id = _response_node.Attributes["id"].Value.ToString();
                    _temp_response_object.id = (GameConstants.RESPONSE_ID)System.Enum.Parse(typeof(GameConstants.RESPONSE_ID), _response_id);
                    _temp_response_object.action = _response_node.Attributes["action"].Value.ToString();
                    _response_object_list.Add(_temp_response_object);
                }

                GameConstants.EVENT_ID _event_type_parsed = (GameConstants.EVENT_ID)System.Enum.Parse(typeof(GameConstants.EVENT_ID), _type);
                _hidden_object._event_response_list.Add(_event_type_parsed, _response_object_list);
            }

            _hidden_object_list.Add(_hidden_object);
        }

        return _hidden_object_list;

    }

    /*
     * @brief This method will get all the hidden objects from a scene
     * @param scene_name name of the scene to get the hidden object data from 
     * @retval list of hidden objects from the scene
     */
    public List<HiddenObjectStruct> getHiddenObjectsFromScene(string scene_name)
    {
        sceneXML.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name + ".xml");

        List<HiddenObjectStruct> _hidden_object_list = new List<HiddenObjectStruct>();

        XmlNodeList _hidden_object_node_list = sceneXML.SelectNodes("root/scene/hiddenObjects/object");
        foreach (XmlNode _hidden_object_node in _hidden_object_node_list)
        {
            HiddenObjectStruct _hidden_object = new HiddenObjectStruct();

            _hidden_object._name = _hidden_object_node.Attributes["n"].Value.ToString();
            _hidden_object._display_name_id = uint.Parse(_hidden_object_node.Attributes["dn"].Value.ToString());
            _hidden_object._position = new Vector2(float.Parse(_hidden_object_node.Attributes["x"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hidden_object_node.Attributes["y"].Value, CultureInfo.InvariantCulture));
            _hidden_object._depth = uint.Parse(_hidden_object_node.Attributes["d"].Value);

            _hidden_object._id = uint.Parse(_hidden_object_node.Attributes["id"].Value);            

            _hidden_object._rotation = new Vector3(float.Parse(_hidden_object_node.Attributes["rx"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hidden_object_node.Attributes["ry"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hidden_object_node.Attributes["rz"].Value, CultureInfo.InvariantCulture));
            _hidden_object._is_animated = bool.Parse(_hidden_object_node.Attributes["isAn"].Value);
            _hidden_object._loop_animation = bool.Parse(_hidden_object_node.Attributes["lpAn"].Value);
            _hidden_object._is_visible = bool.Parse(_hidden_object_node.Attributes["isVs"].Value);
            _hidden_object._layer = uint.Parse(_hidden_object_node.Attributes["layer"].Value);

            _hidden_object._ho_state = _hidden_object_node.Attributes["hst"].Value;

            // set the inventory item name
            if(_hidden_object_node.Attributes["invName"] != null)
            {
                _hidden_object._inventory_item_name = _hidden_object_node.Attributes["invName"].Value;
            }
            else
            {
                _hidden_object._inventory_item_name = null;
            }

            _hidden_object_list.Add(_hidden_object);
        }

        // getting the hidden objects from dialogues
        _hidden_object_node_list = sceneXML.SelectNodes("root/scene/dialogues/dialogue/hiddenObjects/object");
        foreach (XmlNode _hidden_object_node in _hidden_object_node_list)
        {
            HiddenObjectStruct _hidden_object = new HiddenObjectStruct();

            _hidden_object._name = _hidden_object_node.Attributes["n"].Value.ToString();
            _hidden_object._display_name_id = uint.Parse(_hidden_object_node.Attributes["dn"].Value.ToString());
            _hidden_object._position = new Vector2(float.Parse(_hidden_object_node.Attributes["x"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hidden_object_node.Attributes["y"].Value, CultureInfo.InvariantCulture));
            _hidden_object._depth = uint.Parse(_hidden_object_node.Attributes["d"].Value);

            _hidden_object._id = uint.Parse(_hidden_object_node.Attributes["id"].Value);            

            _hidden_object._rotation = new Vector3(float.Parse(_hidden_object_node.Attributes["rx"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hidden_object_node.Attributes["ry"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_hidden_object_node.Attributes["rz"].Value, CultureInfo.InvariantCulture));
            _hidden_object._is_animated = bool.Parse(_hidden_object_node.Attributes["isAn"].Value);
            _hidden_object._loop_animation = bool.Parse(_hidden_object_node.Attributes["lpAn"].Value);
            _hidden_object._is_visible = bool.Parse(_hidden_object_node.Attributes["isVs"].Value);
            _hidden_object._layer = uint.Parse(_hidden_object_node.Attributes["layer"].Value);

            _hidden_object._ho_state = _hidden_object_node.Attributes["hst"].Value;

            // set the inventory item name
            if(_hidden_object_node.Attributes["invName"] != null)
            {
                _hidden_object._inventory_item_name = _hidden_object_node.Attributes["invName"].Value;
            }
            else
            {
                _hidden_object._inventory_item_name = null;
            }

            _hidden_object_list.Add(_hidden_object);
        }

        return _hidden_object_list;

    }

    /*
     * @brief This method will get all the movie objects from an scene xml given
     * @param scene_name name of the scene xml to get the movoe object from
     * @param path path in the xml of the movie objects node
     * @retval list of movie objects from  given scene file
     */
    public List<MovieObjectStruct> getMovieObjects(string scene_name, string path)
    {
        XmlDocument _movie_object_xml = new XmlDocument();
        _movie_object_xml.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name + ".xml");
        return getMovieObjects(_movie_object_xml, path);
    }

    /*
     * @brief This method will get all the movie objects from a given Xml document
     * @param scene_xml Xml scene to get the movie objects from
     * @param path path in the xml of the movie objects node
     * @retval list of movie objects from  given Xml scene
     */
    public List<MovieObjectStruct> getMovieObjects(XmlDocument scene_xml, string path)
    {
        List<MovieObjectStruct> _movie_object_list = new List<MovieObjectStruct>();

        XmlNodeList _movie_object_node_list = scene_xml.SelectNodes(path);
        foreach (XmlNode _movie_object_node in _movie_object_node_list)
        {
            MovieObjectStruct _movie_object = new MovieObjectStruct();

            _movie_object._name = _movie_object_node.Attributes["n"].Value.ToString();
            _movie_object._display_name_id = uint.Parse(_movie_object_node.Attributes["dn"].Value.ToString());
            _movie_object._position = new Vector2(float.Parse(_movie_object_node.Attributes["x"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_movie_object_node.Attributes["y"].Value, CultureInfo.InvariantCulture));
            _movie_object._depth = uint.Parse(_movie_object_node.Attributes["d"].Value);

            _movie_object._id = uint.Parse(_movie_object_node.Attributes["id"].Value);

            _movie_object._rotation = new Vector3(float.Parse(_movie_object_node.Attributes["rx"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_movie_object_node.Attributes["ry"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_movie_object_node.Attributes["rz"].Value, CultureInfo.InvariantCulture));
            _movie_object._is_mov = bool.Parse(_movie_object_node.Attributes["isMov"].Value);
            _movie_object._loop_movie = bool.Parse(_movie_object_node.Attributes["lpMov"].Value);
            _movie_object._is_visible = bool.Parse(_movie_object_node.Attributes["isVs"].Value);
            _movie_object._layer = uint.Parse(_movie_object_node.Attributes["layer"].Value);

            // "hst" is optional for movie objects; without it _ho_state keeps its default.
            if(_movie_object_node.Attributes["hst"] != null)
            {
                _movie_object._ho_state = _movie_object_node.Attributes["hst"].Value;
            }            
            /// parse the event - response
            _movie_object._event_response_list = new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>();
            XmlNodeList _event_response_node_list = scene_xml.SelectNodes(path + "[@id='" + _movie_object._id + "']/event");
            foreach (XmlNode _event_node in _event_response_node_list)
            {
                // taking event type
                string _type = _event_node.Attributes["type"].Value.ToString();

                XmlNodeList _response_node_list = scene_xml.SelectNodes(path + "[@id='" + _movie_object._id + "']/event[@type='" + _type + "']/response");
                List<ResponseObject> _response_object_list = new List<ResponseObject>();

                foreach (XmlNode _response_node in _response_node_list)
                {
                    ResponseObject _temp_response_object = new ResponseObject();
                    string _response_id = _response_node.Attributes["id"].Value.ToString();
                    _temp_response_object.id = (GameConstants.RESPONSE_ID)System.Enum.Parse(typeof(GameConstants.RESPONSE_ID), _response_id);

                    // A missing "pauseTime" gives a time of 0; only movie responses read this
                    // attribute.
                    if(_response_node.Attributes["pauseTime"] != null)
                    {
                        _temp_response_object.time = uint.Parse(_response_node.Attributes["pauseTime"].Value.ToString());
                    }
                    else
                    {
                        _temp_response_object.time = 0;
                    }
                    _temp_response_object.action = _response_node.Attributes["action"].Value.ToString();
                    _response_object_list.Add(_temp_response_object);
                }

                GameConstants.EVENT_ID _event_type_parsed = (GameConstants.EVENT_ID)System.Enum.Parse(typeof(GameConstants.EVENT_ID), _type);
                _movie_object._event_response_list.Add(_event_type_parsed, _response_object_list);
            }

            _movie_object_list.Add(_movie_object);
        }

        return _movie_object_list;

    }

    /*
     * @brief This method will get all the button objects from an scene xml given
     * @param scene_name name of the scene xml to get the button objects from
     * @param path path in the xml of the button objects node
     * @retval list of button objects from  given scene file
     */
    public List<ButtonObjectStruct> getButtonObjects(string scene_name, string path)
    {
        XmlDocument _scene_button_object_xml = new XmlDocument();
        _scene_button_object_xml.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name + ".xml");
        return getButtonObjects(_scene_button_object_xml, path);
    }

    /*
     * @brief This method will get all the button objects from a given Xml document
     * @param scene_xml Xml scene to get the button objects from
     * @param path path in the xml of the button objects node
     * @retval list of buttons objects from  given Xml scene
     */
    public List<ButtonObjectStruct> getButtonObjects(XmlDocument scene_xml, string path)
    {
        List<ButtonObjectStruct> _button_object_list = new List<ButtonObjectStruct>();

        XmlNodeList _button_object_node_list = scene_xml.SelectNodes(path);
        foreach (XmlNode _button_object_node in _button_object_node_list)
        {
            ButtonObjectStruct _button_object = new ButtonObjectStruct();

            _button_object._name = _button_object_node.Attributes["n"].Value.ToString();

            // "dn" is optional for buttons and defaults to 0, but "tt" below is required.
            if(_button_object_node.Attributes["dn"] == null)
            {
                _button_object._display_name_id = 0;
            }
            else
            {
                _button_object._display_name_id = uint.Parse(_button_object_node.Attributes["dn"].Value.ToString());
            }
            _button_object._tool_tip_msg_id = uint.Parse(_button_object_node.Attributes["tt"].Value.ToString());            
            _button_object._position = new Vector2(float.Parse(_button_object_node.Attributes["x"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_button_object_node.Attributes["y"].Value, CultureInfo.InvariantCulture));
            _button_object._depth = uint.Parse(_button_object_node.Attributes["d"].Value);

            _button_object._id = uint.Parse(_button_object_node.Attributes["id"].Value);

            _button_object._rotation = new Vector3(float.Parse(_button_object_node.Attributes["rx"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_button_object_node.Attributes["ry"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_button_object_node.Attributes["rz"].Value, CultureInfo.InvariantCulture));

            _button_object._base_position = new Vector2(float.Parse(_button_object_node.Attributes["bx"].Value, CultureInfo.InvariantCulture),
                                                            float.Parse(_button_object_node.Attributes["by"].Value, CultureInfo.InvariantCulture));

            _button_object._button_base_scale = new Vector3(float.Parse(_button_object_node.Attributes["sx"].Value, CultureInfo.InvariantCulture),
                                                    float.Parse(_button_object_node.Attributes["sy"].Value, CultureInfo.InvariantCulture),
                                                    float.Parse(_button_object_node.Attributes["sz"].Value, CultureInfo.InvariantCulture));

            _button_object._is_visible = bool.Parse(_button_object_node.Attributes["isVs"].Value);
            _button_object._layer = uint.Parse(_button_object_node.Attributes["layer"].Value);

            _button_object._ho_state = _button_object_node.Attributes["hst"].Value;

            /// parse the event - response
            _button_object._event_response_list = new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>();
            XmlNodeList _event_response_node_list = scene_xml.SelectNodes(path + "[@id='" + _button_object._id + "']/event");

            foreach (XmlNode _event_node in _event_response_node_list)
            {
                // taking event type
                string _type = _event_node.Attributes["type"].Value.ToString();

                XmlNodeList _response_node_list = scene_xml.SelectNodes(path + "[@id='" + _button_object._id + "']/event[@type='" + _type + "']/response");
                List<ResponseObject> _response_object_list = new List<ResponseObject>();

                foreach (XmlNode _response_node in _response_node_list)
                {
                    ResponseObject _temp_response_object = new ResponseObject();
                    string _response_id = _response_node.Attributes["id"].Value.ToString();
                    _temp_response_object.id = (GameConstants.RESPONSE_ID)System.Enum.Parse(typeof(GameConstants.RESPONSE_ID), _response_id);
                    _temp_response_object.action = _response_node.Attributes["action"].Value.ToString();
                    _response_object_list.Add(_temp_response_object);
                }

                GameConstants.EVENT_ID _event_type_parsed = (GameConstants.EVENT_ID)System.Enum.Parse(typeof(GameConstants.EVENT_ID), _type);
                _button_object._event_response_list.Add(_event_type_parsed, _response_object_list);
            }

            _button_object_list.Add(_button_object);
        }

        return _button_object_list;

    }

    /**
     * @brief This method will get the all the objects in a scene
     * @param scene_name name of the scene
     * @retval list of object from the specified scene
     */
    public List<ObjectStruct> getAllObjectsFromScene(string scene_name)
    {
        sceneXML.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name +".xml");

        List<ObjectStruct> _object_list = new List<ObjectStruct>();

        // "//object" matches object elements at any depth, including those inside dialogues, and
        // each one needs n, id, d and isVs.
        XmlNodeList _object_node_list = sceneXML.SelectNodes("//object");
        foreach (XmlNode _object_node in _object_node_list)
        {
            ObjectStruct _scene_object = new ObjectStruct();
            _scene_object._name = _object_node.Attributes["n"].Value.ToString();
            _scene_object._id = uint.Parse(_object_node.Attributes["id"].Value);
            _scene_object._depth = uint.Parse(_object_node.Attributes["d"].Value);
            _scene_object._is_visible = bool.Parse(_object_node.Attributes["isVs"].Value);
            
            _object_list.Add(_scene_object);
        }   

        return _object_list;

    }


    /**
     * @brief This method will get the all the button objects in a scene
     * @param scene_name name of the scene
     * @retval list of button objects from the specified scene
     */
    public List<ButtonObjectStruct> getAllButtonObjectsFromScene(string scene_name)
    {
        sceneXML.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name +".xml");

        List<ButtonObjectStruct> _object_list = new List<ButtonObjectStruct>();

        // Only id, name, depth and visibility are filled; the other button fields keep their
        // defaults.
        XmlNodeList _object_node_list = sceneXML.SelectNodes("//buttonObjects/object");
        foreach (XmlNode _object_node in _object_node_list)
        {
            ButtonObjectStruct _scene_object = new ButtonObjectStruct();
            _scene_object._name = _object_node.Attributes["n"].Value.ToString();
            _scene_object._id = uint.Parse(_object_node.Attributes["id"].Value);
            _scene_object._depth = uint.Parse(_object_node.Attributes["d"].Value);
            _scene_object._is_visible = bool.Parse(_object_node.Attributes["isVs"].Value);            

            _object_list.Add(_scene_object);
        }   

        return _object_list;

    }

    /**
     * @brief This method will get the all the quests in a scene from the given scene name
     * @param scene_name name of the scene
     * @retval list of quests from the specified scene
     */
    public List<QuestStruct> getQuestListFromScene(string scene_name)
    {
        XmlDocument _xml_doc = new XmlDocument();
        _xml_doc.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name +".xml");

        return getQuestListFromScene(_xml_doc);
    }

    /**
     * @brief This overloaded method will get all the quest in a scene from the given XML document (for prefetch)
     * @param xml_doc XML document to get the quest data
     * @retval list of quests from the specified scene
     */
    public List<QuestStruct> getQuestListFromScene(XmlDocument xml_doc)
    {
        return getQuestList(xml_doc, "root/scene/quests/quest");
    }

    /**
     * @brief This method will get all the the started quests from questInfo.xml 
     * @retval list of quests 
     */
    public List<QuestStruct> getStartedQuestList()
    {
        XmlDocument _xml_doc = new XmlDocument();
        string _path = null;
        _path = FileIO.getGameDataFolderPath() + "/Game Data/questInfo.xml";
        _xml_doc.Load(_path);

        return getQuestList(_xml_doc, "root/scene/quests/quest");
    }

    /**
     * @brief This method will get the quest id of the current quest from gameData.xml
     * @retval current quest from gameData.xml
     * */
    public QuestStruct getCurrentQuest()
    {
        XmlDocument _xml_doc = new XmlDocument();
        string _path = null;
        _path = FileIO.getGameDataFolderPath() + "/Game Data/gameData.xml";
        _xml_doc.Load(_path);

        // gameData.xml holds at most one meaningful current quest; only the first match is used.
        List<QuestStruct> _quests = getQuestList(_xml_doc, "root/currentQuest/quest");

        QuestStruct _quest = new QuestStruct();

        // When there is no quest, a default QuestStruct is returned instead of null.
        if (_quests.Count > 0) 
        {
            _quest = _quests [0];        
        }

        return _quest;
    }

    /**
     * @brief This method will get the current background sound from gameData.xml
     * @retval current background sound from gameData.xml
     * */
    public string getCurrentBgSound()
    {
        XmlDocument _xml_doc = new XmlDocument();
        string _path = null;
        _path = FileIO.getGameDataFolderPath() + "/Game Data/gameData.xml";
        _xml_doc.Load(_path);

        string _current_bg_sound = null;
        // Throws when currentBgSound is missing, because InnerText is read from a null node.
        _current_bg_sound = _xml_doc.SelectSingleNode("root/currentBgSound").InnerText;
        return _current_bg_sound;  
    }

    /**
     * @brief This overloaded method will return the list of quests started given the quest node path
     * @param xml_doc XML document to load quest data from
     * @param quest_node_path xml path to the node to get the quest from
     * @retval list of quests given from the specified path
     */
    public List<QuestStruct> getQuestList(XmlDocument xml_doc, string quest_node_path)
    {
        XmlDocument quest_xml = xml_doc;

        List<QuestStruct> _quest_list = new List<QuestStruct>();

        XmlNodeList _quest_quest_list_node = quest_xml.SelectNodes(quest_node_path);

        foreach(XmlNode _quest_node in _quest_quest_list_node)
        {
            QuestStruct _quest = new QuestStruct();
            
            _quest._quest_id = uint.Parse(_quest_node.Attributes["id"].Value);
            _quest._next_quest_id = uint.Parse(_quest_node.Attributes["next_quest"].Value);

            _quest._quest_type = (GameConstants.QUEST_TYPE)System.Enum.Parse(typeof(GameConstants.QUEST_TYPE), _quest_node.Attributes["type"].Value);
            _quest._current_state = (GameConstants.QUEST_STATE)System.Enum.Parse(typeof(GameConstants.QUEST_STATE), _quest_node.Attributes["state"].Value);

            _quest._quest_item_id_list = new List<uint>();
            _quest._found_item_id_list = new List<uint>();
            _quest._quest_reward_id_list = new List<uint>();
            _quest._retain_item_id_list = new List<uint>();

            // Quest items are found by quest id under the same path, so quest ids must be unique
            // within that path.
            string _xml_path = quest_node_path + "[@id='" + _quest._quest_id.ToString() + "']/quest_item";
            XmlNodeList _quest_item_list = quest_xml.SelectNodes(_xml_path);
            foreach(XmlNode _quest_item in _quest_item_list)
            {
                _quest._quest_item_id_list.Add(uint.Parse(_quest_item.Attributes["id"].Value));

                // A missing "is_found" counts as not found; when present it must be a valid bool.
                if(_quest_item.Attributes["is_found"] != null && bool.Parse(_quest_item.Attributes["is_found"].Value))
                {
                    _quest._found_item_id_list.Add(uint.Parse(_quest_item.Attributes["id"].Value));
                }
            }

            _xml_path = quest_node_path + "[@id='" + _quest._quest_id.ToString() + "']/rewards/reward_item";
            XmlNodeList _quest_reward_list = quest_xml.SelectNodes(_xml_path);
            foreach(XmlNode _reward in _quest_reward_list)
            {
                _quest._quest_reward_id_list.Add(uint.Parse(_reward.Attributes["id"].Value));
            }

            // Retain items and the base object are read only for COMPLETE_OBJECT quests; other
            // types get an empty retain list and a base of 0.
            if(_quest._quest_type == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
            {
                _xml_path = quest_node_path + "[@id='" + _quest._quest_id.ToString() + "']/retainItems/retain_item";
                XmlNodeList _retain_item_node_list = quest_xml.SelectNodes(_xml_path);
                foreach(XmlNode _retain_item_node in _retain_item_node_list)
                {
                     _quest._retain_item_id_list.Add(uint.Parse(_retain_item_node.Attributes["id"].Value));
                }
            }

            _quest._quest_event_response_list = new Dictionary<GameConstants.QUEST_EVENT_ID, List<ResponseObject>>();
            _xml_path = quest_node_path + "[@id='" + _quest._quest_id.ToString() + "']/questEvent";
            XmlNodeList _quest_event_list = quest_xml.SelectNodes(_xml_path);
            for (int eventloop = 0; eventloop < _quest_event_list.Count; eventloop++)
            {
                string _type = _quest_event_list[eventloop].Attributes["type"].Value.ToString();
                XmlNodeList _responses = _quest_event_list[eventloop].ChildNodes;
                List<ResponseObject> _response_object_list = new List<ResponseObject>();

                for (int responseLoop = 0; responseLoop < _responses.Count; responseLoop++)
                {
                    ResponseObject _temp_response_object = new ResponseObject();
                    string _response_id = _responses[responseLoop].Attributes["id"].Value.ToString();
                    _temp_response_object.id = (GameConstants.RESPONSE_ID)System.Enum.Parse(typeof(GameConstants.RESPONSE_ID), _response_id);
                    _temp_response_object.action = _responses[responseLoop].Attributes["action"].Value.ToString();
                    _response_object_list.Add(_temp_response_object);
                }

                GameConstants.QUEST_EVENT_ID _event_type_parsed = (GameConstants.QUEST_EVENT_ID)System.Enum.Parse(typeof(GameConstants.QUEST_EVENT_ID), _type);
                // Each questEvent type may appear only once per quest, because Add throws on a
                // duplicate.
                _quest._quest_event_response_list.Add(_event_type_parsed, _response_object_list);
            }

            if(_quest._quest_type == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
            {
                _xml_path = quest_node_path + "[@id='" + _quest._quest_id.ToString() + "']/completeObjectBase";
                // A COMPLETE_OBJECT quest must have a completeObjectBase node, or the attribute
                // read throws.
                XmlNode _base_object_node = quest_xml.SelectSingleNode(_xml_path);
                _quest._complete_object_base = uint.Parse(_base_object_node.Attributes["id"].Value);                
            }
            else
            {
                _quest._complete_object_base = 0;
            }

            // set the hint structure
            _quest._quest_hint_list = new Dictionary<GameConstants.QUEST_STATE, List<QuestHint>>();
            XmlNodeList _quest_hint_list_node = quest_xml.SelectNodes(quest_node_path + "[@id='" + _quest._quest_id.ToString() +"']/hints/hint");
            // SelectNodes returns an empty list rather than null when nothing matches, so the loop
            // just runs zero times.
            if(_quest_hint_list_node != null)
            {
                foreach(XmlNode _hint_node in _quest_hint_list_node)
                {
                    // get the state
                    string _state = _hint_node.Attributes["st"].Value.ToString();
                    List<QuestHint> _quest_hint_node_list = new List<QuestHint>();

                    // PROGRESS hints are kept per quest item: each quest_item child can hold one
                    // attribute per HINT_TYPE name. Other states hold the hint attributes on the
                    // hint node itself.
                    if(_state == "PROGRESS")
                    {
                        foreach(XmlNode _quest_item_hint_node in _hint_node.ChildNodes)
                        {
                            if(_quest_item_hint_node.Name == "quest_item")
                            {
                                // Get a list of all the enum values and iterate through them.
                                foreach (GameConstants.HINT_TYPE _hint_type in System.Enum.GetValues(typeof(GameConstants.HINT_TYPE)))
                                {
                                    XmlAttribute _quest_item_attribute = _quest_item_hint_node.Attributes[_hint_type.ToString()];
                                    if(_quest_item_attribute != null)
                                    {
                                        QuestHint _quest_hint = new QuestHint();
                                        _quest_hint.hint_type = _hint_type;
                                        _quest_hint.hint = _quest_item_attribute.Value;
                                        _quest_hint.quest_item_id = uint.Parse(_quest_item_hint_node.Attributes["id"].Value);

                                        _quest_hint_node_list.Add(_quest_hint);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {                                    
                        // Get a list of all the enum values and iterate through them.
                        foreach (GameConstants.HINT_TYPE _hint_type in System.Enum.GetValues(typeof(GameConstants.HINT_TYPE)))
                        {
                            XmlAttribute _quest_hint_attribute = _hint_node.Attributes[_hint_type.ToString()];
                            if(_quest_hint_attribute != null)
                            {
                                QuestHint _quest_hint = new QuestHint();
                                _quest_hint.hint_type = _hint_type;
                                _quest_hint.hint = _quest_hint_attribute.Value;
                                _quest_hint.quest_item_id = 0; // for normal and other quest type

                                _quest_hint_node_list.Add(_quest_hint);
                            }
                        }
                    }                

                    GameConstants.QUEST_STATE _quest_state_parsed = (GameConstants.QUEST_STATE)System.Enum.Parse(typeof(GameConstants.QUEST_STATE), _state);
                    // Each state may have only one hint node per quest, because Add throws on a
                    // duplicate state.
                    _quest._quest_hint_list.Add(_quest_state_parsed, _quest_hint_node_list);
                }
            }

            _quest_list.Add(_quest);
        }

		return _quest_list;
	}

    /**
     * @brief This method will get the list of animation data from specified scene
     * @param scene_name  name of the scene
     * @retval list with the specified animation data
     */
    public List<AnimationDataStruct> getAnimationDataList(string scene_name)
    {
        XmlDocument _xml_doc = new XmlDocument();
        _xml_doc.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name +".xml");        
        return getAnimationDataList(_xml_doc);

    }

    /**
     * @brief This method will get the list of animation data from a given xml document
     * @param scene_xml XmlDocument to get the animation data from
     * @retval list of animation data from given XmlDocument
     */
    public List<AnimationDataStruct> getAnimationDataList(XmlDocument scene_xml)
    {
        List<AnimationDataStruct> _animation_data_list = new List<AnimationDataStruct>();

        XmlNodeList _animation_data_node_list = scene_xml.SelectNodes("root/scene/animationData/animationObject");

        foreach(XmlNode _animation_data_node in _animation_data_node_list)
        {
            AnimationDataStruct _animation_data = new AnimationDataStruct();

            _animation_data._base_sprite_id = uint.Parse(_animation_data_node.Attributes["id"].Value);

            // Frames are chosen by the base sprite id, so duplicate animationObject ids would pool
            // their frames.
            XmlNodeList _frame_node_list = scene_xml.SelectNodes("root/scene/animationData/animationObject[@id='"+_animation_data._base_sprite_id+"']/frame");

            List<frameStruct> _frame_list_data = new List<frameStruct>();

            foreach (XmlNode _frame_node in _frame_node_list)
            {
                frameStruct _frame_data = new frameStruct();

                _frame_data._position = new Vector3(float.Parse(_frame_node.Attributes["x"].Value, CultureInfo.InvariantCulture),
                                                  float.Parse(_frame_node.Attributes["y"].Value, CultureInfo.InvariantCulture), 
                                                  float.Parse(_frame_node.Attributes["z"].Value, CultureInfo.InvariantCulture));

                _frame_data._rotation = new Vector3(float.Parse(_frame_node.Attributes["rx"].Value, CultureInfo.InvariantCulture),
                                                  float.Parse(_frame_node.Attributes["ry"].Value, CultureInfo.InvariantCulture), 
                                                  float.Parse(_frame_node.Attributes["rz"].Value, CultureInfo.InvariantCulture));

                _frame_data._scale = new Vector3(float.Parse(_frame_node.Attributes["sx"].Value, CultureInfo.InvariantCulture),
                                                  float.Parse(_frame_node.Attributes["sy"].Value, CultureInfo.InvariantCulture), 
                                                  float.Parse(_frame_node.Attributes["sz"].Value, CultureInfo.InvariantCulture));
                _frame_list_data.Add(_frame_data);
            }

            _animation_data._frame_list_data = _frame_list_data;
            _animation_data_list.Add(_animation_data);

        }

        return _animation_data_list;
    }
    /**
     * @brief This method will get the list of display names with image name from the specified language
     * @param xml_name name of the language xml file to get the display names and ids
     * @retval list of list of display names with image names
     */
    public List<DisplayNameStruct> getDiaplayNameList(string xml_name)
    {
        // Stores the language manager in the field; the other text readers make a local one per
        // call.
        _language_manager = new LanguageManager();

        XmlDocument _xml_doc = new XmlDocument();
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + xml_name;
        // Localized texts come from Resources under "Texts/<language folder>/"; a missing asset
        // gives null and .text throws.
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);

        List<DisplayNameStruct> _display_name_list = new List<DisplayNameStruct>();
        XmlNodeList _display_name_node_list = _xml_doc.SelectNodes("root/hoNames/ho");
        foreach (XmlNode _display_name_node in _display_name_node_list)
        {
            DisplayNameStruct _object = new DisplayNameStruct();
            _object._id = uint.Parse(_display_name_node.Attributes["id"].Value);
            _object._display_name = _display_name_node.Attributes["n"].Value;
            _display_name_list.Add(_object);
        }
        return _display_name_list;
    }

    /**
     * @brief This method will get the display name for the given id
     * @param id id of the display name
     * @retval display name for the given id
     */
    public string getDiaplayNameById(uint id)
    {
        LanguageManager _language_manager = new LanguageManager ();
        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = "HONameList";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);		

        // Returns null when the id is not in HONameList.
        XmlNode _display_name_node = _xml_doc.SelectSingleNode("root/hoNames/ho[@id='"+id+"']");
        string _display_name = null;

        if(_display_name_node != null)
        {
            _display_name = _display_name_node.Attributes["n"].Value;
        }

        return _display_name;
    }

    /**
     * @brief This method will get the list of display dictionary in the specified language
     * @param xml_name name of the language xml file to get the display names and ids
     * @retval returns the display id as key and display name as the value with string data type
     */
    public Dictionary<uint, string> getDisplayIdNameDictionary(string xml_name)
    {
        LanguageManager _language_manager = new LanguageManager();

        XmlDocument _xml_doc = new XmlDocument();
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + xml_name;
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);

        Dictionary<uint, string> _display_name_dictionary = new Dictionary<uint, string>();
        XmlNodeList _display_name_node_list = _xml_doc.SelectNodes("root/hoNames/ho");
        
        foreach(XmlNode _display_name_node in _display_name_node_list)
        {
            uint id = uint.Parse(_display_name_node.Attributes["id"].Value);
            string name = _display_name_node.Attributes["n"].Value;

            // Throws on a duplicate id in the names file.
            _display_name_dictionary.Add(id, name);
        }

        return _display_name_dictionary;
    }

    /**
    * @brief This method will get the list of hint name in the specified language
    * @param xml_name name of the language xml file to get the hint names and ids
    * @retval list of list of hint names with ids
    */
    public List<HintStruct> getHintNameList(string xml_name)
    {
        LanguageManager _language_manager = new LanguageManager();

        XmlDocument _xml_doc = new XmlDocument();
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + xml_name;
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);

        List<HintStruct> _hint_name_list = new List<HintStruct>();
        XmlNodeList _hint_name_node_list = _xml_doc.SelectNodes("root/hints/hint");
        foreach (XmlNode _hint_name_node in _hint_name_node_list)
        {
            HintStruct _hint_object = new HintStruct();
            _hint_object._id = uint.Parse(_hint_name_node.Attributes["id"].Value);
            _hint_object._hint = _hint_name_node.Attributes["n"].Value;
            _hint_name_list.Add(_hint_object);
        }
        return _hint_name_list;
    }

    /**
     * @brief This method will get the quest hint messgae for the given id
     * @param id id of the hint
     * @retval hint message given the id
     */
    public string getHintMessageById(uint id)
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = "Hints";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);		

        XmlNode _hint_name_node = _xml_doc.SelectSingleNode("root/hints/hint[@id='"+id+"']");
        string _hint = null;
        if(_hint_name_node != null)
        {
            _hint = _hint_name_node.Attributes["n"].Value;
        }
        else
        {
            Debug.Log("There is no message with this id in Hints.xml check that file!");
        }
        return _hint;
    }

    /**
    * @brief This method will get the list of tool tip messages in the specified language
    * @param xml_name name of the language xml file to get the display names and ids
    * @retval list of list of message ids with tooltip messages
    */
    public List<ToolTipMessageStruct> getToolTipMessageList(string xml_name)
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + xml_name;
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);

        List<ToolTipMessageStruct> _tool_tip_msg_list = new List<ToolTipMessageStruct>();
        XmlNodeList _tool_tip_msg_node_list = _xml_doc.SelectNodes("root/toolTips/tt");
        foreach (XmlNode _tool_tip_msg_name_node in _tool_tip_msg_node_list)
        {
            ToolTipMessageStruct _temp_message_object = new ToolTipMessageStruct();
            _temp_message_object._id = uint.Parse(_tool_tip_msg_name_node.Attributes["id"].Value);
            _temp_message_object._tol_tip_msg = _tool_tip_msg_name_node.Attributes["n"].Value;
            _tool_tip_msg_list.Add(_temp_message_object);
        }
        return _tool_tip_msg_list;
    }

    /**
     * @brief This method will get the tool tip messgae for the given id
     * @param id id of the tooltip message
     * @retval tool tip message given the id
     */
    public string getToolTipMessageById(uint id)
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = "ToolTipList";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);		

        XmlNode _tool_tip_msg_node = _xml_doc.SelectSingleNode("root/toolTips/tt[@id='"+id+"']");
        // Unlike the other lookups, an unknown id throws here because the node is null.
        string _tool_tip_msg = _tool_tip_msg_node.Attributes["n"].Value;

        return _tool_tip_msg;
    }

    /**
    * @brief This method will get the list of scene name in the specified language
    * @retval list of scene name with ids
    */
    public List<SceneNameStruct> getSceneNameList()
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = "SceneNameList";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);
        
        List<SceneNameStruct> _scene_name_list = new List<SceneNameStruct>();
        XmlNodeList _scene_name_node_list = _xml_doc.SelectNodes("root/sceneNames/sceneName");
        foreach (XmlNode _scene_name_node in _scene_name_node_list)
        {
            SceneNameStruct _object = new SceneNameStruct();
            _object._id = uint.Parse(_scene_name_node.Attributes["id"].Value);
            _object._scene_name = _scene_name_node.Attributes["n"].Value;
            _scene_name_list.Add(_object);
        }
        return _scene_name_list;
    }

    /**
     * @brief This method will get the scene name for the given id
     * @param id id of the scene name
     * @retval scene name given the id
     */
    public string getSceneNameById(uint id)
    {
			LanguageManager _language_manager = new LanguageManager ();
			XmlDocument _xml_doc = new XmlDocument ();
			string _xml_name = "SceneNameList";
			string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
			TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
			_xml_doc.LoadXml(_text_asset.text);

			XmlNode _scene_name_node = _xml_doc.SelectSingleNode ("root/sceneNames/sceneName[@id='" + id + "']");
			string _scene_name = null;

			// Returns null when either the node or its "n" attribute is missing.
			if ((_scene_name_node != null) && (_scene_name_node.Attributes ["n"] != null)) {
				_scene_name = _scene_name_node.Attributes ["n"].Value;
			}
		
        return _scene_name;
    }

    /**
     * @brief This method will get the event sound dictionary from given scene
     * @param scene_name name of the scene
     * @retval returns the EVENT_ID as key and sound name as the value with string data type
     */
    public Dictionary<GameConstants.EVENT_ID, string > getEventSoundList(string scene_name)
    {
        XmlDocument _sound_scene_xml = new XmlDocument();
        _sound_scene_xml.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name +".xml");

        return getEventSoundList(_sound_scene_xml);
    }

    /**
     * @brief This overloaded method will get the event sound dictionary from the specified scene xml
     * @param _sound_scene_xml scene xml to get the event sounds from
     * @retval returns a dictionary with evert id as key and sound name as value from specified scene xml
     */
    public Dictionary<GameConstants.EVENT_ID, string > getEventSoundList(XmlDocument _sound_scene_xml)
    {
        Dictionary<GameConstants.EVENT_ID, string > _event_sound_list = new Dictionary<GameConstants.EVENT_ID, string>();

        XmlNodeList _event_sound_node_list = _sound_scene_xml.SelectNodes("root/scene/sounds/eventSounds/sound");
        foreach(XmlNode _event_sound_node in _event_sound_node_list)
        {
            GameConstants.EVENT_ID _type_parsed = (GameConstants.EVENT_ID)System.Enum.Parse(typeof(GameConstants.EVENT_ID), _event_sound_node.Attributes["etype"].Value);
            string _event_sound = _event_sound_node.Attributes["snd"].Value.ToString();

            // Each event type may map to one sound only; a duplicate etype throws.
            _event_sound_list.Add(_type_parsed, _event_sound);
        }

        return _event_sound_list;
    }

    /*
     * @brief This method will get all the mini games from the xml file
     * @param scene_name name of the scene Xml file to take the mini games from
     * @retval list of mini games
     */
    public List<MiniGameStruct> getMiniGames(string scene_name)
    {
        XmlDocument _xml_doc = new XmlDocument();
        _xml_doc.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + scene_name +".xml");
        return getMiniGames(_xml_doc);
    }

    /*
     * @brief This overloaded method will get all the mini games from the a given xml file
     * @param scene_xml Xml scene file to take the mini games data from
     * @retval list of mini games
     */
    public List<MiniGameStruct> getMiniGames(XmlDocument scene_xml)
    {
        List<MiniGameStruct> _mini_game_list = new List<MiniGameStruct>();
        string _path = "root/scene/miniGames/miniGame";
        XmlNodeList _mini_game_node_list = scene_xml.SelectNodes(_path);
        foreach(XmlNode _mini_game_node in _mini_game_node_list)
        {
            MiniGameStruct _mini_game = new MiniGameStruct();
            _mini_game._name = _mini_game_node.Attributes["n"].Value.ToString();
            _mini_game._id = uint.Parse(_mini_game_node.Attributes["id"].Value);

            /// parse the event - response
            _mini_game._event_response_list = new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>();
            XmlNodeList _event_response_node_list = scene_xml.SelectNodes(_path + "[@id='" + _mini_game._id + "']/event");

            foreach (XmlNode _event_node in _event_response_node_list)
            {
                // taking event type
                string _type = _event_node.Attributes["type"].Value.ToString();

                XmlNodeList _response_node_list = scene_xml.SelectNodes(_path + "[@id='" + _mini_game._id + "']/event[@type='" + _type + "']/response");
                List<ResponseObject> _response_object_list = new List<ResponseObject>();

                foreach (XmlNode _response_node in _response_node_list)
                {
                    ResponseObject _temp_response_object = new ResponseObject();
                    string _response_id = _response_node.Attributes["id"].Value.ToString();
                    _temp_response_object.id = (GameConstants.RESPONSE_ID)System.Enum.Parse(typeof(GameConstants.RESPONSE_ID), _response_id);
                    _temp_response_object.action = _response_node.Attributes["action"].Value.ToString();
                    _response_object_list.Add(_temp_response_object);
                }

                GameConstants.EVENT_ID _event_type_parsed = (GameConstants.EVENT_ID)System.Enum.Parse(typeof(GameConstants.EVENT_ID), _type);
                _mini_game._event_response_list.Add(_event_type_parsed, _response_object_list);
            }

            _mini_game_list.Add(_mini_game);

        }

        return _mini_game_list;
    }

    /**
     * @brief This method will get the command queue from the xml file
     * @retval queue of commands from the command.xml file
     */
    public Queue getCommandQueue()
    {
        XmlDocument _xml_doc = new XmlDocument();
        _xml_doc.Load(FileIO.getGameDataFolderPath() + "/Game Data/commands.xml");

        Queue _command_queue = new Queue();
        XmlNodeList _command_node_list = _xml_doc.SelectNodes("root/commands/command");

        foreach(XmlNode _command_node in _command_node_list)
        {
            GameConstants.RESPONSE_ID _response_id = (GameConstants.RESPONSE_ID)System.Enum.Parse(typeof(GameConstants.RESPONSE_ID), _command_node.Attributes["id"].Value);
            string _action = _command_node.Attributes["action"].Value;
            // Commands from file carry a false flag and no movie info.
            Command _command = new Command(_response_id, _action, false, null); /// setting movie info to null for e time and other commands
            
            _command_queue.Enqueue(_command);
        }

        return _command_queue;
    }

    /**
     * @brief This method will get all the inventory items from the xml file
     * @retval inventory list with the list of inventory items
     */
    public List<InventoryItem> getInventoryList()
    {
        XmlDocument _xml_doc = new XmlDocument();
        _xml_doc.Load(FileIO.getGameDataFolderPath() + "/Game Data/inventory.xml");

        List<InventoryItem> _inventory_list = new List<InventoryItem>();
        XmlNodeList _inventory_item_node_list = _xml_doc.SelectNodes("inventory/inventoryItem");

        foreach(XmlNode _inventory_item_node in _inventory_item_node_list)
        {
            uint _id = System.UInt32.Parse(_inventory_item_node.Attributes["id"].Value.ToString());
            string _name = _inventory_item_node.Attributes["name"].Value.ToString();
            string _texture_name = _inventory_item_node.Attributes["texName"].Value.ToString();
            string _display_name = null;
            if(_inventory_item_node.Attributes["disName"] != null)
            {
                _display_name = _inventory_item_node.Attributes["disName"].Value.ToString();
            }
            // first get the texture2D from the inventory elements folder.
            if(_texture_name.Substring(_texture_name.Length - 4, 4) == ".png")
            {
                _texture_name = _texture_name.Substring(0, _texture_name.Length -4);
            }
            // Looks in "Inventory Icons" first and falls back to "Sprites". An item whose texture
            // is found in neither folder is logged and left out of the returned list.
            Texture _texture = (Texture)Resources.Load("Inventory Icons/" + _texture_name, typeof(Texture));
            if(_texture == null)
            {
                _texture = (Texture)Resources.Load("Sprites/"+ _texture_name, typeof(Texture));
            }
            if(_texture != null)
            {
                // Every item starts at the same fixed position (512, 384, 0).
                InventoryItem _inventory_item = new InventoryItem(_id, _name, _texture, _display_name, new Vector3(512, 384, 0));
                _inventory_list.Add(_inventory_item);
            }
            else
            {
                Debug.Log("There is no item in inventory icon folder with this name : " + _texture_name);
            }
        }

        return _inventory_list;
    }

    /**
     * @brief This method will the profile of current user
     * @retval user profile in the profile.xml file
     */
    public Profile getCurrentProfile()
    {
        /// get the profiles.xml
        XmlDocument _xml_doc = new XmlDocument();
        _xml_doc.Load(FileIO.getProfilesFolderPath() + "/Profiles/profiles.xml");
        XmlNode _profile_node = _xml_doc.SelectSingleNode("profiles/currentProfile");        
        string _user_name = _profile_node.InnerText.ToString();
        Profile _profile = getUserProfile( _user_name);
        return _profile;
    }

    /**
     * @brief This method will get the profile with user name in profiles.xml
     * @param user_name user name of the profile
     * @retval user profile with the given user name
     */
    private Profile getUserProfile(string user_name)
    {
        /// get the profiles.xml
        XmlDocument _xml_doc = new XmlDocument();
        _xml_doc.Load(FileIO.getProfilesFolderPath() + "/Profiles/profiles.xml");

        Profile _profile = new Profile();

        /// get the profile node with the given user name, compared as text, not put into the query
        XmlNode _profile_node = null;
        foreach (XmlNode _node in _xml_doc.SelectNodes("profiles/profile[@n]"))
        {
            if (_node.Attributes["n"].Value == user_name)
            {
                _profile_node = _node;
                break;
            }
        }
        if(_profile_node != null)
        {
            _profile.setUserName(user_name);
            _profile.setCurrentScene(_profile_node.Attributes["currentScene"].Value);
            _profile.setMusicVolume(float.Parse(_profile_node.Attributes["music"].Value, CultureInfo.InvariantCulture));
            _profile.setSfxVolume(float.Parse(_profile_node.Attributes["sfx"].Value, CultureInfo.InvariantCulture));
            _profile.setScreenType((GameConstants.SCREEN_MODE) System.Enum.Parse(typeof(GameConstants.SCREEN_MODE), _profile_node.Attributes["screenMode"].Value));
            _profile.setDifficulty((GameConstants.DIFFICULTY) System.Enum.Parse(typeof(GameConstants.DIFFICULTY), _profile_node.Attributes["difficulty"].Value));
            _profile.setIsTutorialOn(bool.Parse(_profile_node.Attributes["isTutorialOn"].Value));
            _profile.setIsGameCompleted(bool.Parse(_profile_node.Attributes["isGameCompleted"].Value));
        }
        else
        {
            Debug.Log("profile node with the given user name not found!");
            // Returns null when no profile matches; getProfileList can then contain nulls only if
            // names go missing between its two loads.
            _profile = null;
        }

        return _profile;
    }

    /**
     * @brief This method will get all the user name in the profile.xml
     * @retval list of profiles in the profile.xml
     */
    public List<Profile> getProfileList()
    {
        /// get the profiles.xml
        XmlDocument _xml_doc = new XmlDocument();
        _xml_doc.Load(FileIO.getProfilesFolderPath() + "/Profiles/profiles.xml");
        XmlNodeList _profile_node_list = _xml_doc.SelectNodes("profiles/profile");
        List<Profile> _profile_list = new List<Profile>();
        foreach(XmlNode _profile_node in _profile_node_list)
        {
            Profile _profile = getUserProfile(_profile_node.Attributes["n"].Value);
            _profile_list.Add(_profile);
        }

        return _profile_list;

    }
    
    /**
     * @brief This method will get all the mini games in the miniGame.xml
     * @retval list of mini game from miniGame.xml
     */
    public List<MiniGame> getMiniGameList()
    {
        LanguageManager _language_manager = new LanguageManager();

        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = "miniGames";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);

        List<MiniGame> _mini_game_list = new List<MiniGame>();
        XmlNodeList _mini_game_node_list = _xml_doc.SelectNodes("miniGames/miniGame");

        foreach(XmlNode _mini_game_node in _mini_game_node_list)
        {
            uint _id = uint.Parse(_mini_game_node.Attributes["id"].Value.ToString());
            string _name = _mini_game_node.Attributes["n"].Value.ToString();
            MiniGame _mini_game = new MiniGame(_id, _name);
            _mini_game_list.Add(_mini_game);
        }

        return _mini_game_list;
    }

    /**
     * @brief This method will get all the mini game infomration with the given id in miniGame.xml
     * @param id id of the mini game
     * @retval mini game information in miniGame.xml
     */
    public MiniGame getMiniGameById(uint id)
    {
        LanguageManager _language_manager = new LanguageManager();

        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = "miniGames";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load (_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);

        XmlNode _mini_game_node = _xml_doc.SelectSingleNode("miniGames/miniGame[@id='"+ id +"']");
        // An unknown id throws.
        string _name = _mini_game_node.Attributes["n"].Value.ToString();

        MiniGame _mini_game = new MiniGame(id, _name);

        return _mini_game;
    }

    /**
     * @brief This method will get the hint for the given mini game
     * @param mini_game_name name of the mini game
     * @retval returns the hint of the given mini game name
     */
    public string getMiniGameHint(string mini_game_name)
    {
        LanguageManager _language_manager = new LanguageManager();

        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = "miniGames";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);

        XmlNode _mini_game_node = _xml_doc.SelectSingleNode("miniGames/miniGame[@n='"+ mini_game_name +"']");

        string _hint = null;
        if(_mini_game_node != null)
        {
            _hint = _mini_game_node.InnerText.ToString();
        }
        return _hint;
    }

    /**
     * @brief This method will get all the coins and their info from the coinsInfo.xml
     * @retval coin list with all the coins in the xml
     */
    public List<Coin> getCoinList()
    {
        LanguageManager _language_manager = new LanguageManager();

        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = "coinsInfo";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);

        XmlNodeList _coin_node_list = _xml_doc.SelectNodes("root/copperPlate/coin");
        List<Coin> _coin_list = new List<Coin>();

        foreach(XmlNode _coin_node in _coin_node_list)
        {
            Coin _coin = new Coin();
            _coin._id = uint.Parse(_coin_node.Attributes["id"].Value);
            _coin._name = _coin_node.Attributes["n"].Value;
            _coin_list.Add(_coin);
        }

        return _coin_list;
    }

    /**
     * @brief This method will return the deity name with the given id from the coinInfo.xml
     * @retval deity name of the found coin
     */
    public string getDeityNameFromId(uint coin_id)
    {
        LanguageManager _language_manager = new LanguageManager();

        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = "coinsInfo";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);

        string _deity_name = null;
        XmlNode _copperplate_node = _xml_doc.SelectSingleNode("root/copperPlate/coin[@id='"+ coin_id +"']");
        if(_copperplate_node != null)
        {
            _deity_name = _copperplate_node.Attributes["n"].Value.ToString();
        }
        return _deity_name;
    }

    /**
     * @brief This method will check is the copperplate is found or not
     * @retval true if copperplate is found 
     */
    public bool isCopperPlateFound()
    {
        XmlDocument _xml_doc = new XmlDocument();
        string _path = null;
        _path = FileIO.getGameDataFolderPath() + "/Game Data/gameData.xml";
        _xml_doc.Load(_path);

        XmlNode _coppeploat_node = _xml_doc.SelectSingleNode("root/copperPlate");

        bool _is_copperplate_found = false;

        // A missing isFound attribute counts as not found, but a missing copperPlate node throws.
        if(_coppeploat_node.Attributes["isFound"] != null)
        {
            _is_copperplate_found = bool.Parse(_coppeploat_node.Attributes["isFound"].Value);
        }

        return _is_copperplate_found;
    }

    /**
     * @brief This method will return the list of coins found from gameData.xml
     * @retval found coins list
     */
    public List<uint> getFoundCoinsList()
    {
        XmlDocument _xml_doc = new XmlDocument();
        string _path = null;
        _path = FileIO.getGameDataFolderPath() + "/Game Data/gameData.xml";
        _xml_doc.Load(_path);
        XmlNodeList _coin_node_list = _xml_doc.SelectNodes("root/copperPlate/coin");

        List<uint> _found_coins_list = new List<uint>();

        foreach(XmlNode _coin_node in _coin_node_list)
        {
            uint _coin_id = uint.Parse(_coin_node.Attributes["id"].Value);
            _found_coins_list.Add(_coin_id);
        }

        return _found_coins_list;
    }

    public List<uint> getFoundJournalInfo()
    {
        XmlDocument _xml_doc = new XmlDocument();
        string _path = null;
        _path = FileIO.getGameDataFolderPath() + "/Game Data/gameData.xml";
        _xml_doc.Load(_path);
        XmlNodeList _journal_page_node_list = _xml_doc.SelectNodes("root/Journal/page");

        List<uint> _found_journal_page_list = new List<uint>();

        foreach(XmlNode _journal_page_node in _journal_page_node_list)
        {
            uint _id = uint.Parse(_journal_page_node.Attributes["id"].Value);
            _found_journal_page_list.Add(_id);
        }

        return _found_journal_page_list;

    }

    /**
     * @brief This method will get the player saved game data
     * @retval player game information
     */
    public PlayerGameData getPlayerGameData()
    {
        PlayerGameData _player_game_data = new PlayerGameData()
        {
            _quest_list = getStartedQuestList(),
            _current_quest = getCurrentQuest()
        };

        return _player_game_data;
    }

    /**
     * @brief This method will get the sound files that started playing in loop from the scene
     * @param scene_name name of the scene
     * @retval returns the list sound files playing in loop
     */
    public List<LoopingSoundListStruct> getSoundsPlayingInLoopFromScene(string scene_name)
    {
        XmlDocument _sound_scene_xml = new XmlDocument();
        string _xml_name = scene_name + ".xml";
        _sound_scene_xml.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + _xml_name);

        return getSoundsPlayingInLoopFromScene(_sound_scene_xml);
    }

    /**
     * @brief This overloaded method will get the sound files that started playing in loop from the scene
     * @param scene_xml XML file to get the loop sounds from
     * @retval returns the list sound files playing in loop
     */
    public List<LoopingSoundListStruct> getSoundsPlayingInLoopFromScene(XmlDocument scene_xml)
    {
        List<LoopingSoundListStruct> _loop_sound_list = new List<LoopingSoundListStruct>();

        XmlNodeList _loop_sound_id_node_list = scene_xml.SelectNodes("root/scene/sounds/loopPlayingSounds/sound");
        if(_loop_sound_id_node_list != null)
        {
            foreach(XmlNode _loop_node in _loop_sound_id_node_list)
            {
                LoopingSoundListStruct _loop_sound;
                _loop_sound = new LoopingSoundListStruct();
                _loop_sound.sound_name = _loop_node.Attributes["snd"].Value.ToString();
                _loop_sound._sound_player_id = uint.Parse(_loop_node.Attributes["item_id"].Value);
                
                _loop_sound_list.Add(_loop_sound);
            }
        }
        
        return _loop_sound_list;
    }

    /**
     * @brief This method will get the animation files that started playing in loop from the scene
     * @param scene_name name of the scene
     * @retval returns the list of animation files playing in loop
     */
    public List<LoopingAnimationStruct> getAnimationsPlayingInLoopFromScene(string scene_name)
    {
        XmlDocument _xml_doc = new XmlDocument();
        string _xml_name = scene_name + ".xml";
        _xml_doc.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + _xml_name);    

        return getAnimationsPlayingInLoopFromScene(_xml_doc);
    }

    /**
     * @brief This overloaded method will get the animation files that started playing in loop from the scene
     * @param scene_xml animation xml to get the looping animations from
     * @retval returns the list of animation files playing in loop
     */
    public List<LoopingAnimationStruct> getAnimationsPlayingInLoopFromScene(XmlDocument scene_xml)
    {
        List<LoopingAnimationStruct> _loop_animation_list = new List<LoopingAnimationStruct>();

        XmlNodeList _loop_animation_id_node_list = scene_xml.SelectNodes("root/scene/loopingAnimations/anim");
        if(_loop_animation_id_node_list != null)
        {
            foreach(XmlNode _loop_animation_node in _loop_animation_id_node_list)
            {
                LoopingAnimationStruct _loop_animation;
                _loop_animation = new LoopingAnimationStruct();
                _loop_animation._anim_id = uint.Parse(_loop_animation_node.Attributes["id"].Value);
                _loop_animation._anim_label = _loop_animation_node.Attributes["label"].Value;

                _loop_animation_list.Add(_loop_animation);
            }

        }

        return _loop_animation_list;

    }

    /**
     * @brief This method will get the journal page list in the specified language
     * @retval returns the list of journal pages
     */
    public List<JournalPage> getJournalPageList()
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();

        string _xml_name = "JournalPages";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);

        XmlNodeList _journal_page_node_list = _xml_doc.SelectNodes("root/pages/page");
        List<JournalPage> _jounral_page_list = new List<JournalPage>();
        foreach(XmlNode _journal_page_node in _journal_page_node_list)
        {
            JournalPage _journal_page = new JournalPage();
            _journal_page._page_id = uint.Parse(_journal_page_node.Attributes["id"].Value);
            _journal_page._page_name = _journal_page_node.Attributes["n"].Value;
            // The attribute name "tital" is read as written; each page also needs an info child,
            // or InnerText throws.
            _journal_page._page_title = _journal_page_node.Attributes["tital"].Value;
            XmlNode _page_content_node = _xml_doc.SelectSingleNode("root/pages/page[@id='"+_journal_page._page_id+"']/info");
            _journal_page._page_content = _page_content_node.InnerText.ToString();
            
            _jounral_page_list.Add(_journal_page);
        }
        return _jounral_page_list;
    }

    /**
     * @brief This method will get the journal for the specified journal id from the language file
     * @param id id of the journal page
     * @retval journal page information of the given journal id
     */
    public JournalPage getJournalPageInfo(uint id)
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();

        string _xml_name = "JournalPages";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);

        JournalPage _journal_page = new JournalPage();

        XmlNode _journal_page_node = _xml_doc.SelectSingleNode("root/pages/page[@id='"+id+"']");
        if(_journal_page_node != null)
        {
            _journal_page._page_id = uint.Parse(_journal_page_node.Attributes["id"].Value);
            _journal_page._page_name = _journal_page_node.Attributes["n"].Value;
            _journal_page._page_title = _journal_page_node.Attributes["tital"].Value;
            XmlNode _page_content_node = _xml_doc.SelectSingleNode("root/pages/page[@id='"+_journal_page._page_id+"']/info");
            _journal_page._page_content = _page_content_node.InnerText.ToString();
        }

        return _journal_page;
    }

    /**
     * @brief This method will get all the voice over text structure
     * @retval list of voice over text structure
     */
    public List<VoiceOverTextStruct> getVoiceOverTextList()
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();

        string _xml_name = "VoiceOverText";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);

        XmlNodeList _vo_node_list = _xml_doc.SelectNodes("root/voiceOverText/vo");
        List<VoiceOverTextStruct> _voice_over_text_list = new List<VoiceOverTextStruct>();
        foreach(XmlNode _vo_node in _vo_node_list)
        {
            VoiceOverTextStruct _vo_text = new VoiceOverTextStruct();
            _vo_text.id = uint.Parse(_vo_node.Attributes["id"].Value);
            _vo_text._voice_over_text = _vo_node.Attributes["n"].Value;
            _voice_over_text_list.Add(_vo_text);
        }

        return _voice_over_text_list;
    }

    /**
     * @brief This method will get the voice over text for the specified VO id
     * @retval VO text for the specified id
     */
    public string getVoiceOverText(uint id)
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();

        string _xml_name = "VoiceOverText";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);

        string _vo_text = null;
        XmlNode _vo_node = _xml_doc.SelectSingleNode("root/voiceOverText/vo[@id='"+id+"']");
        if(_vo_node != null)
        {
            _vo_text = _vo_node.Attributes["n"].Value;
        }

        return _vo_text;
    }

    /**
     * @brief This method will get all the tutorial screen message ids from TutorialScreenList.xml
     * @retval list of tutorial screens msg ids
     */
    public List<string> getTutorialScreenList()
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();

        string _xml_name = "TutorialScreenList";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);

        XmlNodeList _tutorial_screens_list = _xml_doc.SelectNodes("root/tutorialScreens/tut");
        List<string> _tut_ids = new List<string>();
        foreach(XmlNode _tut_node in _tutorial_screens_list)
        {
            string _tut_id = _tut_node.Attributes["n"].Value;
            _tut_ids.Add(_tut_id);
        }

        return _tut_ids;
    }

    /**
     * @brief This method will get all the tutorial screen message ids seen by the player from gameData.xml
     * @retval list of tutorial screens msg ids seen by the player
     */
    public List<string> getDisplayedTutorialScreenList()
    {
        XmlDocument _xml_doc = new XmlDocument ();
		_xml_doc.Load (FileIO.getGameDataFolderPath() + "/Game Data/gameData.xml");
		XmlNode _tutorial_screens_node = _xml_doc.SelectSingleNode ("root/tutorialScreens");
		// The ids are comma-separated. An empty element gives a list holding one empty string,
		// because empty entries are kept here, unlike in getSceneState.
		string _tutorial_screen_list = _tutorial_screens_node.InnerText;
		string[] tut_ids = _tutorial_screen_list.Split(new char [] {','});
		List<string> _tut_ids = new List<string> (tut_ids.Length);
		_tut_ids.AddRange (tut_ids);
        return _tut_ids;
    }

    /**
     * @brief This method will get list dialogues for the specifed movie
     * @param movie_name name of the movie
     * @retval returns list of dialogues intended for the movie
     */
    public List<MovieSubtitleStruct> getSubtitlesOfMovie(string movie_name)
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();

        // prepare the xml path to load
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/Subtitles/" + movie_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path,typeof(TextAsset));
		// A missing subtitle file for this movie is not an error; it leaves an empty document.
		if(_text_asset!=null){
			_xml_doc.LoadXml(_text_asset.text);
		}
        
		List<MovieSubtitleStruct> _list_movie_subtitle = new List<MovieSubtitleStruct> ();
		// _xml_doc was created above and is never null here. When the subtitle asset is missing
		// the document stays empty, SelectNodes finds nothing and an empty list is returned.
		if (_xml_doc != null) {
			
			XmlNodeList _subtitle_list_node = _xml_doc.SelectNodes ("tt/body/div/p");

			foreach (XmlNode _subtitle_node in _subtitle_list_node) {
				// splitting the start time
				string _temp_start_time = _subtitle_node.Attributes ["begin"].Value.ToString ();
				string[] _temp_start_time_value = _temp_start_time.Split (new char[] {
					':'
				});
				// Converts a "hh:mm:ss.f" begin time into seconds. Example: "00:01:05.37" gives
				// 0*3600 + 1*60 = 60, then 5.37 is rounded to one decimal as 5.4, so the start is
				// 65.4. The third field must exist, or indexing [2] throws.
				float _start_time = int.Parse (_temp_start_time_value [0]) * 3600 + int.Parse (_temp_start_time_value [1]) * 60;
				float _start_msecond = float.Parse (_temp_start_time_value [2], CultureInfo.InvariantCulture);
				// The seconds part is formatted with "0.#" and parsed again, which rounds it to
				// one decimal place; both steps use the current culture, so the text and the parse
				// have to agree on the decimal separator.
				float _start = _start_time + float.Parse (_start_msecond.ToString ("0.#"));

				// splitting the end time
				string _temp_end_time = _subtitle_node.Attributes ["end"].Value.ToString ();
				string[] _temp_end_time_value = _temp_end_time.Split (new char[] {
					':'
				});
				// Same conversion for the end time: "00:00:12.04" gives 0 + 0 + 12.0, so the end
				// is 12.0 seconds.
				float _end_time = int.Parse (_temp_end_time_value [0]) * 3600 + int.Parse (_temp_end_time_value [1]) * 60;
				float _end_msecond = float.Parse (_temp_end_time_value [2], CultureInfo.InvariantCulture);
				float _end = _end_time + float.Parse (_end_msecond.ToString ("0.#"));

				MovieSubtitleStruct _ms = new MovieSubtitleStruct ();
				_ms._start_time = _start;
				_ms._end_time = _end;
				_ms._subtitle_text = _subtitle_node.InnerText.ToString ();
				_list_movie_subtitle.Add (_ms);
			}
		}

        return _list_movie_subtitle;
    }

    /**
     * @brief This method will get list of cinematics for the specifed movie
     * @param movie_name name of the movie
     * @retval returns list of cinematics intended for the movie
     */
    public CinematicsStruct getCinematicsOfMovie(string movie_name)
    {
        XmlDocument _xml_doc = new XmlDocument();

        TextAsset _text_asset = (TextAsset) Resources.Load("Videos/cinematics",typeof(TextAsset));
		if(_text_asset!=null){
			_xml_doc.LoadXml(_text_asset.text);
		}

        CinematicsStruct _cinematics = new CinematicsStruct();
        List<CinematicsFrameStruct> _list_cinematics_frame = new List<CinematicsFrameStruct>();

		// When the cinematics asset is missing the document is empty, so no end time is set and
		// the frame list comes back empty.
		if (_xml_doc != null) {
			//taking end time for movie
			XmlNode _temp_end_time_node = _xml_doc.SelectSingleNode ("root/mov[@n='" + movie_name + "']");
			if (_temp_end_time_node != null) {
				string _temp_end_time = _temp_end_time_node.Attributes ["end_time"].Value.ToString ();
				string[] _temp_end_time_value = _temp_end_time.Split (new char[] {
					':'
				});
				// The movie end time uses the same "hh:mm:ss.f" layout as subtitles. Example:
				// "00:02:30.55" gives 120 + 30.6 = 150.6 seconds.
				float _end_time = int.Parse (_temp_end_time_value [0]) * 3600 + int.Parse (_temp_end_time_value [1]) * 60;
				float _end_msecond = float.Parse (_temp_end_time_value [2], CultureInfo.InvariantCulture);
				float _movie_end_time = _end_time + float.Parse (_end_msecond.ToString ("0.#"));

				_cinematics._cinematic_end_time = _movie_end_time;
			}

            //taking frame start time for movie
            XmlNodeList _frame_list_node = _xml_doc.SelectNodes("root/mov[@n='" + movie_name + "']/frame");            
            foreach (XmlNode _frame_node in _frame_list_node)
            {
                // splitting the start time
                string _temp_frame_name = _frame_node.Attributes["n"].Value.ToString();

                string _temp_start_time = _frame_node.Attributes["begin"].Value.ToString();
                string[] _temp_start_time_value = _temp_start_time.Split(new char[] { ':' });
                // Frame begin times follow the same rule: "01:00:00.0" gives 3600 seconds.
                float _start_time = int.Parse(_temp_start_time_value[0])*3600 + int.Parse(_temp_start_time_value[1]) * 60;
                float _start_msecond = float.Parse(_temp_start_time_value[2], CultureInfo.InvariantCulture);
                float _start = _start_time + float.Parse(_start_msecond.ToString("0.#"));

                CinematicsFrameStruct _temp_cine = new CinematicsFrameStruct();
                _temp_cine._frame_name = _temp_frame_name;
                _temp_cine._start_time = _start;

                _list_cinematics_frame.Add(_temp_cine);
            }
		}

        _cinematics._cinematic_frames = _list_cinematics_frame;
        return _cinematics;
    }

    public List<List<string>> getCreditsList()
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();

        // prepare the xml path to load
        string _xml_name = "Credits";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path,typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);

        List<List<string>> _credit_text_list = new List<List<string>>();

		XmlNodeList _title_list_node = _xml_doc.SelectNodes ("root/credits/title");
		foreach (XmlNode _title_node in _title_list_node) {
			List<string> _temp_title_list = new List<string>();

            string title = _title_node.Attributes["n"].Value.ToString();
            _temp_title_list.Add(title);

			// Employees are found again by title text, so two titles with the same name collect
			// each other's entries, and a title with an apostrophe breaks the query.
			XmlNodeList _emp_node_list = _xml_doc.SelectNodes ("root/credits/title[@n='" + title + "']/emp");
			foreach (XmlNode _emp_node in _emp_node_list) {
				_temp_title_list.Add (_emp_node.Attributes ["n"].Value.ToString ());
			}

            _credit_text_list.Add(_temp_title_list);
        }

        return _credit_text_list;
    }

    /**
     * @brief This method will get the saved scene state from the specified scene file
     * @retval saved state of the scene
     * */
    public SceneState getSceneState(string scene_name)
    {
        XmlDocument _scene_xml = new XmlDocument();
        string _xml_name = scene_name + ".xml";
        _scene_xml.Load(FileIO.getXMLFilesFolderPath() + "/XML Files/" + _xml_name);

        return getSceneState(_scene_xml);
    }   

    /**
     * @brief This method will get the saved scene state from the given scene file
     * @params scene_xml XML to get the scene state
     * @retval saved state of the scene
     * */
    public SceneState getSceneState(XmlDocument scene_xml)
    {
        SceneState _scene_state = new SceneState();        

        /// create the lists
        List<uint> _dialogue_open_id_list = new List<uint>();        
        List<uint> _playing_video_id_list = new List<uint>();
        List<uint> _showing_vo_id_list = new List<uint>();

        // When there is no SceneState node, all three lists are returned empty rather than null.
        XmlNode _scene_state_node = scene_xml.SelectSingleNode("root/scene/SceneState");
        if(_scene_state_node != null)
        {
            /// get the dialogue open ids from the string of ids saved in xml
            XmlNode _dialogue_open_node = scene_xml.SelectSingleNode("root/scene/SceneState/OpenDialogues");
            if(_dialogue_open_node != null)
            {
                // Empty entries are dropped, so "3,,5," gives [3, 5]. Whitespace around an id is
                // accepted by uint.Parse.
                string[] _dialogue_ids = _dialogue_open_node.InnerText.ToString().Split(new[] { ',' },  StringSplitOptions.RemoveEmptyEntries);                
                foreach(string _id in _dialogue_ids)
                {
                    _dialogue_open_id_list.Add(uint.Parse(_id));
                }
            }

            /// get the playing videos ids from the string of ids saved in xml
            XmlNode _playing_video_node = scene_xml.SelectSingleNode("root/scene/SceneState/PlayingVideos");
            if(_playing_video_node != null)
            {
                string[] _movie_ids = _playing_video_node.InnerText.ToString().Split(new[] { ',' },  StringSplitOptions.RemoveEmptyEntries);
                
                foreach(string _id in _movie_ids)
                {
                    _playing_video_id_list.Add(uint.Parse(_id));
                }
            }

            /// get the showing vo ids from the string of ids saved in xml
            XmlNode _vo_node = scene_xml.SelectSingleNode("root/scene/SceneState/ShowingVo");
            if(_vo_node != null)
            {
                string[] _vo_ids = _vo_node.InnerText.ToString().Split(new[] { ',' },  StringSplitOptions.RemoveEmptyEntries);
                
                foreach(string _id in _vo_ids)
                {
                    _showing_vo_id_list.Add(uint.Parse(_id));
                }
            }
        }

        _scene_state._dialogues_open = _dialogue_open_id_list;
        _scene_state._playing_videos = _playing_video_id_list;
        _scene_state._showing_vos = _showing_vo_id_list;

        return _scene_state;
    }

    public string getLanguageCode(SystemLanguage lang)
    {
        string _code = null;

        XmlDocument _xml_doc = new XmlDocument();
        string _path = "Language/languages";
        TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
        _xml_doc.LoadXml(_text_asset.text);

        // Matches the enum name, such as "English"; returns null when that language is not listed.
        XmlNode _lang_node = _xml_doc.SelectSingleNode("languages/language[@n='" + lang.ToString() + "']");
        if(_lang_node != null)
        {
            _code = _lang_node.Attributes["code"].Value.ToString();
        }

        return _code;
    }

    public string getMiniGameUIText(string id)
    {
        LanguageManager _language_manager = new LanguageManager();
        XmlDocument _xml_doc = new XmlDocument();

        string _xml_name = "MiniGameUIText";
        string _path = "Texts/" + _language_manager.selected_lang_folder_name + "/" + _xml_name;
		TextAsset _text_asset = (TextAsset) Resources.Load(_path, typeof(TextAsset));
		_xml_doc.LoadXml(_text_asset.text);

        XmlNode _text_node = _xml_doc.SelectSingleNode("root/text/txt[@id='" + id + "']");

        // An unknown id throws because the node is null.
        return _text_node.InnerText.ToString();
    }
}
