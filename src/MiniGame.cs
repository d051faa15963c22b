/*
 * Holds one mini-game's id, name and completion flag, plus a HiddenObjectConfig whose
 * event-to-response map decides what the game does. Each on* handler looks up its own mini-game
 * EVENT_ID in that map and, if a list is there, passes it to CommandManager with no target object.
 * The three-argument constructor copies the given map and fetches CommandManager from the
 * GameGlobals object, which must exist in the scene at that moment.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core;

public class MiniGame 
{
	private uint _id;
	
	private string _name;
	
	private bool _is_complete;
	
	private HiddenObjectConfig _config;
	
	private CommandManager _command_manager;
		
	public MiniGame(uint id, string name)
	{
		_config = new HiddenObjectConfig();
		
		_id = id;
		
		_name = name;

        _config = new HiddenObjectConfig();
	}
	
	public MiniGame(uint id, string name, Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> event_reponse_list)
	{	
		_config = new HiddenObjectConfig();
		
		_command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
		
		_id = id;
		
		_name = name;
		
		// The copy constructor gives this mini-game its own dictionary, so later adds or removes
		// on the caller's map don't reach it. The response lists inside are still the same list
		// objects.
		_config._event_reponse_list = new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>(event_reponse_list);
	}
	
	public uint id
    {
        get{ return _id;}
    }
	
	public string name
    {
        get{ return _name;}
    }
	
	public bool is_complete
    {
        get{ return _is_complete;}
    }
	
	public HiddenObjectConfig config
    {
        get{ return _config;}
    }
	
	public void startMiniGame()
	{
	}
	
	private void onMiniGameStart(BaseEvent evt)
	{
		// The ContainsKey check lets an event with no configured responses do nothing, instead of
		// the indexer throwing KeyNotFoundException.
		if(_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MINI_GAME_START))
		{
			List<ResponseObject> response = _config._event_reponse_list[GameConstants.EVENT_ID.MINI_GAME_START];
			
			_command_manager.executeCommandList(response, null);
		}
	}
	
	private void onMiniGameSkip(BaseEvent evt)
	{
		if(_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MINI_GAME_SKIP))
		{
			List<ResponseObject> response = _config._event_reponse_list[GameConstants.EVENT_ID.MINI_GAME_SKIP];
			
			_command_manager.executeCommandList(response, null);
		}
	}
	
	private void onMiniGameWon(BaseEvent evt)
	{
		if(_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MINI_GAME_WIN))
		{
			List<ResponseObject> response = _config._event_reponse_list[GameConstants.EVENT_ID.MINI_GAME_WIN];
			
			_command_manager.executeCommandList(response, null);
		}
	}
	
	private void onMiniGameLost(BaseEvent evt)
	{
		if(_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MINI_GAME_LOOSE))
		{
			List<ResponseObject> response = _config._event_reponse_list[GameConstants.EVENT_ID.MINI_GAME_LOOSE];
			
			_command_manager.executeCommandList(response, null);
		}
	}
	
	/// <summary>
	/// Completion is recorded only through this setter; the win handler runs the win responses
	/// without changing the flag.
	/// </summary>
	public void setIsComplete(bool is_complete)
	{
		_is_complete = is_complete;
	}
}
