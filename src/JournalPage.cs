/// <summary>
/// Holds one journal page's id, name, title and content text.
/// </summary>
public struct JournalPage
{
    public uint _page_id;
    public string _page_name;
    public string _page_title;
    public string _page_content;
}
