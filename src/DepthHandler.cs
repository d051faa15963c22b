/*
 * Finds the DepthManager on the GameGlobals object in Awake and forwards depth requests for this
 * GameObject to its addSprite, returning that call's result.
 */
using UnityEngine;

public class DepthHandler : MonoBehaviour
{
    private DepthManager _depth_manager;
    private Sprite _sprite;
    private void Awake()
    {
        if (GameObject.Find("GameGlobals") != null)
        {
            _depth_manager = GameObject.Find("GameGlobals").GetComponent<DepthManager>();
        }
        _sprite = gameObject.GetComponent<Sprite>();
    }

    public uint updateDepth(uint depth, bool force)
    {
        return _depth_manager.addSprite(gameObject, depth, force);
    }

    private void Update()
    {

    }
}
