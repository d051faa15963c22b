/*
 * Collects journal pages by id, each at most once. For a new id the page is read from the scene
 * info XML, sent to SORT_UI when the camera provides one, saved as found and kept in a list.
 * Restoring from the profile replays the stored ids through the same path with sparkle 0, so those
 * pages are saved again.
 */
using UnityEngine;
using System.Collections.Generic;

public class journal : MonoBehaviour
{
    List<JournalPage> _journal_page_list = new List<JournalPage>();
    SceneInfoXMLReader _xml_reader;
    SceneXMLWriter _xml_writer;
    SORT_UI _sort_ui;

    /// <summary>
    /// JournalPage is a value type, so this holds a copy of the first page added and stays null
    /// until then.
    /// </summary>
    JournalPage? _current_page = null;

    void Awake()
    {
        if (GameObject.Find("MyCamera"))
        {
            _sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
        }

        _xml_reader = new SceneInfoXMLReader();
        _xml_writer = new SceneXMLWriter();
    }

	// Use this for initialization
	void Start ()
    {
    }
	
    public void openJournal()
    {
    }

    public void closeJournal()
    {
    }

    public void addDataToJournal(uint id, int play_sparkle_on_journal)
    {
        if (!isInfoAlreadyAdded(id))
        {
            JournalPage page = _xml_reader.getJournalPageInfo(id);

            if (_sort_ui != null)
            {
                _sort_ui.addDataInJournal(page, play_sparkle_on_journal);
            }
            _xml_writer.saveFoundPageInfo(page);

            _journal_page_list.Add(page);
            if (_current_page == null)
            {
                _current_page = page;
            }
        }
    }

    public void showNextPage()
    {
    }

    public void showPrevPage()
    {
    }

    /// <summary>
    /// Scans the list in order and compares each _page_id with the given id.
    /// </summary>
    bool isInfoAlreadyAdded(uint id)
    {
        foreach(JournalPage page in _journal_page_list)
        {
            if (page._page_id == id)
            {
                return true;
            }
        }

        return false;
    }

    public void restoreJournalInfoFromPlayerProfile()
    {
        List<uint> journal_info_list = _xml_reader.getFoundJournalInfo();
        foreach(uint id in journal_info_list)
        {
            addDataToJournal(id, 0);
        }
    }
}
