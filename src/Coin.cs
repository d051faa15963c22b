/// <summary>
/// Records a coin's id and name and whether it has been found.
/// </summary>
public struct Coin
{
    public uint _id;
    public string _name;
    public bool _is_found;
}
