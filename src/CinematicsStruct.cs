/*
 * Groups a cinematic's frame entries with its end time, starting from an empty list and zero end
 * time.
 */
using System.Collections.Generic;

public class CinematicsStruct
{
    public List<CinematicsFrameStruct> _cinematic_frames;
    public float _cinematic_end_time;

    public CinematicsStruct()
    {
        _cinematic_frames = new List<CinematicsFrameStruct>();
        _cinematic_end_time = 0f;
    }
}
