using UnityEngine;

[System.Serializable]
public class InventoryItem
{
    // The name is always taken from the item texture's name
    public uint _id; 
    public string _name;
    public string _display_name;
    public Texture _item_texture;

    public Vector3 _position;

    /// <summary>
    /// The name parameter is ignored. item_texture must not be null.
    /// </summary>
    public InventoryItem (uint id, string name, Texture item_texture, string dis_name, Vector3 position)
    {
        _id = id;
        _name = item_texture.name;
        _display_name = dis_name;
        _position = position;
        _item_texture = item_texture;
    }
}
