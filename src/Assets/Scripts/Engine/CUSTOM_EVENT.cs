/*
 * Enumerates custom event kinds for input, drops, animation, scene loading, quests, movies and
 * minigames, each given an explicit integer value from 0 to 17.
 */
namespace Assets.Scripts.Engine
{
    public enum CUSTOM_EVENT
    {
        CLICK = 0,
        MOUSE_DOWN = 1,
        MOUSE_UP = 2,
        DROP_ITEM = 3,
        MOUSE_OVER = 4,
        MOUSE_OUT = 5,
        ANIM_COMPLETE = 6,
        SCENE_LOAD = 7,
        SCENE_INITIALIZE = 8,
        ANIM_START = 9,
        QUEST_COMPLETE = 10,
        MOVIE_START = 11, 
        MOVIE_PAUSE = 12,
        MOVIE_END = 13,
        MINIGAME_LOST = 14,
        MINIGAME_WON = 15,
        MINIGAME_START = 16,
        MINIGAME_SKIP = 17,
    }
}
