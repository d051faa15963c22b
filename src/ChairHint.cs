/*
 * Opens the hint panel when the scene starts, setting UI_Buttons.hintOn so other scripts pause
 * input, fills its text and scales the panel to the screen; EnableBG shows or hides background,
 * close button and text together with that flag.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class ChairHint : MonoBehaviour {

	public GUITexture closeBtn;
	public GUIText hintText;
	
	public static ChairHint Instance;
	ResolutionManager _resolution_manager;
	SceneInfoXMLReader _xml_reader = new SceneInfoXMLReader();
	
	void Start () {
		Instance = this;
		guiTexture.enabled = true;
		closeBtn.enabled = true;
		hintText.enabled = true;
		UI_Buttons.hintOn = true;
		
		TextAsset asset = (TextAsset)Resources.Load("hint");
		if(asset != null){
			XmlTextReader reader = new XmlTextReader(new StringReader(asset.text));
			// A null resolver keeps the reader from fetching external entities.
			reader.XmlResolver = null;
			reader.Read ();
			reader.ReadStartElement ("hint");
			reader.ReadStartElement ("text");
			this.hintText.text = reader.ReadString ();
		}
		
		_xml_reader = new SceneInfoXMLReader();
		// Replaces any text read from the hint resource with the loaded scene's entry from
		// SceneInfoXMLReader.
		this.hintText.guiText.text = _xml_reader.getMiniGameHint(Application.loadedLevelName);
		
		if(GameObject.Find("GameGlobals") != null){
			_resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
		}
		
		
		// Without GameGlobals and its ResolutionManager the panel keeps its design size.
		if(_resolution_manager != null){
			fitUIAsPerResolution();
		}
	}
	
	public void EnableBG(bool on){
		UI_Buttons.hintOn = on;
		if(on){
			this.guiTexture.enabled = true;
			this.closeBtn.enabled = true;
			this.hintText.enabled = true;
		} else {
			this.guiTexture.enabled = false;
			this.closeBtn.enabled = false;
			this.hintText.enabled = false;
		}
	}
	
	/// <summary>
	/// Scales every child of the parent in place, so each call compounds on the last; an object
	/// with a GUITexture gets only its inset scaled.
	/// </summary>
	private void fitUIAsPerResolution(){
		foreach(Transform _transform in this.transform.parent){
			GUITexture _gui = _transform.GetComponent<GUITexture>();
			GUIText _text = _transform.GetComponent<GUIText>();
			
			if(_gui != null){
				_gui.pixelInset = new Rect ( 
					_gui.pixelInset.x * _resolution_manager.x_resolution_ration,
					_gui.pixelInset.y * _resolution_manager.y_resolution_ration,
					_gui.pixelInset.width * _resolution_manager.x_resolution_ration,
					_gui.pixelInset.height * _resolution_manager.y_resolution_ration

				);
			} else {
				if(_text != null){
					_text.pixelOffset = new Vector2(
						_text.pixelOffset.x * _resolution_manager.x_resolution_ration,
						_text.pixelOffset.y * _resolution_manager.y_resolution_ration
					);
					
					// Fonts use the mean of the min and max ratios, truncated: size 20 with ratios
					// 0.5 and 1.0 becomes 15.
					_text.fontSize = (int)(_text.fontSize * (_resolution_manager.min_resolution_ratio + _resolution_manager.max_resolution_ratio ) / 2 );
				}
			}
			
		}
	}
}
