/*
 * Groups the sprite objects of one dialogue under this GameObject and toggles their visibility
 * together. Sprites are reparented when added, and closeDialogue hides every renderer; it runs in
 * Start, so a dialogue begins closed. showDialogue restores each sprite's own stored visibility
 * rather than turning every sprite on. The depth helpers push the background hit sprite beneath
 * the lowest sprite in the group.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueBox : MonoBehaviour
{

    public string _dialogue_name;

    private uint _dialogue_id;
    private bool _is_dialogue_open;
    private List<GameObject> _sprite_list = new List<GameObject>();

    public List<GameObject> sprite_list
    { 
        get {return _sprite_list;}
        set { _sprite_list = value; }
    }

    private void Start()
    {
        closeDialogue();
    }

    public void setDialogueID(uint id)
    {
        _dialogue_id = id;
    }

    public uint getDialogueID()
    {
        return _dialogue_id;
    }

    /// <summary>
    /// Duplicates are ignored, so each sprite is reparented and listed only once.
    /// </summary>
    public void addSprite(GameObject game_object)
    {
        if (!_sprite_list.Contains(game_object))
        {
            game_object.transform.parent = this.gameObject.transform;
            _sprite_list.Add(game_object);
        }
    }

    public void showDialogue()
    {
        _is_dialogue_open = true;

        foreach (GameObject object_obj in _sprite_list)
        {
            Sprite spr = object_obj.GetComponent<Sprite>();
            // Reapplies each sprite's own _is_visible flag, so sprites meant to stay hidden remain
            // hidden when the dialogue opens.
            spr.setVisible(spr._is_visible);
        }
    }

    public void closeDialogue()
    {
        foreach (GameObject object_obj in _sprite_list)
        {
            object_obj.renderer.enabled = false;
        }
        _is_dialogue_open = false;
    }

    public bool isDialogueOpen()
    {
        return _is_dialogue_open;
    }

    public void setDialogueDepth()
    {
        gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, Config.DIALOGUE_DEPTH);
    }

    /// <summary>
    /// Uses the first sprite whose name contains dlg_bg_hit and sets its depth one below the group
    /// minimum. For example, with sprite depths 5, 8 and 12 it is moved to 4.
    /// </summary>
    public void chanageDepthOfTheDialogueBgHitToLowest()
    {
        GameObject game_object = null;

        foreach (GameObject object_obj in _sprite_list)
        {
            Sprite spr = object_obj.GetComponent<Sprite>();

            if (spr._name.Contains("dlg_bg_hit"))
            {
                game_object = object_obj;
                break;
            }
        }

        if (game_object != null)
        {
            uint min_dep = getMinDepthInDialogue();
            Sprite spr = game_object.GetComponent<Sprite>();
            spr.changeDepth(min_dep - 1);
        }
    }

    private uint getMinDepthInDialogue()
    {
        // The minimum includes the hit sprite itself; an empty list returns this starting value
        // unchanged.
        uint min_depth = 2001;

        foreach (GameObject object_obj in _sprite_list)
        {
            Sprite spr = object_obj.GetComponent<Sprite>();

            if (spr.getDepth() < min_depth)
            {
                min_depth = spr.getDepth();
            }
        }

        return min_depth;
    }
}
