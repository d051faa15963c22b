/*
 * Compile-time constants shared across the game: object names and tags looked up at runtime,
 * player-pref keys, feature switches, frame rate, depth ranges, audio distances, timing values,
 * message text and the native screen size.
 */
using UnityEngine;

//This class consists of some configuration values for the game.
//For editing a value simply change its value here, and the whole game will change it accordingly
internal class Config 
{
	public const string GAME_GLOBAL_OBJECT = "GameGlobals";
	public const string BG_SOUND_PLAYER_OBJECT = "BgSoundPlayer";
	public const string ADS_MANAGER_OBJECT = "AdsManager";
	public const string INAPP_MANAGER_OBJECT = "InAppManager";
	public const string MINIGAME_GAME_OBJECT_TAG = "MINIGAME_MAIN";
	public const string FIRST_SCENE_NAME = "storeroom";
	public const string EPISODE_2_PURCHASE_PLAYER_PREF_NAME = "EPISODE_2_PURCHASED";
	public const string EPISODE_3_PURCHASE_PLAYER_PREF_NAME = "EPISODE_3_PURCHASED";
	public const string EPISODE_4_PURCHASE_PLAYER_PREF_NAME = "EPISODE_4_PURCHASED";
	public const string MINIGAME_SKIP_PURCHASE_PLAYER_PREF_NAME = "MINI_GAME_SKIP_PURCHASED";
	public const string FULL_GAME_PLAYER_PREF_NAME = "FULL_GAME_PURCHASED";
	public const string REMOVE_ADS_PLAYER_PREF_NAME = "REMOVE_ADS_PURCHASED";
	/// <summary>
	/// Being const, these switches are built into callers as fixed values, so code guarded by them
	/// is decided at compile time.
	/// </summary>
	public const bool IS_LEVEL_EDITOR_MODE = false;
	public const bool IS_TESTING_TOOL = false;
	public const bool IS_ADS_ON = false;
	public const bool IS_INAPP_ON = false;
	public const int PIXEL_FACTOR = 1;
	/// <summary>
	/// AnimSprite shows each frame for 1/24 s and AnimationEditor sizes test runs at frame count /
	/// 24 seconds.
	/// </summary>
	public const int FPS = 24;
	public const uint MIN_DEPTH = 1;
	public const uint MAX_DEPTH = 2000;
	public const uint MIN_DEPTH_TO_ALLOCATE = 1;
	/// <summary>
	/// The allocation range 1 to 1700 sits inside the full depth range 1 to 2000.
	/// </summary>
	public const uint MAX_DEPTH_TO_ALLOCATE = 1700;
	public const uint DIALOGUE_DEPTH = 200;
	public const uint DIALOGUE_SCENE_SAPARATOR_DEPTH = 300;
	public const int RESOLUTION_SCALE = 1;
	public const uint HINT_TIME = 5;
	public const uint AUDIO_SOURCE_MIN_DISTANCE = 3000;
	public const uint AUDIO_SOURCE_MAX_DISTANCE = 3000;
	public const string HIT_BLOCKER_TAG_NAME = "HIT_BLOCKER";
	public const string SPARKLE_TAG_NAME = "SPARKLE";
	public const float SPARKLE_TIME = 10f;
	public const string WRONG_ITEM_USED_MSG = "I can't use it here!";
	public const float MINI_GAME_SKIP_TIME = 180f;
	public const float HINT_CHARGE_TIME_FOR_EASY_MODE = 50f;
	public const float HINT_CHARGE_TIME_FOR_MEDIUM_MODE = 100f;
	public const string DEFAULT_LANGUAGE_CODE = "en";
	/// <summary>
	/// 1024 by 768 gives a 4:3 native aspect ratio.
	/// </summary>
	public const float NATIVE_WIDTH = 1024;
	public const float NATIVE_HEIGHT = 768;
	
	//invetory configurations

	public const float INVENTORY_ITEM_PICK_OFFSET_DEVICE = 70;
	public const float SHOW_NAME_ON_TOUCH_PRESSED_TIME = 0.03f;
}
