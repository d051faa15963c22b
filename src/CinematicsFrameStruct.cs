    /// <summary>
    /// Holds one named frame and the time it starts within a cinematic.
    /// </summary>
    public class CinematicsFrameStruct
    {
        public string _frame_name;
        public float _start_time;

        public CinematicsFrameStruct()
        {
        }
    }
