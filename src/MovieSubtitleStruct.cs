/// <summary>
/// Holds one subtitle's text and the start and end times it is shown between.
/// </summary>
public class MovieSubtitleStruct
{
    public float _start_time;
    public float _end_time;
    public string _subtitle_text;

    public MovieSubtitleStruct()
    {
    }
}
