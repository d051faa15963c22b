/*
 * Writes live game state into XML files on disk: one file per scene under the XML Files folder;
 * gameData.xml, commands.xml, inventory.xml and questInfo.xml under Game Data; and profiles.xml
 * under Profiles. Each save method loads its target file, edits or rebuilds one section from the
 * managers held on the GameGlobals object, and writes the whole file back, so a later call on the
 * same file sees the earlier call's result. saveSceneData is the main entry point and chains scene
 * updates with the global game-data saves. Most scene methods share one XmlDocument field; the
 * private helpers search whatever it currently holds, so a public method must load it first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Security;

public class SceneXMLWriter 
{
	/// <summary>
	/// The five manager references are resolved once, in the constructor, and are only read
	/// afterwards.
	/// </summary>
	private SpriteManager _sprite_manager;
	private QuestManager _quest_manager;
	private CommandManager _command_manager;
	private Inventory _inventory;
	private SoundManager _sound_manager;

	/// <summary>
	/// This scene DOM is shared by the scene methods. saveSceneData, saveQuestHints,
	/// saveNextQuestId, saveEventSoundList and the loop-sound, loop-animation and is-loaded methods
	/// each reload it, replacing whatever scene it held. saveSpriteObjectsInfo, saveQuestInfo and
	/// the two node lookups never load it themselves.
	/// </summary>
	private XmlDocument _sceneXML = new XmlDocument();
	
	/// <summary>
	/// The managers come from components on the GameGlobals object. If that object is absent, every
	/// manager field stays null, and any method that reads a manager would throw.
	/// </summary>
	public SceneXMLWriter()
	{
		// GameObject.Find is repeated for each component. A single lookup held in a local variable
		// would give the same five references.
		if(GameObject.Find("GameGlobals") != null)
		 {
			_sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
			_quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
			_command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
			_inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
			_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
		 }
	}
	
	/// <summary>
	/// Loading the scene file into the shared document must come first, because the sprite and
	/// quest steps edit that document without loading it. The last four steps each load and save
	/// their own Game Data file. saveCurrentQuest and saveCurrentBgSound both reopen gameData.xml,
	/// and the second one reads what the first one wrote.
	/// </summary>
	public void saveSceneData(string scene_name)
	{
		_sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+scene_name+".xml");
		
		saveSpriteObjectsInfo(scene_name);
		saveQuestInfo(scene_name);
		saveCommands();
		saveInventory();
		saveCurrentQuest();
		saveCurrentBgSound();
	}
		
	/// <summary>
	/// Updates only existing object nodes: sprites with no matching node in the loaded scene are
	/// skipped, and no node is ever created here. A matched node must already carry an isVs
	/// attribute, and a hidden-object node an hst attribute, because their values are assigned
	/// without a null check.
	/// </summary>
	private void saveSpriteObjectsInfo(string scene_name)
	{	
		foreach (GameObject obj in _sprite_manager.getSpriteList().Values) 
		{	
			Sprite sprite = obj.GetComponent<Sprite>();
			XmlNode obj_node = getSpriteObjectNodeById(sprite._id);
			if(obj_node != null)
			{
				// bool.ToString writes "True" or "False" in this attribute.
				obj_node.Attributes["isVs"].Value = sprite._is_visible.ToString();
				if(sprite._is_ho)
				{
					HiddenObject ho = obj.GetComponent<HiddenObject>();
					obj_node.Attributes["hst"].Value = ho.current_state.ToString();
				}
			}
		}
		
		// This save writes the sprite changes to disk. saveQuestInfo then saves the same document
		// again with its quest changes added on top.
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+scene_name+".xml");
	}
	
	/// <summary>
	/// Every quest element in the scene file must have a numeric id that is also a key in
	/// quest_list. A missing key makes the dictionary indexer throw, and a non-numeric id makes
	/// uint.Parse throw.
	/// </summary>
	private void saveQuestInfo(string scene_name)
	{
		XmlNodeList questNodeList = _sceneXML.SelectNodes("root/scene/quests/quest");
		foreach(XmlNode quest_node in questNodeList)
		{
			Quest quest = _quest_manager.quest_list[uint.Parse(quest_node.Attributes["id"].Value)];
			quest_node.Attributes["state"].Value = quest.getQuestState().ToString();
			
			// The XPath re-selects this quest's items by id. If two quest elements share an id,
			// the items of both are updated with the state of this one quest.
			string selector = "root/scene/quests/quest[@id='"+quest.getQuestId()+"']/quest_item";
			XmlNodeList questItemNodeList = _sceneXML.SelectNodes(selector);
			foreach(XmlNode questItemNode in questItemNodeList)
			{
				 // An existing is_found attribute is reused so it can be overwritten in place. A
				 // new one is created only when the item has never been saved.
				 XmlAttribute is_found_attr;
				 if(questItemNode.Attributes["is_found"]!=null)
				    is_found_attr = questItemNode.Attributes["is_found"];
				 else
				 	is_found_attr = _sceneXML.CreateAttribute("is_found");	
				// Example: quest 7 with items 1, 2 and 3 and a found list of {2} gets is_found
				// values False, True, False in document order.
				if(quest._found_quest_item_list.Contains (uint.Parse(questItemNode.Attributes["id"].Value.ToString())))
				{
					is_found_attr.Value ="True";
				}
				else
				{
					is_found_attr.Value ="False";
				}
				// XmlAttributeCollection.Append replaces any attribute with the same name, so
				// repeated saves leave exactly one is_found on each item.
				questItemNode.Attributes.Append(is_found_attr);
			}
		}
		
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+ scene_name +".xml");
		
	}
	
	/// <summary>
	/// Rebuilds questInfo.xml from scratch for every quest in the manager by joining strings
	/// together, not by building a DOM. Hint and action texts are escaped for XML.
	/// </summary>
	public void saveAllStartedQuest()
	{
		// The path is fixed, and File.WriteAllText further down replaces the entire file each
		// time.
		string questInfoPath = null;
		questInfoPath = FileIO.getGameDataFolderPath() + "/Game Data/questInfo.xml";
		
		// Starting from null is harmless, because concatenating null with a string yields that
		// string.
		string dataString = null;
		
		dataString += "<root>\n\t<scene>\n";
		dataString += "\t\t\t<quests>\n";
		foreach (Quest quest in _quest_manager.quest_list.Values)
		{
			// Enum values such as the quest type and state are written by their names through
			// ToString. Ids and names are concatenated without escaping; only hint texts and
			// response actions pass through SecurityElement.Escape.
			dataString += "\t\t\t\t<quest id = \"" + quest.getQuestId () + "\" type = \"" + quest.getQuestType ()
			+ "\" state = \"" + quest.getQuestState ()
				+ "\" next_quest = \"" + quest.getNextQuest () + "\">\n";
			foreach(uint questItemId in quest.quest_item_list )
			{
				dataString = dataString + "\t\t\t\t\t<quest_item id = \""  + questItemId + "\"";
				if(quest._found_quest_item_list.Contains (questItemId))
				{
					dataString += " is_found = \"True\"";
				}
				else
				{
					dataString += " is_found = \"False\"";
				}
				
				dataString += "/>\n";
				
			}
			
			// Only COMPLETE_OBJECT quests carry completeObjectBase and retainItems. The reader of
			// this file has to apply the same type check to know whether to expect them.
			if(quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
			{
				dataString += "\t\t\t\t\t<completeObjectBase id = \"" + quest.complete_object_base + "\"/>\n";
			}
			
			dataString += "\t\t\t\t\t<rewards>\n";
			
			foreach(uint rewardItemId in quest._reward_list )
			{
				dataString = dataString + "\t\t\t\t\t\t<reward_item id = \""  + rewardItemId + "\"/>\n";
			}
			dataString += "\t\t\t\t\t</rewards>\n";
			
			if(quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
			{
				dataString += "\t\t\t\t\t<retainItems>\n";
				foreach(uint retainItemId in quest.retain_item_list )
				{
					dataString += "\t\t\t\t\t\t<retain_item id = \"" + retainItemId + "\"/>\n";
				}
				dataString += "\t\t\t\t\t</retainItems>\n";
			}
			
			Dictionary<GameConstants.QUEST_EVENT_ID,List<ResponseObject>> eventReposeList = quest._quest_event_reponse_list;
			foreach(KeyValuePair<GameConstants.QUEST_EVENT_ID,List<ResponseObject>> pair in eventReposeList)
			{
				dataString += "\t\t\t\t\t<questEvent type = \"" + pair.Key + "\" >\n";
				List<ResponseObject> reponseList = pair.Value;
				foreach(ResponseObject response in reponseList)
				{
					// SecurityElement.Escape turns characters such as quotes and ampersands into
					// entities, so free-text actions cannot break the attribute markup.
					dataString += "\t\t\t\t\t\t<response id = \"" + response.id + "\" action = \"" + SecurityElement.Escape(response.action)  + "\" />\n";
				}
				dataString += "\t\t\t\t\t</questEvent>\n";
			}
			
			Dictionary<GameConstants.QUEST_STATE,List<QuestHint>> hintConfig = quest.hint_config._quest_hint_list;
			dataString += "\t\t\t\t\t<hints>\n";
			foreach (KeyValuePair<GameConstants.QUEST_STATE,List<QuestHint>> pair in hintConfig)
			{
				// PROGRESS hints are grouped per quest item into one element that holds one
				// attribute per hint type. Hints for any other state become attributes directly on
				// their hint element.
				if(pair.Key == GameConstants.QUEST_STATE.PROGRESS)
				{
					dataString += "\t\t\t\t\t\t<hint st = \"" + pair.Key + "\">\n";
					List<QuestHint> hintList = pair.Value;
					// checkedList records hints that have already been merged into an earlier
					// element, so they do not start an element of their own. Example: hints (item
					// 5, type A), (item 5, type B) and (item 6, type A) produce quest_item 5 with
					// A and B, then quest_item 6 with A. When the outer loop reaches (5, B), it
					// skips it.
					List<QuestHint> checkedList = new List<QuestHint>();
					foreach(QuestHint hint in hintList)
					{
						if(checkedList.Contains(hint ) == false)
						{
							dataString += "\t\t\t\t\t\t\t<quest_item id = \"" + hint.quest_item_id + "\" ";
							// The hint type's name becomes the attribute name, so it must be a
							// valid XML name.
							dataString += hint.hint_type + "= \"" + SecurityElement.Escape(hint.hint) + "\" ";
							foreach(QuestHint hint2 in hintList)
							{
								// Equals skips the outer hint itself, which has already been
								// written on the line above.
								if(hint2.Equals(hint)==false)
								{
									if(hint2.quest_item_id == hint.quest_item_id)
									{
										dataString += hint2.hint_type + "= \"" + SecurityElement.Escape(hint2.hint) + "\" ";
										checkedList.Add(hint2);
										
									}
								}
							}
							
							dataString +=" />\n";
						}
					}
					
					dataString += "\t\t\t\t\t\t</hint>\n";
				}
				else
				{
					// This branch writes every hint of the state as an attribute on one element,
					// with no per-item grouping.
					dataString += "\t\t\t\t\t\t<hint st = \"" + pair.Key + "\" ";
					List<QuestHint> hintList = pair.Value;
					foreach(QuestHint hint in hintList)
					{
						dataString += hint.hint_type + "= \"" + SecurityElement.Escape(hint.hint) + "\" ";
					}
					dataString +=" />\n";
				}
			}
			
			dataString += "\t\t\t\t\t</hints>\n";
			dataString += "\t\t\t\t</quest>\n";
		}
		
		dataString += "\t\t\t</quests>\n";
		dataString += "</scene>\n\t</root>\n";
		
		// The string is written as it stands, with no parsing, so any mismatch in the hand-built
		// tags only shows up when the file is next loaded.
		File.WriteAllText(questInfoPath, dataString);
		
	}
	
	/// <summary>
	/// RemoveAll on the root element drops its children and its attributes, leaving an empty root.
	/// The file must exist and have a root element, or Load or the RemoveAll call throws.
	/// </summary>
	public void removeStartedQuestData()
	{
		XmlDocument startedQuestXML = new XmlDocument();
		string questInfoPath = null;
		questInfoPath = FileIO.getGameDataFolderPath() + "/Game Data/questInfo.xml";
		startedQuestXML.Load(questInfoPath);
		XmlNode roo = startedQuestXML.SelectSingleNode("root");
		roo.RemoveAll ();
		startedQuestXML.Save(questInfoPath);
		
	}
	
	/// <summary>
	/// Rebuilds the commands list from scratch. Commands are written in the order getCommandQueue
	/// enumerates them, and each keeps only its id and action.
	/// </summary>
	public void saveCommands()
	{
		XmlDocument commandXML = new XmlDocument();
		commandXML.Load(FileIO.getGameDataFolderPath()+"/Game Data/commands.xml");
		XmlNode commandsNode = commandXML.SelectSingleNode ("root/commands");
		// Clearing first means commands that are no longer queued vanish from the file, rather
		// than being merged with the new list.
		commandsNode.RemoveAll ();
		
		foreach (Command command in _command_manager.getCommandQueue()) 
		{
			XmlNode commandNode;			
			commandNode = commandXML.CreateNode(XmlNodeType.Element, "command" ,null);			
				
			XmlAttribute idAttribute = commandXML.CreateAttribute("id");
			idAttribute.Value = command.getCommandId().ToString();
			commandNode.Attributes.Append(idAttribute);
					
			XmlAttribute actionAttribute = commandXML.CreateAttribute("action");			
			actionAttribute.Value = command.getAction();			
			commandNode.Attributes.Append(actionAttribute);		
				
			commandsNode.AppendChild(commandNode);
		}

		commandXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/commands.xml");	
	}
	
	/// <summary>
	/// Replaces the whole inventory element with the current items. Each item's texture is stored
	/// by its Unity object name, so loading the inventory back needs a texture with that name.
	/// </summary>
	private void saveInventory()
	{
		XmlDocument inventoryXML = new XmlDocument();
		inventoryXML.Load(FileIO.getGameDataFolderPath()+"/Game Data/inventory.xml");
		XmlNode inventoryNode = inventoryXML.SelectSingleNode ("inventory");
		inventoryNode.RemoveAll ();
		
		foreach (InventoryItem item in _inventory.inventory_item_list) 
		{
			
			XmlNode itemNode = inventoryXML.CreateNode (XmlNodeType.Element, "inventoryItem" ,null);				
				
			XmlAttribute idAttribute = inventoryXML.CreateAttribute("id");
			idAttribute.Value = item._id.ToString ();
			itemNode.Attributes.Append (idAttribute);
					
			XmlAttribute nameAttribute = inventoryXML.CreateAttribute("name");			
			nameAttribute.Value = item._name;			
			itemNode.Attributes.Append(nameAttribute);
			
			XmlAttribute textureNameAttribute = inventoryXML.CreateAttribute("texName");			
			// _item_texture must be non-null for every item, since its name is read without a
			// check.
			textureNameAttribute.Value = item._item_texture.name;			
			itemNode.Attributes.Append(textureNameAttribute);
			
			XmlAttribute displayNameAttribute = inventoryXML.CreateAttribute("disName");			
			displayNameAttribute.Value = item._display_name;			
			itemNode.Attributes.Append(displayNameAttribute);
	
			inventoryNode.AppendChild(itemNode);
		}
		
		inventoryXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/inventory.xml");		
	}
	
	/// <summary>
	/// Builds the same quest layout as saveAllStartedQuest, but for the current quest only, as a
	/// DOM under currentQuest. Its quest_item elements have no is_found attribute, and no manual
	/// escaping is done, because XmlDocument escapes attribute values itself when it saves.
	/// </summary>
	private void saveCurrentQuest()
	{	
		XmlDocument gameDataXML = new XmlDocument();
		gameDataXML.Load(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
		XmlNode curQuestNode = gameDataXML.SelectSingleNode("root/currentQuest");
		// The old quest is cleared before the null check, so a null current quest still wipes what
		// was stored before.
		curQuestNode.RemoveAll();

		// When there is no current quest, the emptied node is saved and nothing more is written.
		if(_quest_manager._current_quest == null)
		{
			gameDataXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
			return;
		}
		
		Quest quest = _quest_manager._current_quest;
		
		XmlNode questNode = null;
		questNode = gameDataXML.CreateNode(XmlNodeType.Element, "quest" ,null);				
				
		XmlAttribute idAttribute = gameDataXML.CreateAttribute("id");
		idAttribute.Value = quest.getQuestId().ToString ();
		questNode.Attributes.Append (idAttribute);
				
		XmlAttribute typeAttribute = gameDataXML.CreateAttribute("type");			
		typeAttribute.Value = quest.getQuestType().ToString ();			
		questNode.Attributes.Append(typeAttribute);
		
		XmlAttribute stateAttribute = gameDataXML.CreateAttribute("state");			
		stateAttribute.Value = quest.getQuestState().ToString ();			
		questNode.Attributes.Append(stateAttribute);
		
		XmlAttribute nextQuestAttribute = gameDataXML.CreateAttribute("next_quest");			
		nextQuestAttribute.Value = quest.getNextQuest ().ToString ();			
		questNode.Attributes.Append(nextQuestAttribute);
		
		foreach(uint questItemId in quest.quest_item_list )
		{
			XmlNode questItemNode = null;
			questItemNode = gameDataXML.CreateNode(XmlNodeType.Element, "quest_item" ,null);
			
			XmlAttribute questItemIdAttribute = gameDataXML.CreateAttribute("id");			
			questItemIdAttribute.Value = questItemId.ToString ();			
			questItemNode.Attributes.Append(questItemIdAttribute);
			
			questNode.AppendChild(questItemNode);
		}
		
		
		// This matches the type check in saveAllStartedQuest, so both files hold the same shape
		// for COMPLETE_OBJECT quests.
		if(quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
		{
			XmlNode completeObjectBaseNode = null;
			completeObjectBaseNode = gameDataXML.CreateNode(XmlNodeType.Element, "completeObjectBase" ,null);
			XmlAttribute idAttr = gameDataXML.CreateAttribute("id");			
			idAttr.Value = quest.complete_object_base.ToString ();			
			completeObjectBaseNode.Attributes.Append(idAttr);
			questNode.AppendChild(completeObjectBaseNode);
		}
		
		XmlNode rewardsNode = null;
		rewardsNode = gameDataXML.CreateNode(XmlNodeType.Element, "rewards" ,null);
		
		foreach(uint rewardItemId in quest._reward_list )
		{
			XmlNode rewardItemNode = null;
			rewardItemNode = gameDataXML.CreateNode(XmlNodeType.Element, "reward_item" ,null);
			
			XmlAttribute rewardItemIdAttribute = gameDataXML.CreateAttribute("id");			
			rewardItemIdAttribute.Value = rewardItemId.ToString ();			
			rewardItemNode.Attributes.Append(rewardItemIdAttribute);
			
			rewardsNode.AppendChild(rewardItemNode);
		}
		
		questNode.AppendChild(rewardsNode);
		
		
		if(quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
		{
			
			XmlNode retainItemsNode = null;
			retainItemsNode = gameDataXML.CreateNode(XmlNodeType.Element, "retainItems" ,null);
			foreach(uint retainItemId in quest.retain_item_list )
			{
				XmlNode retainItemNode = null;
				retainItemNode = gameDataXML.CreateNode(XmlNodeType.Element, "retain_item" ,null);	
				
				XmlAttribute retainItemIdAttribute = gameDataXML.CreateAttribute("id");			
				retainItemIdAttribute.Value = retainItemId.ToString ();			
				retainItemNode.Attributes.Append(retainItemIdAttribute);
				
				retainItemsNode.AppendChild(retainItemNode);
				
			}
			questNode.AppendChild(retainItemsNode);
			
		}
		
		Dictionary<GameConstants.QUEST_EVENT_ID,List<ResponseObject>> eventReposeList = quest._quest_event_reponse_list;
		foreach(KeyValuePair<GameConstants.QUEST_EVENT_ID,List<ResponseObject>> pair in eventReposeList)
		{
			XmlNode questEventNode = null;
			questEventNode = gameDataXML.CreateNode(XmlNodeType.Element, "questEvent" ,null);	
				
			XmlAttribute typeAttr = gameDataXML.CreateAttribute("type");			
			typeAttr.Value = pair.Key.ToString ();			
			questEventNode.Attributes.Append(typeAttr);
			
			List<ResponseObject> reponseList = pair.Value;
			foreach(ResponseObject response in reponseList)
			{			
				XmlNode responseNode = null;
				responseNode = gameDataXML.CreateNode(XmlNodeType.Element, "response" ,null);
				
				XmlAttribute idAttr = gameDataXML.CreateAttribute("id");	
				idAttr.Value = response.id.ToString ();			
				responseNode.Attributes.Append(idAttr);
				
				XmlAttribute actionAttr = gameDataXML.CreateAttribute("action");	
				actionAttr.Value = response.action;			
				responseNode.Attributes.Append(actionAttr);
				
				questEventNode.AppendChild(responseNode);
			}
			questNode.AppendChild(questEventNode);
		}
		
		Dictionary<GameConstants.QUEST_STATE,List<QuestHint>> hintConfig = quest.hint_config._quest_hint_list;
		XmlNode hintsNode = null;
		hintsNode = gameDataXML.CreateNode(XmlNodeType.Element, "hints" ,null);
		
		
		foreach (KeyValuePair<GameConstants.QUEST_STATE,List<QuestHint>> pair in hintConfig)
		{
			if(pair.Key == GameConstants.QUEST_STATE.PROGRESS)
			{
				XmlNode hintNode = null;
				hintNode = gameDataXML.CreateNode(XmlNodeType.Element, "hint" ,null);
				
				XmlAttribute stAttr = gameDataXML.CreateAttribute("st");
				stAttr.Value = pair.Key.ToString();
				hintNode.Attributes.Append(stAttr);
				
				// This is the same grouping as in saveAllStartedQuest: one quest_item element per
				// item id, carrying one attribute per hint type, with checkedList skipping hints
				// that were already merged.
				List<QuestHint> hintList = pair.Value;
				List<QuestHint> checkedList = new List<QuestHint>();
				foreach(QuestHint hint in hintList)
				{
					if(checkedList.Contains(hint ) == false)
					{
						XmlNode questItemNode = null;
						questItemNode = gameDataXML.CreateNode(XmlNodeType.Element, "quest_item" ,null);
						
						XmlAttribute questItemIdAttribute = gameDataXML.CreateAttribute("id");			
						questItemIdAttribute.Value = hint.quest_item_id.ToString ();			
						questItemNode.Attributes.Append(questItemIdAttribute);
						
						// The attribute name comes from the hint type's enum name. Two hints of
						// the same type on one item leave only the later one, because Append
						// replaces same-named attributes.
						XmlAttribute hintAttribute = gameDataXML.CreateAttribute(hint.hint_type.ToString());	
						hintAttribute.Value = hint.hint;			
						questItemNode.Attributes.Append(hintAttribute);
						
						foreach(QuestHint hint2 in hintList)
						{
							if(hint2.Equals(hint)==false)
							{
								if(hint2.quest_item_id == hint.quest_item_id)
								{
									XmlAttribute hintAttribute2 = gameDataXML.CreateAttribute(hint2.hint_type.ToString());	
									hintAttribute2.Value = hint2.hint;			
									questItemNode.Attributes.Append(hintAttribute2);
									
									checkedList.Add(hint2);
									
								}
							}
						}
						
						hintNode.AppendChild(questItemNode);
						
					}
				}
				
				hintsNode.AppendChild(hintNode);
				
				
			}
			else
			{
				XmlNode hintNode = null;
				hintNode = gameDataXML.CreateNode(XmlNodeType.Element, "hint" ,null);
				
				XmlAttribute stAttr = gameDataXML.CreateAttribute("st");
				stAttr.Value = pair.Key.ToString();
				hintNode.Attributes.Append(stAttr);
				
				List<QuestHint> hintList = pair.Value;
				foreach(QuestHint hint in hintList)
				{					
		  		    
		  		    // The same replacement rule applies here: within one state, a later hint of an
		  		    // already-used type overwrites the earlier value.
		  		    XmlAttribute hintAttribute = gameDataXML.CreateAttribute(hint.hint_type.ToString());	
					hintAttribute.Value = hint.hint;			
					hintNode.Attributes.Append(hintAttribute);
				}
				
				hintsNode.AppendChild(hintNode);
			}
		}
		
		questNode.AppendChild(hintsNode);
		
		
		
		// The quest is attached only after it is fully built, so currentQuest ends up holding
		// exactly one quest element.
		curQuestNode.AppendChild(questNode);
		
		gameDataXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");	
	}
	
	/// <summary>
	/// A null sound name leaves the stored text as it was. The file is still saved, with no change
	/// in that case.
	/// </summary>
	private void saveCurrentBgSound()
	{
		XmlDocument gameDataXML = new XmlDocument();
		gameDataXML.Load(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
		// The currentBgSound element must already exist in gameData.xml, because its InnerText is
		// set without a null check.
		XmlNode curBgSoundNode = gameDataXML.SelectSingleNode("root/currentBgSound");
		if(_sound_manager._current_bg_sound_name != null)
		{
			curBgSoundNode.InnerText = _sound_manager._current_bg_sound_name;
		}
		
		gameDataXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");	
	}
	
	/// <summary>
	/// Sets a single flag and never resets it. Only clearGameData removes it again, by clearing all
	/// attributes of copperPlate.
	/// </summary>
	public void saveCopperPlateFound()
	{
		XmlDocument gameDataXML = new XmlDocument();
		gameDataXML.Load(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
		XmlNode copperPlateNode = gameDataXML.SelectSingleNode("root/copperPlate");
		XmlAttribute isFoundAttr = copperPlateNode.Attributes["isFound"];
		  if(isFoundAttr == null)
		  	isFoundAttr = gameDataXML.CreateAttribute("isFound");
		isFoundAttr.Value = "True" ;
		copperPlateNode.Attributes.Append(isFoundAttr);
		
		gameDataXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
	}
	
	/// <summary>
	/// Adds a coin element only when none with this id exists, so calling it twice for the same
	/// coin leaves one entry. The file is saved even when nothing changed.
	/// </summary>
	public void saveCoinInfo(Coin coin)
	{
		XmlDocument _gameDataXML = new XmlDocument();
		_gameDataXML.Load(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
		XmlNode copperPlateNode = _gameDataXML.SelectSingleNode("root/copperPlate");
		// The coin id is put straight into the XPath predicate and matched against the id
		// attribute's string form.
		XmlNode coinNode = _gameDataXML.SelectSingleNode("root/copperPlate/coin[@id='" + coin._id + "']");
		if(coinNode == null)
		{
			coinNode = _gameDataXML.CreateNode(XmlNodeType.Element, "coin",null);
			XmlAttribute idAttribute = _gameDataXML.CreateAttribute("id");
			idAttribute.Value = coin._id.ToString();
			coinNode.Attributes.Append(idAttribute);
			copperPlateNode.AppendChild(coinNode);
		}
		
		_gameDataXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
	}
	
	/// <summary>
	/// Works like saveCoinInfo, for journal pages: at most one page element per page id under the
	/// Journal element.
	/// </summary>
	public void saveFoundPageInfo(JournalPage page)
	{
		XmlDocument _gameDataXML = new XmlDocument();
		_gameDataXML.Load (FileIO.getGameDataFolderPath () + "/Game Data/gameData.xml");
		XmlNode iournalNode = _gameDataXML.SelectSingleNode ("root/Journal");
		XmlNode pageNode = _gameDataXML.SelectSingleNode ("root/Journal/page[@id='" + page._page_id + "']");
		if(pageNode == null)
		{
			pageNode = _gameDataXML.CreateNode(XmlNodeType.Element, "page",null);
			XmlAttribute idAttribute = _gameDataXML.CreateAttribute("id");
			idAttribute.Value = page._page_id.ToString();
			pageNode.Attributes.Append(idAttribute);
			iournalNode.AppendChild(pageNode);
		}
		
		_gameDataXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
	}
	
	/// <summary>
	/// Overwrites the stored list instead of appending to it, so the caller must pass every screen
	/// shown so far. Example: ["intro", "map"] is stored as "intro,map", and an empty list stores
	/// empty text.
	/// </summary>
	public void saveTutorialScreenDisplayed(List<string> screen_label_list)
	{
		XmlDocument _gameDataXML = new XmlDocument();
		_gameDataXML.Load (FileIO.getGameDataFolderPath () + "/Game Data/gameData.xml");
		XmlNode tutorialNode = _gameDataXML.SelectSingleNode ("root/tutorialScreens");
		string savedLabelStr = string.Empty;
		 savedLabelStr = string.Join(",", screen_label_list.ToArray());
		tutorialNode.InnerText = savedLabelStr;
		
		_gameDataXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
	}
	
	/// <summary>
	/// Resets every gameData.xml section that the other methods here write: the current quest,
	/// copper plate flag and coins, background sound, journal pages and tutorial screens. The root
	/// element and the section elements themselves remain.
	/// </summary>
	public void clearGameData()
	{
		XmlDocument _gameDataXML = new XmlDocument();
		_gameDataXML.Load(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
		
		XmlNode currentQuestNode = _gameDataXML.SelectSingleNode("root/currentQuest");
		currentQuestNode.RemoveAll();
		
		XmlNode copperPlateNode = _gameDataXML.SelectSingleNode("root/copperPlate");
		// XmlNode.RemoveAll on the element also removes its attributes. Together these two calls
		// drop the isFound flag and every coin child.
		copperPlateNode.Attributes.RemoveAll();
		copperPlateNode.RemoveAll();
		
		XmlNode curBgSoundNode = _gameDataXML.SelectSingleNode("root/currentBgSound");
		curBgSoundNode.InnerText = string.Empty;
		
		XmlNode journalNode = _gameDataXML.SelectSingleNode("root/Journal");
		journalNode.RemoveAll();
		
		XmlNode tutorialNode = _gameDataXML.SelectSingleNode ("root/tutorialScreens");
		tutorialNode.InnerText = string.Empty;
		
		_gameDataXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/gameData.xml");
	}
	
	/// <summary>
	/// Empties the inventory element without loading any manager state. It gives the same result as
	/// saveInventory would with an empty item list.
	/// </summary>
	public void deleteInventory()
	{
		XmlDocument _inventoryXML = new XmlDocument();
		_inventoryXML.Load(FileIO.getGameDataFolderPath()+"/Game Data/inventory.xml");
		XmlNode inventoryNode = _inventoryXML.SelectSingleNode ("inventory");
		inventoryNode.RemoveAll ();
		
		_inventoryXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/inventory.xml");
	}
	
	/// <summary>
	/// Empties the commands element, which matches what saveCommands writes for an empty queue.
	/// </summary>
	public void removeCommandsFromXml()
	{
		XmlDocument commandXML = new XmlDocument();
		commandXML.Load(FileIO.getGameDataFolderPath()+"/Game Data/commands.xml");
		XmlNode commandsNode = commandXML.SelectSingleNode ("root/commands");
		commandsNode.RemoveAll ();
		
		commandXML.Save(FileIO.getGameDataFolderPath()+"/Game Data/commands.xml");	
	}
	
	
	/// <summary>
	/// Searches top-level hidden objects first, then those nested inside dialogues, and returns the
	/// first node whose id attribute equals the id's decimal string, or null. Every object element
	/// visited must have an id attribute, or the lookup throws.
	/// </summary>
	private XmlNode getHONodeById(uint object_id)
	{
		XmlNodeList nodes = _sceneXML.SelectNodes("root/scene/hiddenObjects/object");
		
		foreach(XmlNode node in nodes)
		{	
			if(node.Attributes["id"].Value.ToString() == object_id.ToString())
			{
				return node;
			}
		}
		
		nodes = _sceneXML.SelectNodes("root/scene/dialogues/dialogue/hiddenObjects/object");
		
		foreach(XmlNode node in nodes)
		{	
			if(node.Attributes["id"].Value == object_id.ToString())
			{
				return node;
			}
		}
		return null;
	}
	
	
	
	/// <summary>
	/// GetElementsByTagName finds object elements at any depth, in document order, so the first
	/// element anywhere with a matching id wins. Every object element in the scene must carry an id
	/// attribute.
	/// </summary>
	private XmlNode getSpriteObjectNodeById(uint object_id)
	{
		XmlNodeList nodes = _sceneXML.GetElementsByTagName("object");
		
		foreach(XmlNode node in nodes)
		{	
			if(node.Attributes["id"].Value.ToString() == object_id.ToString() )
			{
				return node;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Reloads the scene file into the shared document and rebuilds one quest's hints element from
	/// its hint configuration. The quest element must already exist in the scene file.
	/// </summary>
	public void saveQuestHints(string scene_name, Quest quest)
	{
		string sceneXmlName = scene_name+".xml";
		_sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
		
		//Hints Node for the Quest
		XmlNode hintsNode = _sceneXML.SelectSingleNode ("root/scene/quests/quest[@id = '" + quest.getQuestId() + "']/hints");
		if(hintsNode == null)
		{
			hintsNode = _sceneXML.CreateNode(XmlNodeType.Element, "hints",null);
			XmlNode questNode = _sceneXML.SelectSingleNode ("root/scene/quests/quest[@id = '" + quest.getQuestId () + "']");
			questNode.AppendChild(hintsNode);
		}
		
		// RemoveAll clears both children and attributes. The immediate save stores the emptied
		// hints on disk before the rebuild, and the final save stores the rebuilt version.
		hintsNode.RemoveAll();
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
			
		foreach (KeyValuePair<GameConstants.QUEST_STATE,List<QuestHint>> pair in quest.hint_config._quest_hint_list)
		{
		    XmlNode hintNode = _sceneXML.CreateNode(XmlNodeType.Element,"hint",null);
			
			XmlAttribute stAttr =  _sceneXML.CreateAttribute("st");
			stAttr.Value = pair.Key.ToString();
			hintNode.Attributes.Append(stAttr);
			
			List<QuestHint> hintList = pair.Value;
			foreach(QuestHint hint in hintList)
			{
			   // This comparison relies on the enum's ToString giving its member name, so it
			   // matches the QUEST_STATE.PROGRESS checks used elsewhere.
			   if(stAttr.Value == "PROGRESS")
			   {
				    XmlNode questItemnodeNode;
				    questItemnodeNode = null;
				    // Looks for a quest_item already built in this hint element for the same item,
				    // so all hint types for that item share one element.
				    foreach (XmlNode node in hintNode.ChildNodes)
					{
						if(node.Attributes["id"].Value == hint.quest_item_id.ToString())
						{
							questItemnodeNode = node;
							break;
						}
					}
					if(questItemnodeNode == null)
					{
			    	   questItemnodeNode = _sceneXML.CreateNode(XmlNodeType.Element, "quest_item",null);
			    	   XmlAttribute questItemIdAttrr =  _sceneXML.CreateAttribute("id");
				       questItemIdAttrr.Value = hint.quest_item_id.ToString();			
					   questItemnodeNode.Attributes.Append(questItemIdAttrr);
					}
					
					XmlAttribute hintAttr =  _sceneXML.CreateAttribute(hint.hint_type.ToString());
				    hintAttr.Value = hint.hint;						
					questItemnodeNode.Attributes.Append(hintAttr);
					
					
					// AppendChild on a node that is already in the tree moves it instead of
					// copying it. Example: hints (5, A), (6, A), (5, B) leave quest_item 6 first
					// and quest_item 5 last, because 5 is moved on the third hint.
					hintNode.AppendChild(questItemnodeNode);
			   }
			   else
			   	{
				        XmlAttribute hintAttr =  _sceneXML.CreateAttribute(hint.hint_type.ToString());
					    hintAttr.Value = hint.hint;						
						hintNode.Attributes.Append(hintAttr);
			   	}
			}
			
			hintsNode.AppendChild(hintNode);
		}
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
	}
	
	/// <summary>
	/// Overwrites next_quest on the quest's scene element. Both the element and its next_quest
	/// attribute must already exist, because neither is created here.
	/// </summary>
	public void saveNextQuestId(string scene_name,Quest quest,uint next_quest_id)
	{
		string sceneXmlName = scene_name+".xml";
		_sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
		
		XmlNode questNode = _sceneXML.SelectSingleNode ("root/scene/quests/quest[@id = '" + quest.getQuestId() + "']");
		
		XmlAttribute nextQuestAttri = questNode.Attributes["next_quest"];
		nextQuestAttri.Value = next_quest_id.ToString ();
		
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
	}
	
	/// <summary>
	/// Replaces the scene's event sound list with the dictionary's entries, one sound element per
	/// event id. It creates the sounds and eventSounds containers when they are missing.
	/// </summary>
	public void saveEventSoundList(string scene_name, Dictionary<GameConstants.EVENT_ID, string> event_sound_list)
	{
		string sceneXmlName = scene_name+".xml";
		_sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
		XmlNode sceneNode = _sceneXML.SelectSingleNode ("root/scene");
		
		XmlNode soundsNode = _sceneXML.SelectSingleNode("root/scene/sounds");
		XmlNode event_soundsNode = _sceneXML.SelectSingleNode("root/scene/sounds/eventSounds");
		
		if(soundsNode == null)
			soundsNode = _sceneXML.CreateNode(XmlNodeType.Element,"sounds",null);
		
		if(event_soundsNode == null)
			event_soundsNode = _sceneXML.CreateNode(XmlNodeType.Element,"eventSounds",null);
		else
			event_soundsNode.RemoveAll ();
		
		foreach(KeyValuePair<GameConstants.EVENT_ID, string> kvp in event_sound_list)
		{
			
			XmlNode soundNode = _sceneXML.CreateNode(XmlNodeType.Element,"sound",null);
			XmlAttribute etypeAttribute = _sceneXML.CreateAttribute("etype");
			etypeAttribute.Value = kvp.Key.ToString();
			XmlAttribute sndAttribute = _sceneXML.CreateAttribute("snd");
			sndAttribute.Value = kvp.Value.ToString();
			soundNode.Attributes.Append(etypeAttribute);
			soundNode.Attributes.Append(sndAttribute);
			event_soundsNode.AppendChild(soundNode);
		}
		
		// Appending nodes that already exist moves them to the end of their parent. The result is
		// still a single sounds element and a single eventSounds element.
		soundsNode.AppendChild(event_soundsNode);
		sceneNode.AppendChild(soundsNode);
		
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
	}
	
	/// <summary>
	/// The profiles file must have a currentProfile element under profiles.
	/// </summary>
	public void setCurrentProfile(string profile_name)
	{
		XmlDocument profileXML = new XmlDocument();
		string profilesPath = null;
		profilesPath = FileIO.getProfilesFolderPath() + "/Profiles/profiles.xml";
		profileXML.Load(profilesPath);
		XmlNode cur_profile_node = profileXML.SelectSingleNode("profiles/currentProfile");
		cur_profile_node.InnerText = profile_name;
		
		profileXML.Save(profilesPath);
	}
	
	/// <summary>
	/// Matches on the n attribute only. Profiles without that attribute are skipped, and the first
	/// match wins when several share a name.
	/// </summary>
	private XmlNode getProfileNodeByName(XmlDocument profileXML, string user_name)
	{
		foreach(XmlNode node in profileXML.SelectNodes("profiles/profile"))
		{
			XmlAttribute nameAttr = node.Attributes["n"];
			if(nameAttr != null && nameAttr.Value == user_name)
			{
				return node;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Inserts a new profile or updates the one with the same name. The update path requires every
	/// one of the eight attributes to already exist on the stored node.
	/// </summary>
	public void saveUserProfile(Profile profile)
	{
		XmlDocument profileXML = new XmlDocument();
		string profilesPath = null;
		profilesPath = FileIO.getProfilesFolderPath() + "/Profiles/profiles.xml";
		profileXML.Load(profilesPath);
		XmlNode profilesNode = profileXML.SelectSingleNode ("profiles");
		XmlNode newProfileNode = getProfileNodeByName(profileXML, profile.user_name);
		if(newProfileNode == null)
		{
			newProfileNode = profileXML.CreateNode(XmlNodeType.Element, "profile" ,null);
			
			XmlAttribute nameAttribute = profileXML.CreateAttribute("n");
			nameAttribute.Value = profile.user_name;
			newProfileNode.Attributes.Append(nameAttribute);
			
			XmlAttribute currentSceneAttribute = profileXML.CreateAttribute("currentScene");
			currentSceneAttribute.Value = profile.current_scene;
			newProfileNode.Attributes.Append(currentSceneAttribute);
			
			XmlAttribute musicAttribute = profileXML.CreateAttribute("music");
			// The invariant culture keeps the decimal point fixed whatever the system locale is.
			// For example, a volume of 0.5 is written as "0.5", never "0,5", so it parses the same
			// way on any machine.
			musicAttribute.Value = profile.music_volume.ToString(CultureInfo.InvariantCulture);
			newProfileNode.Attributes.Append(musicAttribute);
		
			XmlAttribute sfxAttribute = profileXML.CreateAttribute("sfx");
			sfxAttribute.Value = profile.sfx_volume.ToString(CultureInfo.InvariantCulture);
			newProfileNode.Attributes.Append(sfxAttribute);
			
			XmlAttribute screenModeAttribute = profileXML.CreateAttribute("screenMode");
			screenModeAttribute.Value = profile.screen_mode.ToString();
			newProfileNode.Attributes.Append(screenModeAttribute);
			
			XmlAttribute difficultyAttribute = profileXML.CreateAttribute("difficulty");
			difficultyAttribute.Value = profile.difficulty.ToString();
			newProfileNode.Attributes.Append(difficultyAttribute);
			
			XmlAttribute isTutorialOn = profileXML.CreateAttribute("isTutorialOn");
			isTutorialOn.Value = profile.is_tutorial_on.ToString();
			newProfileNode.Attributes.Append(isTutorialOn);
			
			XmlAttribute isGameCompleted = profileXML.CreateAttribute("isGameCompleted");
			isGameCompleted.Value = profile.is_game_completed.ToString();
			newProfileNode.Attributes.Append(isGameCompleted);
			
			profilesNode.AppendChild(newProfileNode);
		}
		else
		{
			newProfileNode.Attributes["n"].Value = profile.user_name;
			newProfileNode.Attributes["currentScene"].Value = profile.current_scene;
			newProfileNode.Attributes["music"].Value = profile.music_volume.ToString(CultureInfo.InvariantCulture);
			newProfileNode.Attributes["sfx"].Value = profile.sfx_volume.ToString(CultureInfo.InvariantCulture);
			newProfileNode.Attributes["screenMode"].Value = profile.screen_mode.ToString();
			newProfileNode.Attributes["difficulty"].Value = profile.difficulty.ToString();
			newProfileNode.Attributes["isTutorialOn"].Value = profile.is_tutorial_on.ToString();
			newProfileNode.Attributes["isGameCompleted"].Value = profile.is_game_completed.ToString();
		}
		
		profileXML.Save(profilesPath);
	}
	
	/// <summary>
	/// Removes the profile entry, recursively deletes the user's folder under Profiles, and clears
	/// currentProfile if it names this user. That last step also runs when no profile entry
	/// matched.
	/// </summary>
	public void deleteUserProfile(string user_name)
	{
		XmlDocument profileXML = new XmlDocument();
		string profilePath = null;
		string userFolderPath = null;	
		profilePath = Path.Combine(FileIO.getProfilesFolderPath(), "Profiles");
		profilePath = Path.Combine(profilePath, "profiles.xml");
		userFolderPath = Path.Combine(FileIO.getProfilesFolderPath(), "Profiles");
		userFolderPath = Path.Combine(userFolderPath, user_name);
		profileXML.Load(profilePath);
		XmlNode profilesNode = profileXML.SelectSingleNode ("profiles");
		XmlNode newProfileNode = getProfileNodeByName(profileXML, user_name);
		if(newProfileNode != null)
		{
			profilesNode.RemoveChild(newProfileNode);
			
			if(Directory.Exists(userFolderPath))
			{
				// A failed delete is logged and swallowed, so the XML changes below are still
				// saved even when the folder stays on disk.
				try
				{	
					    Directory.Delete(userFolderPath, true);
				}
				catch(System.Exception e  )
				{
					Debug.Log("Delete Directory at Path failed : " + userFolderPath + " Data = " + e.Data + " e.Message = " + e.Message);
				}
			}
		}
		 
		XmlNode cur_profile_node = profileXML.SelectSingleNode("profiles/currentProfile");
		if(cur_profile_node.InnerText.ToString() == user_name)
		{
			cur_profile_node.InnerText = null;
		}
		
		profileXML.Save(profilePath);
	}

	
	/// <summary>
	/// Adds or updates the looping-sound entry for this sound name under sounds/loopPlayingSounds,
	/// recording the item id. It creates both containers when they are missing.
	/// </summary>
	public void saveSoundPlayingInLoop(string sound_name, uint id, string scene_name)
	{
		string sceneXmlName = scene_name+".xml";
		_sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
		XmlNode sceneNode = _sceneXML.SelectSingleNode("root/scene");
		XmlNode soundsNode = _sceneXML.SelectSingleNode("root/scene/sounds");
		XmlNode loopPlayingSoundsNode = _sceneXML.SelectSingleNode("root/scene/sounds/loopPlayingSounds");
		if(soundsNode == null)
			soundsNode = _sceneXML.CreateNode(XmlNodeType.Element,"sounds",null);
		if(loopPlayingSoundsNode == null)
			loopPlayingSoundsNode = _sceneXML.CreateNode(XmlNodeType.Element,"loopPlayingSounds",null);
		
		// The sound name is inserted into the XPath inside single quotes, so it must not contain a
		// single quote.
		XmlNode loopPlayingSoundNode = _sceneXML.SelectSingleNode("root/scene/sounds/loopPlayingSounds/sound[@snd='" + sound_name + "']");
		if(loopPlayingSoundNode == null)
			loopPlayingSoundNode = _sceneXML.CreateNode(XmlNodeType.Element,"sound",null);
		XmlAttribute sndAttr = loopPlayingSoundNode.Attributes["snd"];
		  if(sndAttr == null)
		  	sndAttr = _sceneXML.CreateAttribute("snd");
		sndAttr.Value = sound_name;
		loopPlayingSoundNode.Attributes.Append(sndAttr);
		
		XmlAttribute idAttr = loopPlayingSoundNode.Attributes["item_id"];
		  if(idAttr == null)
		  	idAttr = _sceneXML.CreateAttribute("item_id");
		idAttr.Value = id.ToString();
		loopPlayingSoundNode.Attributes.Append(idAttr);
		
		// Re-appending existing nodes moves them to the end of their parents, so only one entry
		// per sound name is kept.
		loopPlayingSoundsNode.AppendChild(loopPlayingSoundNode);
		soundsNode.AppendChild(loopPlayingSoundsNode);
		sceneNode.AppendChild(soundsNode);
		
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
	}
	
	/// <summary>
	/// Removes only the first sound element with this name. The file is saved even when nothing
	/// matched.
	/// </summary>
	public void removeSoundPlayingInLoop(string sound_name, string scene_name)
	{
		string sceneXmlName = scene_name+".xml";
		_sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
		
		XmlNode loopPlayingSoundNode = _sceneXML.SelectSingleNode("root/scene/sounds/loopPlayingSounds/sound[@snd='" + sound_name + "']");
		if(loopPlayingSoundNode != null)
			loopPlayingSoundNode.ParentNode.RemoveChild(loopPlayingSoundNode);
		
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
	}
	
	/// <summary>
	/// Adds or updates one anim element per id under loopingAnimations, storing its current label.
	/// Calling it again for the same id replaces the label instead of adding a second entry.
	/// </summary>
	public void saveAnimationsPlayingInLoop(string scene_name, uint id, string anim_label)
	{
		string sceneXmlName = scene_name+".xml";
		_sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
		XmlNode sceneNode = _sceneXML.SelectSingleNode("root/scene");
		XmlNode loopingAnimationsNode = _sceneXML.SelectSingleNode("root/scene/loopingAnimations");
		if(loopingAnimationsNode == null)
			loopingAnimationsNode = _sceneXML.CreateNode(XmlNodeType.Element,"loopingAnimations",null);		
		XmlNode animNode = _sceneXML.SelectSingleNode("root/scene/loopingAnimations/anim[@id='" + id + "']");
		if(animNode == null)
			animNode = _sceneXML.CreateNode(XmlNodeType.Element,"anim",null);
		XmlAttribute idAttr = animNode.Attributes["id"];
		  if(idAttr == null)
		  	idAttr = _sceneXML.CreateAttribute("id");
		idAttr.Value = id.ToString();
		animNode.Attributes.Append(idAttr);
		
		XmlAttribute labelAttr = animNode.Attributes["label"];
		if(labelAttr == null)
			labelAttr = _sceneXML.CreateAttribute("label");
		labelAttr.Value = anim_label;
		animNode.Attributes.Append(labelAttr);
				
		loopingAnimationsNode.AppendChild(animNode);
		sceneNode.AppendChild(loopingAnimationsNode);
		
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
	}
	
	/// <summary>
	/// Sets is_loaded to "True" on the scene element and never resets it.
	/// </summary>
	public void saveIsSceneLoaded(string scene_name)
	{
		string sceneXmlName = scene_name+".xml";
		_sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
		
		XmlNode sceneNode = _sceneXML.SelectSingleNode("root/scene");
		
		XmlAttribute is_loaded_attr = sceneNode.Attributes["is_loaded"];
		if(is_loaded_attr == null)
			is_loaded_attr = _sceneXML.CreateAttribute("is_loaded");
		is_loaded_attr.Value = "True";
		sceneNode.Attributes.Append(is_loaded_attr);
		
		_sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
	}
	
	/// <summary>
	/// Uses a local document, not the shared field, so it leaves whatever scene the field holds
	/// untouched. A null or empty scene name skips the call entirely, and the three list strings
	/// are stored as given.
	/// </summary>
	public void saveSceneState(string scene_name,string open_dialogue_list,string movie_playing_list, string showing_vo_list)
	{
		if(scene_name !=null &&scene_name != string.Empty)
		{
			
			XmlDocument sceneXML = new XmlDocument();
			string sceneXmlName = scene_name+".xml";
			sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
			
			XmlNode sceneNode = sceneXML.SelectSingleNode("root/scene");
			
			XmlNode sceneStateNode = sceneXML.SelectSingleNode("root/scene/SceneState");
			if(sceneStateNode == null)
			   	sceneStateNode = sceneXML.CreateNode(XmlNodeType.Element,"SceneState",null);
			   
			XmlNode openDialoguesNode = sceneXML.SelectSingleNode("root/scene/SceneState/OpenDialogues");
			if(openDialoguesNode == null)
			   openDialoguesNode = sceneXML.CreateNode(XmlNodeType.Element,"OpenDialogues",null);
			
			XmlNode playingVideosNode = sceneXML.SelectSingleNode("root/scene/SceneState/PlayingVideos");
			if(playingVideosNode == null)
				playingVideosNode = sceneXML.CreateNode(XmlNodeType.Element,"PlayingVideos",null);
			
			XmlNode showingVoNode = sceneXML.SelectSingleNode("root/scene/SceneState/ShowingVo");
			if(showingVoNode == null)
				showingVoNode = sceneXML.CreateNode(XmlNodeType.Element,"ShowingVo",null);
			
			openDialoguesNode.InnerText = open_dialogue_list;
			playingVideosNode.InnerText = movie_playing_list;
			showingVoNode.InnerText = showing_vo_list;
			
			// The child elements are appended whether they are new or already present. Existing
			// ones are moved instead of duplicated, so SceneState keeps one of each.
			sceneStateNode.AppendChild(openDialoguesNode);
			sceneStateNode.AppendChild(playingVideosNode);
			sceneStateNode.AppendChild(showingVoNode);
			sceneNode.AppendChild(sceneStateNode);
			sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
			
		}
		
	}
	
	/// <summary>
	/// Empties SceneState but keeps the element. The file is saved only when that element exists.
	/// </summary>
	public void removeSceneState(string scene_name)
	{
		XmlDocument sceneXML = new XmlDocument();
		string sceneXmlName = scene_name+".xml";
		sceneXML.Load(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);
		
		XmlNode sceneStateNode = sceneXML.SelectSingleNode("root/scene/SceneState");
		if(sceneStateNode != null)
		{
			sceneStateNode.RemoveAll();
			sceneXML.Save(FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneXmlName);	
		}
		
	}
	
	
}
