/*
 * Shows voice-over text, read by id through SceneInfoXMLReader, on the SORT_UI and records the
 * shown ids. getShowingVoiceOver joins those ids with commas for saving, and
 * showVOSWhichWereShowingWhenUserQuit shows them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class VoiceOverText : MonoBehaviour {
	public GUITexture _voice_over_back;
	public GUIText _voice_over_text;

	private SceneInfoXMLReader _xml_reader;
	private SORT_UI _sort_ui;
	List<uint> _showing_voice_over_list = new List<uint>();
	void Start () {
		_xml_reader = new SceneInfoXMLReader();
		// Without a MyCamera object, _sort_ui stays null.
		if (GameObject.Find("MyCamera")) {
			_sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
		}
	}

	public void showVoiceOverText (uint id) {
		string vo_text = _xml_reader.getVoiceOverText(id);
		// An id with no text is neither shown nor recorded; a repeated id is recorded once.
		if (vo_text != null) {
			showVoiceOver(vo_text);
			if (!_showing_voice_over_list.Contains(id)) {
				_showing_voice_over_list.Add(id);
			}
		}
	}

	public void closeVoiceOverText (uint id) {
		// Closes the text on screen whatever id it came from.
		closeVoiceOver();
		if (_showing_voice_over_list.Contains(id)) {
			_showing_voice_over_list.Remove(id);
		}
	}

	public void showVoiceOver (string text) {
		_sort_ui.showVoiceOver(text);
	}

	public void closeVoiceOver () {
		_sort_ui.closeVoiceOver();
	}

	public string getShowingVoiceOver () {
		string res = string.Empty;
		foreach (uint voice in _showing_voice_over_list) {
			if (res == string.Empty) {
				res = voice.ToString();
			}
			else {
				res += "," + voice.ToString();
			}
		}
		return res;
	}

	public void showVOSWhichWereShowingWhenUserQuit (List<uint> showing_vo_list) {
		foreach (uint vo in showing_vo_list) {
			showVoiceOverText(vo);
		}
	}
}
