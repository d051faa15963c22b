/*
 * QuestManager holds every loaded quest in a dictionary keyed by uint id and builds them one at a
 * time or from scene XML through SceneInfoXMLReader. It tracks one current quest and, separately,
 * the hidden-object (HO) quest being played. When a quest completes, the id in
 * _next_quest_to_start is promoted to current by setCurrentQuestNew, which skips finished quests
 * along the next-quest chain. Open OTHER_QUESTS_COMPLETE quests are notified of each completion,
 * and completion responses for HO and OTHER_QUESTS_COMPLETE quests run one second later in a
 * batch. Hint and sparkle positions come from sprite positions found through SpriteManager, moved
 * 30 units down the z axis.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// These seed _row_count and _col_count, so taskWindow reads a 3 by 3 grid, which is indices 0
    /// to 8 of the HO quest's item list.
    /// </summary>
    private const uint _MAX_ROW_COUNT = 3;
    private const uint _MAX_COL_COUNT = 3;

    private const uint LABEL_WIDTH = 100;
    private const uint LABEL_HEIGHT = 15;
	
    /// <summary>
    /// This is the next id handed out by the simple addQuest. It starts at 1, so 0 is never
    /// assigned, and 0 is used elsewhere to mean "no quest" or "no item".
    /// </summary>
    private uint _quest_id = 1;
	
    private Dictionary<uint, Quest> _quest_list = new Dictionary<uint, Quest>();
	
    /// <summary>
    /// This is set only through setCurrentQuestNew. It is null after its quest completes until a
    /// waiting next quest can be promoted.
    /// </summary>
    public Quest _current_quest;
	
    private uint _row_count = _MAX_ROW_COUNT;
    private uint _col_count = _MAX_COL_COUNT;
	
    private SpriteManager _sprite_manager;
	
    private ParticlesManager _particle_manager;
	
    private Dictionary<uint, string> _display_name_list = new Dictionary<uint, string>();
	
    private XmlDocument config_xml = new XmlDocument();
	
    private SceneInfoXMLReader _scene_info_xml_reader;
	
    private ProfileManager _profile_manager;
	
    private HUD _hud;
	
    private CommandManager _command_manager;
	
    private Inventory _inventory;
	
    private SORT_UI _sort_ui;
	
    private Hint _hint;
	
    /// <summary>
    /// This is the id waiting to become current, and 0 means nothing is waiting. It stays set while
    /// the id is missing from _quest_list, so a later setCurrentQuestNew call can still promote it.
    /// </summary>
    private uint _next_quest_to_start = 0;
	
    private Rect _task_rect;
	
    private List<uint> _pending_quest_list = new List<uint>();
	
    public bool _is_inventory_used = false;
	
    private string config_xml_path;
	
    public GUISkin _gui_style;
	
    /// <summary>
    /// This is written by questComplete and again by executeCompleteEvents just before each quest's
    /// responses run.
    /// </summary>
    private uint _completed_quest_id;
    /// <summary>
    /// These are ids whose complete responses are deferred to executeCompleteEvents, which empties
    /// the list after each run.
    /// </summary>
    private List<uint> _other_quest_complete_list = new List<uint>();
	
    /// <summary>
    /// This counts the seconds since the last point-of-interest sparkle check in Update.
    /// </summary>
    private float _poi_timer = 0;
    /// <summary>
    /// This is set by startQuest for an unfinished HO quest and cleared by questComplete when an HO
    /// quest completes. getNexItemPosition gives it priority over _current_quest.
    /// </summary>
    private Quest _playing_ho_quest;
    public Dictionary<uint, Quest> quest_list
    {
        get { return _quest_list; }
    }
	
    public Dictionary<uint, string> display_name_list
    {
        get { return _display_name_list; }
    }
	
    public Quest playing_ho_quest
    {
        get { return _playing_ho_quest; }
    }
    /// <summary>
    /// This is the id of the most recently completed COMPLETE_OBJECT quest. showSparkleOnFixObject
    /// resets it to 0, so the effect plays at most once per completion.
    /// </summary>
    uint _last_CO_quest_completed = 0;
    /// <summary>
    /// Awake resolves the shared components on the GameGlobals object and creates the XML reader.
    /// Start relies on that reader through restoreCurrentQuest, so these lookups must stay in
    /// Awake.
    /// </summary>
    void Awake()
    {
        _sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
        _scene_info_xml_reader = new SceneInfoXMLReader();
        _particle_manager = GameObject.Find("GameGlobals").GetComponent<ParticlesManager>();
        _profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
        _hint = GameObject.Find("GameGlobals").GetComponent<Hint>();
        _display_name_list = _scene_info_xml_reader.getDisplayIdNameDictionary("HONameList");
        _hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
        _command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
        _inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
    }
    // Use this for initialization
    void Start()
    {
        // If either screen dimension is exactly 2048, the larger task rectangle is used; otherwise
        // the smaller layout is used.
        if (Screen.width == 2048 || Screen.height == 2048)
        {
            _task_rect = new Rect(275, (Screen.width - 145), (Screen.height / 2) - 350, 140);
        }
        else
        {
            _task_rect = new Rect(130, (Screen.height - 80), (Screen.width / 2) - 140, 70);
        }
        // When no MyCamera object exists, _sort_ui is left null.
        if (GameObject.Find("MyCamera") != null)
            _sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
        // This seeds the waiting quest id as soon as the component starts.
        restoreCurrentQuest();
    }
    /// <summary>
    /// A nonzero quest_id is used as given and moves the counter past it. For example, with
    /// _quest_id = 1, addQuest(t, 5) stores key 5 and sets _quest_id to 6, and a later addQuest(t,
    /// 0) stores key 6 and sets it to 7. Dictionary.Add throws ArgumentException if the key is
    /// already present.
    /// </summary>
    public Quest addQuest(GameConstants.QUEST_TYPE quest_type, uint quest_id)
    {
        uint key;
        if (quest_id != 0)
        {
            key = quest_id;
            if (quest_id >= _quest_id)
                _quest_id = quest_id + 1;
        }
        else
        {
            key = _quest_id;
            _quest_id++;
        }
        Quest quest = new Quest(key, quest_type);
        _quest_list.Add(key, quest);
        return quest;
    }
    /// <summary>
    /// If the id already exists, the stored quest is reused and all passed-in data is ignored, so
    /// saved in-memory state survives a scene reload. Any non-HO quest that is not CLOSED or
    /// FINISHED is started right away, while HO quests are left for an explicit startQuest.
    /// </summary>
    public Quest addQuest(GameConstants.QUEST_TYPE quest_type, GameConstants.QUEST_STATE current_state, uint quest_id, uint next_quest_id, List<uint> quest_item_list, List<uint> is_found_item_list, uint complete_object_base, List<uint> reward_list, Dictionary<GameConstants.QUEST_EVENT_ID, List<ResponseObject>> quest_event_reponse_list, Dictionary<GameConstants.QUEST_STATE, List<QuestHint>> quest_hint_list, List<uint> retain_item_list)
    {
        Quest quest;
        if (!_quest_list.ContainsKey(quest_id))
        {
            quest = new Quest(quest_id, next_quest_id, quest_type, current_state, quest_item_list, is_found_item_list, complete_object_base, reward_list, quest_event_reponse_list, quest_hint_list, retain_item_list);
            _quest_list.Add(quest_id, quest);
        }
        else
        {
            quest = _quest_list[quest_id];
        }
        if (quest.getQuestState() != GameConstants.QUEST_STATE.CLOSED && quest.getQuestState() != GameConstants.QUEST_STATE.FINISHED && quest.getQuestType() != GameConstants.QUEST_TYPE.HO)
            startQuest(quest.getQuestId());
        return quest;
    }
    public void removeQuest(uint key)
    {
        _quest_list.Remove(key);
    }
    /// <summary>
    /// This removes the sprite's id from every quest item list. The object must carry a Sprite
    /// component.
    /// </summary>
    public void removeSprite(GameObject game_object)
    {
        Sprite sprite = game_object.GetComponent<Sprite>();
        foreach (Quest quest in quest_list.Values)
        {
            if (quest.quest_item_list.Contains(sprite._id))
            {
                quest.quest_item_list.Remove(sprite._id);
            }
        }
    }
    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an unknown id. An unfinished HO quest
    /// becomes the playing HO quest, and setCurrentQuestNew then gets a chance to promote a waiting
    /// quest. The return value is the quest's own startQuest result.
    /// </summary>
    public bool startQuest(uint id)
    {
        bool isQuestStarted = _quest_list[id].startQuest();
        if (_quest_list[id].getQuestState() != GameConstants.QUEST_STATE.FINISHED && _quest_list[id].getQuestType() == GameConstants.QUEST_TYPE.HO)
        {
            _playing_ho_quest = _quest_list[id];
        }
        setCurrentQuestNew();
        return isQuestStarted;
    }
    public void questComplete(uint quest_id)
    {
        _completed_quest_id = quest_id;
        if (_quest_list[quest_id].getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
        {
            _last_CO_quest_completed = quest_id;
        }
        // Each such completion schedules executeCompleteEvents after one second. The first
        // scheduled call handles every queued id and clears the list, so calls that run later find
        // it empty.
        if (_quest_list[quest_id].getQuestType() == GameConstants.QUEST_TYPE.OTHER_QUESTS_COMPLETE || _quest_list[quest_id].getQuestType() == GameConstants.QUEST_TYPE.HO)
        {
            _other_quest_complete_list.Add(quest_id);
            Invoke("executeCompleteEvents", 1f);
        }
        // Only OTHER_QUESTS_COMPLETE quests that are still open are told which quest just
        // finished.
        foreach (Quest quest in _quest_list.Values)
        {
            if (quest.getQuestType() == GameConstants.QUEST_TYPE.OTHER_QUESTS_COMPLETE && quest.getQuestState() != GameConstants.QUEST_STATE.CLOSED && quest.getQuestState() != GameConstants.QUEST_STATE.FINISHED)
            {
                quest.onOtherQuestComplete(quest_id);
            }
        }
        if (_quest_list[quest_id] != null)
        {
            if (_quest_list[quest_id].getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
            {
                Vector3 complete_obj_pos = _sprite_manager.getSpriteById(_quest_list[quest_id].complete_object_base).transform.position;
                complete_obj_pos = new Vector3(complete_obj_pos.x, complete_obj_pos.y, complete_obj_pos.z - 30f);
            }

            // Completing the current quest frees the slot, and its next-quest id is promoted
            // immediately if that quest is already loaded.
            if (_current_quest == _quest_list[quest_id])
            {
                _next_quest_to_start = _current_quest.getNextQuest();
                _current_quest = null;
                setCurrentQuestNew();
            }

            if (_quest_list[quest_id].getQuestType() == GameConstants.QUEST_TYPE.HO)
            {
                _playing_ho_quest = null;
            }
        }
    }
    /// <summary>
    /// This acts only when no quest is current and an id is waiting, and it follows the chain past
    /// FINISHED quests. For example, if 4 is waiting, quest 4 is FINISHED with next 7, and quest 7
    /// is open, then 7 becomes current and the waiting id resets to 0. A chain reaching next id 0
    /// stops with nothing waiting.
    /// </summary>
    private void setCurrentQuestNew()
    {
        if (_next_quest_to_start != 0 && _current_quest == null)
        {
            uint waiting_quest_id = _next_quest_to_start;
            if (_quest_list.ContainsKey(waiting_quest_id))
            {
                if (_quest_list[waiting_quest_id].getQuestState() != GameConstants.QUEST_STATE.FINISHED)
                {
                    _current_quest = _quest_list[waiting_quest_id];
                    _current_quest.setCurrentQuest();
                    _next_quest_to_start = 0;
                }
                else
                {
                    _next_quest_to_start = _quest_list[waiting_quest_id].getNextQuest();
                    setCurrentQuestNew();
                }
            }
        }
    }
    void OnGUI()
    {
        if (!_hud.isHudHidden())
        {
        }
    }
    /// <summary>
    /// The sparkle runs only when the current profile has it switched on. The timer keeps growing
    /// while the HUD is hidden and resets only when it passes 10 seconds with the HUD visible, so
    /// the check fires on the first visible frame after that.
    /// </summary>
    void Update()
    {
        if (_profile_manager != null && _profile_manager.current_user_profile != null && _profile_manager.current_user_profile.is_poi_sparkle_on)
        {
            _poi_timer = _poi_timer + Time.deltaTime;
            if (_poi_timer > 10f && !_hud.isHudHidden())
            {
                if (_current_quest != null)
                {
                    showPoiSparkle();
                }
                _poi_timer = 0f;
            }
        }
    }
    /// <summary>
    /// This draws HO item names in a grid with columns 105 pixels apart and rows 20 pixels apart,
    /// and lays a dashed label over each found item. For example, i = 1 and j = 2 reads item index
    /// 5 and places it at x = 235, y = 25. It requires _playing_ho_quest to be non-null.
    /// </summary>
    private void taskWindow(int windowID)
    {
        GameConstants.QUEST_TYPE quest_type = _playing_ho_quest.getQuestType();
        if (quest_type == GameConstants.QUEST_TYPE.HO)
        {
            for (int i = 0; i < _row_count; i++)
            {
                for (int j = 0; j < _col_count; j++)
                {
                    uint quest_item_id = _playing_ho_quest.quest_item_list[i * (int)_col_count + j];
                    GameObject sprite = _sprite_manager.getSpriteById(quest_item_id);
                    Sprite sprite_details = sprite.GetComponent<Sprite>();
                    GUI.Label(new Rect(25 + j * 105, 5 + i * 20, LABEL_WIDTH, LABEL_HEIGHT), _display_name_list[sprite_details._display_name_id], _gui_style.GetStyle("calibri"));
                    if (_playing_ho_quest._found_quest_item_list.Contains(sprite_details._id))
                    {
                        GUI.Label(new Rect(25 + j * 105, 5 + i * 20, LABEL_WIDTH, LABEL_HEIGHT), "---------------------", _gui_style.GetStyle("calibri"));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Every struct goes through the full addQuest, so quests already in memory keep their state
    /// and open non-HO quests get started.
    /// </summary>
    public void loadQuestsFromScene(string scene_name)
    {
        List<QuestStruct> quest_list = _scene_info_xml_reader.getQuestListFromScene(scene_name);
        foreach (QuestStruct quest_struct in quest_list)
        {
            addQuest(quest_struct._quest_type, quest_struct._current_state, quest_struct._quest_id, quest_struct._next_quest_id, quest_struct._quest_item_id_list, quest_struct._found_item_id_list, quest_struct._complete_object_base, quest_struct._quest_reward_id_list, quest_struct._quest_event_response_list, quest_struct._quest_hint_list, quest_struct._retain_item_id_list);
        }
    }
    /// <summary>
    /// Scene names are the XML file names, without extension, found in the XML Files folder. The
    /// structs are only collected and returned; nothing is added to _quest_list.
    /// </summary>
    public List<QuestStruct> loadQuestsFromAllScene()
    {
        List<QuestStruct> all_quest_list = new List<QuestStruct>();

        List<string> scene_name_list = new List<string>();
        string[] xmlFiles = Directory.GetFiles(FileIO.getXMLFilesFolderPath() + "/XML Files/", "*.xml");
        for (int index = 0; index < xmlFiles.Length; ++index)
        {
            scene_name_list.Add(Path.GetFileNameWithoutExtension(xmlFiles[index].ToString()));
        }
        foreach (string scene_name in scene_name_list)
        {
            List<QuestStruct> quest_list = _scene_info_xml_reader.getQuestListFromScene(scene_name);
            foreach (QuestStruct quest_struct in quest_list)
            {
                all_quest_list.Add(quest_struct);
            }
        }
        return all_quest_list;
    }
    public void restoreCurrentQuest()
    {
        // Quest 1 is the default. A nonzero saved current quest id replaces it.
        _next_quest_to_start = 1;
        QuestStruct quest_data = _scene_info_xml_reader.getCurrentQuest();
        if (quest_data._quest_id != 0)
        {
            _next_quest_to_start = quest_data._quest_id;
        }
        setCurrentQuestNew();
    }
    /// <summary>
    /// Only the dictionary is emptied; _current_quest, _playing_ho_quest and _next_quest_to_start
    /// keep their values.
    /// </summary>
    public void clearQuestManager()
    {
        _quest_list.Clear();
    }
    /// <summary>
    /// Each open COMPLETE_OBJECT quest that lists this item records it as held in the inventory and
    /// moves to PROGRESS. CLOSED and FINISHED quests are left unchanged.
    /// </summary>
    public void changeStateOfTheCompleteObjectQuestContainingThisItem(InventoryItem inventory_item)
    {
        foreach (Quest quest in _quest_list.Values)
        {
            if (quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT && quest.getQuestState() != GameConstants.QUEST_STATE.CLOSED && quest.getQuestState() != GameConstants.QUEST_STATE.FINISHED && quest.quest_item_list.Contains(inventory_item._id))
            {
                quest._quest_item_in_inventory_list.Add(inventory_item._id);
                quest.setQuestState(GameConstants.QUEST_STATE.PROGRESS);
            }
        }
    }
    /// <summary>
    /// This is called by name through Invoke from questComplete. Ids no longer in _quest_list are
    /// skipped.
    /// </summary>
    private void executeCompleteEvents()
    {
        foreach (uint quest_id in _other_quest_complete_list)
        {
            if (_quest_list.ContainsKey(quest_id))
            {
                _completed_quest_id = quest_id;
                _quest_list[quest_id].executeQuestCompleteResponses();
            }
        }
        _other_quest_complete_list.Clear();
    }
    /// <summary>
    /// _is_inventory_used is public and is expected to be set true before this runs when the
    /// dropped item was used. Resetting it afterwards makes each drop judged on its own.
    /// </summary>
    public void onInventoryItemDroppedInTheScene()
    {
        if (!_is_inventory_used)
        {
            _hint.showWrongItemUseMessage();
        }
        _is_inventory_used = false;
    }
    public void showSparkleOnFixObject()
    {
        // The effect needs a completed COMPLETE_OBJECT id that is still loaded and whose base
        // sprite can be found.
        if (_last_CO_quest_completed != 0 && _quest_list.ContainsKey(_last_CO_quest_completed) && _sprite_manager.getSpriteById(_quest_list[_last_CO_quest_completed].complete_object_base) != null)
        {
            Vector3 pos = _sprite_manager.getSpriteById(_quest_list[_last_CO_quest_completed].complete_object_base).transform.position;
            pos = new Vector3(pos.x, pos.y, pos.z - 30f);
            _particle_manager.createCompleteObjectEffect(pos);
            _last_CO_quest_completed = 0;
        }
    }
    public void showPoiSparkle()
    {
        // Vector3.zero means there is nothing to point at, so no effect is created.
        Vector3 pos = getCurrentPoiPosition();
        if (pos != Vector3.zero)
        {
            _particle_manager.createPoiEffect(pos);
        }
    }
    /// <summary>
    /// For FIND_OBJECT quests, this returns the first item that is unfound, exists and has its
    /// renderer enabled. For a COMPLETE_OBJECT quest that is not CLOSED, a visible base object
    /// replaces any item position. Every other case returns Vector3.zero.
    /// </summary>
    public Vector3 getCurrentPoiPosition()
    {
        Vector3 pos = Vector3.zero;
        if (_current_quest != null)
        {
            if (_current_quest.getQuestType() == GameConstants.QUEST_TYPE.FIND_OBJECT)
            {
                foreach (uint item_id in _current_quest.quest_item_list)
                {
                    if (!_current_quest._found_quest_item_list.Contains(item_id) && _sprite_manager.getSpriteById(item_id) != null && _sprite_manager.getSpriteById(item_id).transform.renderer.enabled)
                    {
                        pos = _sprite_manager.getSpriteById(item_id).transform.position;
                        pos = new Vector3(pos.x, pos.y, pos.z - 30f);
                        break;
                    }
                }
            }
            else if (_current_quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT && _current_quest.getQuestState() != GameConstants.QUEST_STATE.CLOSED)
            {
                foreach (uint item_id in _current_quest.quest_item_list)
                {
                    if (!_current_quest._found_quest_item_list.Contains(item_id) && _sprite_manager.getSpriteById(item_id) != null && _sprite_manager.getSpriteById(item_id).transform.renderer.enabled)
                    {
                        pos = _sprite_manager.getSpriteById(item_id).transform.position;
                        pos = new Vector3(pos.x, pos.y, pos.z - 30f);
                        break;
                    }
                }
                if (_sprite_manager.getSpriteById(_current_quest.complete_object_base) != null && _sprite_manager.getSpriteById(_current_quest.complete_object_base) != null && _sprite_manager.getSpriteById(_current_quest.complete_object_base).transform.renderer.enabled)
                {
                    pos = _sprite_manager.getSpriteById(_current_quest.complete_object_base).transform.position;
                    pos = new Vector3(pos.x, pos.y, pos.z - 30f);
                }
            }
        }
        return pos;
    }
    /// <summary>
    /// A playing HO quest takes priority and returns at once with a random unfound item, or zero if
    /// none is left. Otherwise the first visible unfound item of the current quest is used. Unlike
    /// getCurrentPoiPosition, this never targets the COMPLETE_OBJECT base.
    /// </summary>
    public Vector3 getNexItemPosition()
    {
        Vector3 pos = Vector3.zero;
        if (_playing_ho_quest != null)
        {
            uint nextItemId = getRandomItemFromQuestItems(_playing_ho_quest);
            if (nextItemId != 0)
            {
                pos = _sprite_manager.getSpriteById(nextItemId).transform.position;
                pos = new Vector3(pos.x, pos.y, pos.z - 30f);
            }
            return pos;
        }
        if (_current_quest != null)
        {
            if (_current_quest.getQuestType() == GameConstants.QUEST_TYPE.FIND_OBJECT)
            {
                foreach (uint item_id in _current_quest.quest_item_list)
                {
                    if (!_current_quest._found_quest_item_list.Contains(item_id) && _sprite_manager.getSpriteById(item_id) != null && _sprite_manager.getSpriteById(item_id).transform.renderer.enabled)
                    {
                        pos = _sprite_manager.getSpriteById(item_id).transform.position;
                        pos = new Vector3(pos.x, pos.y, pos.z - 30f);
                        break;
                    }
                }
            }
            else if (_current_quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
            {
                if (_current_quest.getQuestState() != GameConstants.QUEST_STATE.CLOSED)
                {
                    foreach (uint item_id in _current_quest.quest_item_list)
                    {
                        if (!_current_quest._found_quest_item_list.Contains(item_id) && _sprite_manager.getSpriteById(item_id) != null && _sprite_manager.getSpriteById(item_id).transform.renderer.enabled)
                        {
                            pos = _sprite_manager.getSpriteById(item_id).transform.position;
                            pos = new Vector3(pos.x, pos.y, pos.z - 30f);
                            break;
                        }
                    }
                }
            }
            else if (_current_quest.getQuestType() == GameConstants.QUEST_TYPE.HO)
            {
                foreach (uint item_id in _current_quest.quest_item_list)
                {
                    if (!_current_quest._found_quest_item_list.Contains(item_id) && _sprite_manager.getSpriteById(item_id) != null && _sprite_manager.getSpriteById(item_id).transform.renderer.enabled)
                    {
                        pos = _sprite_manager.getSpriteById(item_id).transform.position;
                        pos = new Vector3(pos.x, pos.y, pos.z - 30f);
                        break;
                    }
                }
            }
        }
        return pos;
    }
    private uint getRandomItemFromQuestItems(Quest quest)
    {
        List<uint> questItemWhichAreNotFoundYet = new List<uint>();
        foreach (uint item_id in quest.quest_item_list)
        {
            if (!quest._found_quest_item_list.Contains(item_id))
            {
                questItemWhichAreNotFoundYet.Add(item_id);
            }
        }
        if (questItemWhichAreNotFoundYet.Count > 0)
        {
            // The integer overload of Random.Range excludes its maximum, so the index falls
            // between 0 and Count minus 1.
            int randomIndex = UnityEngine.Random.Range(0, questItemWhichAreNotFoundYet.Count);
            return questItemWhichAreNotFoundYet[randomIndex];
        }
        else
        {
            // 0 signals that every item is found, which is why ids start at 1.
            return 0;
        }
    }
}
