/*
 * Tracks the copper plate and the collectible coins. The coin list is read once at construction;
 * each find goes to the SORT_UI view, if one exists, and is then written out through
 * SceneXMLWriter. restoreCopperPlateInfoOfProfile replays saved finds through the same
 * copperPlateFound and coinFound paths with the animate flag at 0. Restored finds therefore reach
 * the UI and the writer just as live finds do, but skip the profile save and analytics logging
 * that only run when the flag is 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class CopperPlate
{
    private SceneInfoXMLReader _xml_reader = new SceneInfoXMLReader();
    private SORT_UI _sort_ui;
    private SceneXMLWriter _xml_writer;
    private ProfileManager _profile_manager;

    private bool _is_found;
    private List<Coin> _coin_list = new List<Coin>();

    /// <summary>
    /// Both scene lookups are optional: when MyCamera or GameGlobals is absent, the matching field
    /// stays null and later calls skip the UI update or the profile save.
    /// </summary>
    public CopperPlate()
    {
        _coin_list = _xml_reader.getCoinList();
        
        if (GameObject.Find("MyCamera") != null)
        {
            _sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
        }
        if (GameObject.Find("GameGlobals") != null)
        {
            _profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
        }
        _xml_writer = new SceneXMLWriter();
    }

    public List<Coin> coin_list
    {
        get { return _coin_list; }
    }

    /// <summary>
    /// The animate flag is passed straight through to the UI; the restore path passes 0.
    /// </summary>
    public void copperPlateFound(int animate_copper_plate)
    {
        if (_sort_ui != null)
        {
            _sort_ui.copperPlateFound(animate_copper_plate);
        }
        _is_found = true;
        _xml_writer.saveCopperPlateFound();
    }

    /// <summary>
    /// Only a live find (animate_coin == 1) saves the profile and logs the name found for this coin
    /// id. The UI update and the coin save run on every call.
    /// </summary>
    public void coinFound(uint id, int animate_coin)
    {
        if (animate_coin == 1)
        {
            if (_profile_manager != null)
            {
                _profile_manager.StartCoroutine(_profile_manager.saveProfile()); 
            }
            
            if (GoogleAnalytics.instance)
            {
                string deity_name = _xml_reader.getDeityNameFromId(id);

                if (deity_name != null)
                {
                    GoogleAnalytics.instance.LogScreen(deity_name);
                }
            }
        }

        Coin coin = getCoinById(id);

        // For id 13 the UI is told not to animate, but the save and log branch above has already
        // run using the caller's original flag.
        if (id == 13)
        {
            animate_coin = 0;
        }

        if (_sort_ui != null)
        {
            _sort_ui.coinFound(coin, animate_coin);
        }
        _xml_writer.saveCoinInfo(coin);
    }

    /// <summary>
    /// Linear scan that keeps the last coin with a matching id. When nothing matches, a fresh
    /// default Coin is returned, so callers never receive null.
    /// </summary>
    private Coin getCoinById(uint id)
    {
        Coin coin = new Coin();

        foreach (Coin coin_from_list in _coin_list)
        {
            if (coin_from_list._id == id)
            {
                coin = coin_from_list;
            }
        }
        return coin;
    }

    public void restoreCopperPlateInfoOfProfile()
    {
        if (_xml_reader.isCopperPlateFound())
        {
            copperPlateFound(0);
        }
        List<uint> found_coins_list = _xml_reader.getFoundCoinsList();

        foreach (uint id in found_coins_list)
        {
            coinFound(id, 0);
        }
    }
} 
