/*
 * Shows and hides a hint panel made of a backing mesh, the "x" button and a GUIText that the scene
 * XML reader fills for the loaded level. Start hides all three. After that, the "?" instance's
 * Update re-applies their visibility from activeB every frame, so other code only needs to flip
 * that flag. Clicks set the flag on "?" and clear it from "x", and hover swaps each button's
 * texture.
 */
using UnityEngine;

/// <summary>
/// Attached both to the "?" hint button and the "x" close button; the panel state lives on the
/// "?" instance's activeB, which UI_Buttons.hintOn follows for the games that read it.
/// </summary>
public class MiniGameHint : MonoBehaviour
{
	public bool activeB;
	public Texture2D xnormal;
	public Texture2D xover;
	public Texture2D queryNormal;
	public Texture2D queryOver;

	private SceneInfoXMLReader _xml_reader;
	private ProfileManager _profile_manager;
	private ResolutionManager _resolution_manager;
	private LeafGUI _leaf_gui;
	
	GameObject _mini_game_hint;
	GameObject _x_button_object;
	GameObject _hint_text_object;
	
	void Start ()
	{
		// Both button instances run this Start and resolve the same named objects, so the scene
		// needs objects with these names or the lines below throw.
		_mini_game_hint = GameObject.Find("mini game hint");
		_x_button_object = GameObject.Find("x");
		_hint_text_object = GameObject.Find("hint text");
		
		_mini_game_hint.GetComponent<MeshRenderer>().enabled = false;
		_x_button_object.GetComponent<MeshRenderer>().enabled = false;
		
		_xml_reader = new SceneInfoXMLReader();	
		_hint_text_object.guiText.text = _xml_reader.getMiniGameHint(Application.loadedLevelName);
		
		if(GameObject.Find("GameGlobals")!=null)
		{
			_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
			_resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
		}
		
		// Only the "x" instance scales the shared text, so the font is resized once. The factor is
		// the mean of the two ratios: 0.8 and 1.2 give 1.0, so a size of 20 stays 20.
		if(gameObject == _x_button_object && _resolution_manager!=null)
		{
			_hint_text_object.guiText.fontSize = (int)(_hint_text_object.guiText.fontSize  * ((_resolution_manager.min_resolution_ratio+_resolution_manager.max_resolution_ratio)/2f));
		}
		
		_mini_game_hint.GetComponent<MeshRenderer>().enabled = false;
		_x_button_object.GetComponent<MeshRenderer>().enabled = false;
		_x_button_object.GetComponent<Collider>().enabled = false;
		_hint_text_object.guiText.enabled = false;
		_hint_text_object.guiText.color = new Color(1f, 0.91764706f,  0.44705883f, 1f);
		
		// In the Leaves scene the LeafGUI is cached for hint clicks, and with the tutorial enabled
		// the panel starts closed whatever the Inspector value.
		if(Application.loadedLevelName == "Leaves")
		{
			_leaf_gui = GameObject.Find("Leaves").GetComponent<LeafGUI>();
			if(_profile_manager!=null && _profile_manager.current_user_profile.is_tutorial_on)
				activeB = false;
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if(gameObject.name == "?")
		{
			if(activeB)
			{
				// hintOn is set here every frame while the panel is open, but the else branch
				// never clears it; only the "x" click resets it.
				UI_Buttons.hintOn = true;
				_mini_game_hint.GetComponent<MeshRenderer>().enabled = true;
				_x_button_object.GetComponent<MeshRenderer>().enabled = true;
				_x_button_object.GetComponent<Collider>().enabled = true;
				_hint_text_object.guiText.enabled = true;
			}
			else 
			{
				if(_mini_game_hint != null || _x_button_object!=null)
				{
					_mini_game_hint.GetComponent<MeshRenderer>().enabled = false;
					_x_button_object.GetComponent<MeshRenderer>().enabled = false;
					_x_button_object.GetComponent<Collider>().enabled = false;
					_hint_text_object.guiText.enabled = false;
				}
			}
		}
	}
	
	void OnMouseDown()
	{
		if(Application.loadedLevelName == "Leaves" && gameObject.name == "?" && _leaf_gui!=null)
		{
			_leaf_gui.onHintClicked();
		}
		
		// A click on "?" while the panel is open changes nothing, so the panel closes only through
		// "x".
		if(gameObject.name == "?" &&!activeB)
		{
			activeB = true;		
		}
		if(gameObject.name == "x")
		{
			GameObject.Find("?").GetComponent<MiniGameHint>().activeB = false;			
			UI_Buttons.hintOn = false;
		}
		
	}
	
	void OnMouseOver()
	{
		if(gameObject.name == "?")
		{
			// The panel's renderer, which Update keeps in step with activeB, decides this, so "?"
			// gets no hover image while the panel is shown.
			if(!_mini_game_hint.GetComponent<MeshRenderer>().enabled)
			{
				gameObject.renderer.material.mainTexture = queryOver;
			}
		}
		else 
		{
			gameObject.renderer.material.mainTexture = xover;
		}
	}
	
	void OnMouseExit()
	{
		if(gameObject.name == "?")
		{
			gameObject.renderer.material.mainTexture = queryNormal;
		}
		else 
		{
			gameObject.renderer.material.mainTexture = xnormal;
		}
	}
}
