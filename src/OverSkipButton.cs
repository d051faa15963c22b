/*
 * Drives a mini game's skip button. Awake finds the MiniGameController on the object tagged
 * MINIGAME_MAIN and the ProfileManager, and fills two TextMesh labels from the XML reader. The
 * button stays inert until activeSkipButton is called. From then on, hover swaps its textures and
 * a click calls onGameSkip.
 */
using UnityEngine;

public class OverSkipButton : MonoBehaviour {
	public Texture2D _skip_inactive;
	public Texture2D _skip_mouse_up;
	public Texture2D _skip_mouse_over;
	
	bool _is_active = false;
	
	MiniGameController controllerToSkip;
	private ProfileManager _profile_manager;
	
	GameObject _mini_game_inventory_text;
	GameObject _mini_game_skip_text;
	
	Color _text_color;
	
	SceneInfoXMLReader _xml_reader = new SceneInfoXMLReader();
    
	private void Awake()
	{
		if(GameObject.FindGameObjectWithTag("MINIGAME_MAIN")!=null)
		{
			controllerToSkip = GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>();
		}
		
		if(GameObject.Find("GameGlobals")!=null)
		{
			_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
		}
		
		
		_mini_game_inventory_text = GameObject.Find("mini_game_inventory_text");
		_mini_game_skip_text = GameObject.Find("mini_game_skip_text");

		
		_mini_game_inventory_text.GetComponent<TextMesh>().text = _xml_reader.getMiniGameUIText("minigame_inventory");
		_mini_game_skip_text.GetComponent<TextMesh>().text = _xml_reader.getMiniGameUIText("mini_game_skip");

		
	}
	
	
	// Use this for initialization
	void Start () {
		
		_text_color = new Color(1, 0.929411768f, 0.44705883f);
		
		_mini_game_inventory_text.renderer.material.color = _text_color;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void OnMouseOver()
	{
	    if(_is_active && !GameObject.Find("mini game hint").GetComponent<MeshRenderer>().enabled)
			this.gameObject.renderer.material.mainTexture = _skip_mouse_over;
	}
	
	void OnMouseExit()
	{
	    if(_is_active)
		{	this.gameObject.renderer.material.mainTexture = _skip_mouse_up;	}
	}
	
	public void activeSkipButton()
	{
		_is_active = true;
        // _text_color is assigned in Start, so this call should come after Start has run.
        _mini_game_skip_text.renderer.material.color = _text_color;
	}

	public void deactivateSkipButton()
	{
	    _is_active = false;
	}
	
	void OnMouseDown()
	{
		// Clicks are ignored while the hint panel's mesh is visible or when there is no profile.
		// Clearing _is_active after skipping keeps a second click from calling onGameSkip again.
		if(_is_active && !GameObject.Find("mini game hint").GetComponent<MeshRenderer>().enabled){
		if(_profile_manager!=null && _profile_manager.current_user_profile.is_mini_game_skip_on)
		{
			controllerToSkip.onGameSkip();
			_is_active=false;
		}
		}
	}
}
