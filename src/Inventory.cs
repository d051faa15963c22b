/*
 * Keeps the player's collected items, at most one per ID, and the item currently held. Adding an
 * item first tells QuestManager; then, only if the ID is new, the item is stored, the row offset
 * is updated, the SORT UI is notified and a profile save may start. Removal likewise notifies the
 * SORT UI. Other code selects or clears the held item through setSelectedInventoryItem and
 * itemDropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
    
    private Rect inventory_rect;

    /// <summary>
    /// Horizontal offset of the item row; it turns negative once the items no longer fit, which
    /// puts the newest item at the right edge.
    /// </summary>
    private float _baseX;
    
    private const uint ITEM_WIDTH = 64;
    private const uint ITEM_HEIGHT = 53;

    public InventoryItem _selected_inventory_item;
    private InventoryItem _inventory_item_to_add;

    public GUISkin _gui_style;
    
    private List<InventoryItem> _inventory_item_list = new List<InventoryItem> ();

    private QuestManager _quest_manager;
    private HUD _hud;
    private SORT_UI _sort_ui;
    private ProfileManager _profile_manager;

    private void Awake ()
    {
        _quest_manager = GameObject.Find ("GameGlobals").GetComponent<QuestManager> ();
        _hud = GameObject.Find ("GameGlobals").GetComponent<HUD> ();
        _profile_manager = GameObject.Find ("GameGlobals").GetComponent<ProfileManager> ();

        if (GameObject.Find ("MyCamera")) {
        
            _sort_ui = GameObject.Find ("MyCamera").GetComponent<MyCamera> ()._sort_ui;
        }
    }
    
    private void Start ()
    {        
        // When either screen side is 2048, the rect is built from swapped height and width with
        // larger margins; otherwise it sits in the lower right half of the screen.
        if(Screen.width == 2048 || Screen.height == 2048)
        {
            inventory_rect = new Rect(Screen.height/2 + 50, Screen.width - 170, Screen.height/2 - 350, 160); 
        }
        else
        {
            inventory_rect = new Rect(Screen.width/2 + 50, Screen.height - 80, Screen.width/2 - 230, 70);
        }

    }

    public void addItemToInventory (InventoryItem inventory_item, int animate_item)
    {
        if (inventory_item._id == 286) {

            animate_item = GameConstants.INVENTORY_MANAGEMENT.NOT_ENABLE_EVENTS;
        }

        // QuestManager is told about the item even when its ID is already held.
        _quest_manager.changeStateOfTheCompleteObjectQuestContainingThisItem (inventory_item);

        if (!isItemExistInInventory (inventory_item._id)) {
            _inventory_item_list.Add(inventory_item);

            // Example: a 300-pixel rect holding 5 items needs 10 + 69 * 5 = 355 pixels, so _baseX
            // becomes 300 - 355 = -55.
            if ((5 + 5) + ((ITEM_WIDTH + 5) * _inventory_item_list.Count) > inventory_rect.width) {

                _baseX = inventory_rect.width - ((5 + 5) + ((ITEM_WIDTH + 5) * _inventory_item_list.Count));
            }

            if (_sort_ui != null) {
        
                _sort_ui.onAddInventoryItem (inventory_item, animate_item);
            } else {
        
                Debug.Log ("SORT Flash ui is missing!");
            }

            // A profile save starts only for adds with animate_item equal to 1 whose ID is on the
            // checkpoint list; the coroutine runs on ProfileManager.
            if (animate_item == 1 && GameConstants.SAVE_PROFILE_CHECK_POINT.INVENTORY_ITEM_LIST.Contains (inventory_item._id)) {
        
                _profile_manager.StartCoroutine (_profile_manager.saveProfile ());
            }
        }
    }
    
    public bool isItemExistInInventory (uint id)
    {    

        foreach (InventoryItem item in _inventory_item_list) {

            if (item._id == id) {
                return true;
            }
        }

        return false;
    }
    
    public void removeItemFromInventory (InventoryItem inventory_item)
    {
        if (_inventory_item_list.Contains(inventory_item)) {
            _inventory_item_list.Remove(inventory_item);
        } else {
            Debug.Log ("You are trying to remove inventory item which is not there!");
        }

        // The SORT UI is notified even when the item was not in the list.
        if (_sort_ui != null) {
        
            _sort_ui.onRemoveInventoryItem (inventory_item);
        } else {
        
            Debug.Log ("SORT Flash ui is missing!");
        }
    }

    private void OnGUI ()
    {
        
        _hud.isHudHidden();
    }

    private void inventoryWindow (int windowID)
    {
        uint count = 0;        
        foreach (InventoryItem item in _inventory_item_list) {
            
            GUI.Label (new Rect (_baseX + (5 + 5) + (ITEM_WIDTH + 5) * count, inventory_rect.height / 2 - 26, ITEM_WIDTH, ITEM_HEIGHT), string.Empty, _gui_style.GetStyle ("item_back"));
      
            // RepeatButton returns true on each frame it is held, so the item stays selected while
            // pressed; it shares its rect with the background label drawn just before it.
            if (GUI.RepeatButton (new Rect (_baseX + (5 + 5) + (ITEM_WIDTH + 5) * count, inventory_rect.height / 2 - 26, ITEM_WIDTH, ITEM_HEIGHT), item._item_texture, _gui_style.GetStyle ("TransparentButton"))) {
                _selected_inventory_item = item;
            }
            count++;
        }
    }    
    
    public void itemDropped ()
    {    

        _selected_inventory_item = null;
    }
    
    /// <summary>
    /// Selects the first item with a matching ID; if none matches, the previous selection is kept.
    /// </summary>
    public void setSelectedInventoryItem (int id)
    {
        Debug.Log ("setSelectedInventoryItem Start...");
        foreach (InventoryItem item in _inventory_item_list) {

            if (item._id == id) {

                _selected_inventory_item = item;
                break;
            }
        }
        Debug.Log ("setSelectedInventoryItem End..");
    }

    public List<InventoryItem> inventory_item_list
    {
        get{return _inventory_item_list;}
    }
}
