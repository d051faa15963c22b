/*
 * Draws the gem tray of the leaf mini game and keeps its leaves ordered by depth. Update turns the
 * static LeavesGemMovement.GemNumber, set when a gem is collected, into an index whose
 * CollectedGems flag then stays set, and OnGUI draws each slot either as an empty holder or, once
 * flagged, as its collected texture. LeafManager calls changeLeaveDepthToTop on the leaf it grabs,
 * which reassigns z values and re-sorts _leafs_list. Start also schedules the tutorial screen,
 * which onHintClicked closes, and Update times the skip button.
 */
using UnityEngine;


[ExecuteInEditMode]

public class LeafGUI : MonoBehaviour 
{
	public Texture GemHolderPanel;
	
	public Texture [] GemHolderArray;
	public Texture [] CollectedGemHolderArray;
	
	private float GemStartPos;
	private Rect [] GemRects;
	private Rect [] CurrentGemRect;
	
	private bool [] CollectedGems;
	
	public GameObject [] _leafs_list;
	
	private int GemIndex = -1;
	
	private float TextureOffset = 58;
	
	private MiniGameController controllerToSkip;
	public GUISkin _style;
	private bool _show_skip_button;
	private float _skip_button_timer;
	private ProfileManager _profile_manager;
	private Tutorial _tutorial;
	private bool _is_tutorial_on;
	public GameObject _tutorial_hit_blocker;
	private ResolutionManager _resolution_manager;
	
	void  Start (){
		if(GameObject.Find("GameGlobals") != null)
		{
			_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
			_tutorial = GameObject.Find("GameGlobals").GetComponent<Tutorial>();
			_resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
		}
		
		if(_profile_manager != null && _profile_manager.current_user_profile.is_tutorial_on)
		{
			Invoke("showTutorialScreen",0.5f);
		}
		
		controllerToSkip = GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>();
		
		// One flag per gem number "0" to "6" matched in Update; the loop below indexes it with
		// CollectedGemHolderArray.Length, so that array can hold at most seven textures.
		CollectedGems = new bool[7];
		
			for (int i=0;i<CollectedGemHolderArray.Length;i++) 
			{
				CollectedGems[i] = false;
			}

		if (Screen.width > 430) 
		{
			TextureOffset = Screen.width/64f +50;
		} 
		else 
		{
			TextureOffset = Screen.width/64f;
		}
		// Unlike the guarded lookups above, this line and OnGUI read _resolution_manager directly,
		// so the scene needs GameGlobals with a ResolutionManager.
		TextureOffset *= _resolution_manager.x_resolution_ration;
		GemRects = new Rect[GemHolderArray.Length];
		CurrentGemRect = new Rect[CollectedGemHolderArray.Length];
		for (int i=0;i<CollectedGemHolderArray.Length;i++) 
		{
			GemRects[i] = new Rect(GemStartPos * i + ((Screen.width > 430) ? 15 : 0), Screen.height - CollectedGemHolderArray[i].height-10, CollectedGemHolderArray[i].width,CollectedGemHolderArray[i].height);
			GemRects[i] = new Rect(GemRects[i].x * _resolution_manager.x_resolution_ration, GemRects[i].y * _resolution_manager.y_resolution_ration,GemRects[i].width* _resolution_manager.min_resolution_ratio,GemRects[i].height* _resolution_manager.min_resolution_ratio);
		}
		sortLeavesByDepth();
	}

	void  Update (){
		// GemNumber keeps the last gem's number, so its flag is set again every frame; any other
		// value, including null at the start, only resets GemIndex.
		if(LeavesGemMovement.GemNumber == "0")
		{
			GemIndex = 0;
			CollectedGems[GemIndex] = true;
		}
		else if(LeavesGemMovement.GemNumber == "1")
		{
			GemIndex = 1;
			CollectedGems[GemIndex] = true;
		}
		else if(LeavesGemMovement.GemNumber == "2")
		{
			GemIndex = 2;
			CollectedGems[GemIndex] = true;
		}
		else if(LeavesGemMovement.GemNumber == "3")
		{
			GemIndex = 3;
			CollectedGems[GemIndex] = true;
		}
		else if(LeavesGemMovement.GemNumber == "4")
		{
			GemIndex = 4;
			CollectedGems[GemIndex] = true;
		}
		else if(LeavesGemMovement.GemNumber == "5")
		{
			GemIndex = 5;
			CollectedGems[GemIndex] = true;
		}
		else if(LeavesGemMovement.GemNumber == "6")
		{
			GemIndex = 6;
			CollectedGems[GemIndex] = true;
		}
		else
		{
			GemIndex = -1;
		}
		if(!_show_skip_button)
		{
			_skip_button_timer += Time.deltaTime;
		}
		if(_skip_button_timer >= Config.MINI_GAME_SKIP_TIME)
		{
			_skip_button_timer = Config.MINI_GAME_SKIP_TIME;
			_show_skip_button = true;
		}
	}

	void  OnGUI (){
		for (int i=0;i<GemHolderArray.Length;i++) 
		{
			GemStartPos = TextureOffset + GemHolderArray[i].width* _resolution_manager.x_resolution_ration -12* _resolution_manager.x_resolution_ration;
			// Centres the row: with seven 50-pixel holders, ratios of 1 and a 1024-pixel screen,
			// the start is 512 - 7*65/2 - 25 = 259.5, and slot 1 sits 65 further along, at 324.5.
			GemStartPos = Screen.width/2 - GemHolderArray.Length * (GemHolderArray[i].width+15) * _resolution_manager.min_resolution_ratio/2-25 * _resolution_manager.min_resolution_ratio;
			CurrentGemRect[i] = new Rect(GemStartPos + (GemHolderArray[i].width+15)*i * _resolution_manager.min_resolution_ratio, Screen.height - ((GemHolderArray[i].height+10) * _resolution_manager.y_resolution_ration), GemHolderArray[i].width * _resolution_manager.min_resolution_ratio,GemHolderArray[i].height * _resolution_manager.min_resolution_ratio);
			if(!CollectedGems[i])
			{
				GUI.DrawTexture(CurrentGemRect[i],GemHolderArray[i]);
			}
			else
			{
				// A collected gem uses the rect this slot had on the previous frame, because
				// GemRects is updated only after drawing.
				GUI.DrawTexture(GemRects[i],CollectedGemHolderArray[i]);
			}
			GemRects[i] = CurrentGemRect[i];
		 }	
	}

	public GameObject getTopMostLeaf()
	{
		// Returns the leaf with the largest z, which after sortLeavesByDepth is element 0.
		GameObject topMostLeaf = _leafs_list[0];
		for(int i=0;i<_leafs_list.Length;i++)
		{
			if(_leafs_list[i].transform.position.z > topMostLeaf.transform.position.z)
			{
				topMostLeaf = _leafs_list[i];
			}
		}
		return topMostLeaf;
	}
	
	public void changeLeaveDepthToTop(GameObject game_object)
	{
		for(int i=0;i<_leafs_list.Length;i++)
		{
			if(_leafs_list[i] == game_object)
			{
				// The list runs in descending z, so the chosen leaf takes the smallest z and each
				// later leaf moves to its predecessor's: z = 30, 20, 10 with the first raised
				// becomes 10, 30, 20, and re-sorting puts it last with the others' order kept.
				float z_point = _leafs_list[_leafs_list.Length-1].transform.position.z;
				for(int j=_leafs_list.Length-1;j>i;j--)
				{
					_leafs_list[j].transform.position = new Vector3(_leafs_list[j].transform.position.x,_leafs_list[j].transform.position.y,_leafs_list[j-1].transform.position.z);
				}
				_leafs_list[i].transform.position = new Vector3(_leafs_list[i].transform.position.x,_leafs_list[i].transform.position.y,z_point);
				sortLeavesByDepth();
				break;
			}
		}
	}
	
	private void sortLeavesByDepth()
	{
		// Comparing every pair this way leaves the array in descending z order.
		for(int j=0;j<_leafs_list.Length;j++)
		{
			for(int i=0;i<_leafs_list.Length;i++)
			{
				if(_leafs_list[i].transform.position.z < _leafs_list[j].transform.position.z)
				{
					GameObject leaf = _leafs_list[j];
					_leafs_list[j] = _leafs_list[i];
					_leafs_list[i] = leaf;
				}
			}
		}
	}
	
	private void showTutorialScreen()
	{
		if(_tutorial!=null)
		{
			// The blocker stays active until onHintClicked closes the screen, which it does only
			// while _is_tutorial_on is set.
			_tutorial_hit_blocker.SetActive(true);
			_tutorial.showTutorialScreen("tut_minigame");
			_is_tutorial_on = true;
		}
	}
	
	public void onHintClicked()
	{
		if(_is_tutorial_on)
		{
			_tutorial_hit_blocker.SetActive(false);
			_tutorial.closeTutorialScreen("tut_minigame");
			_is_tutorial_on = false;
		}
	}

	
	public void showFinalStateOFMiniGame()
	{
		// Sets the static flag that LeafManager and LeavesGemMovement check before reacting to
		// clicks or drags.
		LeavesGUI.GameOver = true;
	}
}
