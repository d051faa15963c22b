/*
 * Picks the game's language once, at construction, from the device's system language, and exposes
 * it as a language code, a folder name and a file suffix.
 */
using UnityEngine;



public class LanguageManager {
	private string _current_language_code = string.Empty;
	private string _selected_lang_folder_name = "en";
	private string _selected_lang_extension = string.Empty;
	
	private SceneInfoXMLReader _xml_reader = new SceneInfoXMLReader();
	
	public string current_language_code { get { return _current_language_code; } }
	public string selected_lang_folder_name { get { return _selected_lang_folder_name; } }
	public string selected_lang_extension { get { return _selected_lang_extension; } }	
	
	public LanguageManager() {
		
		setCurrentLanguage();
	}
	
	private void setCurrentLanguage() {
		string lang_code = null;
		
		lang_code = _xml_reader.getLanguageCode( Application.systemLanguage );
		
		// Falls back to "en" when the reader has no code for the system language.
		if( lang_code == null ) {
			lang_code = "en";
		}
		
		_current_language_code = lang_code;

		_selected_lang_folder_name = _current_language_code;
		
		if( _current_language_code == "en" ) {
			_selected_lang_extension = string.Empty;
		} else {
			// English gets an empty suffix; any other code gets an underscore prefix, e.g. "fr"
			// gives "_fr".
			_selected_lang_extension = "_" + _current_language_code;
		}
	}
}
