//The sort ui class should contain a reference to everything that is in the "current" ui in the flashfile
//If you add movieclips you should remember to add the correct reference in the flashfile
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System;
using Scaleform;
using com.soomla.unity.example;

public class SORT_UI : Movie
{
	//This class contains all the sort specific SWF commands    
    protected Value _sort_ui;

    //Movies
    protected Value theMovie;
	
	private MyCamera parent;
    private Movie TestMovie;
    private SFManager SFMgr;
	
	//Keyboard
	private TouchScreenKeyboard Keyboard;
	private Value TextfieldRef;	
	private bool KeyboardActive;	
	private RenderTexture RenderableTexture;
	
	//Managers
	private Inventory _inventory;
	private DialogueManager _dialogue_manager;
	private SoundManager _sound_manager;
	private Hint _hint;
	private HUD _hud;
	private ProfileManager _profile_manager;
	private Tutorial _tutorial;
	private Profile _current_profile;
    private SceneManager _scene_manager;
	private SceneInfoXMLReader _xml_reader = new SceneInfoXMLReader();
	private SceneXMLWriter _xml_writer = new SceneXMLWriter();
	private Menu _menu;
	private string _input_string = string.Empty;
	private AdsManager _ads_manager;
	private InAppPurchaseManager _in_app_purchase_manager;
  
	//TestStrings
	private string testinputstring;
	
	//Platform Specific Settings
	private bool _is_music_player_on;
	
	/// <summary>
	/// Cursor ids passed to chanageCursor.
	/// </summary>
	public static class CURSOR
	{
		public const int NORMAL = 4;
	}

    public SORT_UI(MyCamera parent, SFManager sfmgr, SFMovieCreationParams cp)
        : base(sfmgr, cp)
    {
        this.parent = parent;		
        SFMgr = sfmgr;        
        SetFocus(true);
    }

    public void OnRegisterSWFCallback(Value movieRef)
    {
        theMovie = movieRef;		
		chanageCursor(CURSOR.NORMAL); //Default cursor when in the scene 
		sendStreamingAssetsPath(); 
		sendPlatform();
		sendLanguageCode();
		checkIsMusicPlayerOn();
		
		if (GameObject.Find("AdsManager") != null){
			_ads_manager = GameObject.Find("AdsManager").GetComponent<AdsManager>();
		}
		
		if (GameObject.Find("InAppManager") != null){
			_in_app_purchase_manager = GameObject.Find("InAppManager").GetComponent<InAppPurchaseManager>();
		}		
		
    }
	
	public override void Update(){		
		//Check for done press and do keyboard stuff
		if(TextfieldRef != null && Keyboard != null && KeyboardActive){
			
			if(Keyboard.text.Length > 10){								
				Keyboard.text = Keyboard.text.Substring(0,10);
			}		
			
			if(testinputstring != Keyboard.text){
				Keyboard.text = Regex.Replace(Keyboard.text, "[^a-zA-Z ]", string.Empty).ToUpper();
				testinputstring = Keyboard.text;
				TextfieldRef.SetText(Keyboard.text);
			}
			
			if (Keyboard.done){
				keyboardDoneClick();
				hideKeyboard();								
			}
		}		
	}
	
	//Button Callbacks
	public void onPlayClick(){
		//PlayerPrefs are use to load the correct user profile in the game.
        PlayerPrefs.SetInt("LoadProfile", 1);
		playClickSound();        
		_current_profile = _xml_reader.getCurrentProfile();
		
		if (_current_profile !=null && _current_profile.is_game_completed){
			loadMainMenu();
			showCreditScreen();			
		}else{
			Application.LoadLevelAsync("SORT");
		}
		
		if(_ads_manager != null){
			_ads_manager.loadBannerAd();
			_ads_manager.loadFullScreenAd();
		}
	}
	
	public void onExitYesClick(){
		playClickSound();
		Application.Quit();
	}
	
	public void onMenuYesClick(){
		playClickSound();
		loadMenu();
	}
	
	public void loadMainMenu(){
		invokeFlashMethod("root.onReceiveLoadMenu",new Value[]{},0);
		loadMenu();		
	}
	
	private void loadMenu(){
		if (GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}
		
		if(GameObject.Find("GameGlobals") != null ){			
			_scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
			_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
			_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
		}
			
		if(_hud != null){	
			_hud.hidePauseMenu();
		}		
					
		if(_profile_manager != null){
			_profile_manager.StartCoroutine(_profile_manager.saveProfileAndClearGameData());
		}
		
		if(GameObject.Find("GameGlobals") != null ){
			_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
		}
		
		if(_sound_manager != null){
			_sound_manager.stopBackgroundSound();
		}
		
		chanageCursor(CURSOR.NORMAL); 
		invokeFlashMethod("root.onReceiveQuitToMenu",new Value[]{},0);
		disableHint();
		Application.LoadLevelAsync("Menu");
		
		if(_ads_manager != null){
			_ads_manager.hideBannerAd();
			_ads_manager.showFullScreenAd();
		}
	}
	
	public void onMenuNoClick(){
		_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		if(_hud != null){	
			_hud.hidePauseMenu();
		}		
		
		playClickSound();
		if(_ads_manager != null){
			_ads_manager.hideBannerAd();
		}
	}
	
	public void onLastSplashClick(){
		chanageCursor(CURSOR.NORMAL);
		sendProfileList();
		sendCurrentProfile();
        Application.LoadLevel("Menu");
    }
		
    public void onPauseClick(){
		_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
		if(_sound_manager != null){
			_sound_manager.playClickSound();
		}		
	
		_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		if(_hud != null){	
			_hud.showPauseMenu();
		}
		
		if(_ads_manager != null){
			_ads_manager.showBannerAd();
		}
	}
	
	public void onContinueClick(){
		_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		if(_hud != null){	
			_hud.hidePauseMenu();
		}
		playClickSound();
		
		if(_ads_manager != null){
			_ads_manager.hideBannerAd();
		}
	}
	
	public void SendFlashAMessage(string msg){						
		Value arg1 = new Value(msg, MovieID);		
		Value[] arg = new Value[1] {arg1};        	
		invokeFlashMethod("root.ReceiveMessageFromUnity",arg,1);		
	}
		
	public void onSendInventorySelected(int id){
		_inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
		_inventory.setSelectedInventoryItem(id);		
	}
	
	public void onSendInventoryReleased(int id){
		_inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
		_inventory.itemDropped();
	}		
		
	public void onCopperPlateClicked(){
		_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		if(_hud != null){	
			_hud.showPauseMenu();
		}
		playClickSound();
	}
	
	public void onCopperPlateClosed(){
		_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		if(_hud != null){	
			_hud.hidePauseMenu();
		}
		playClickSound();
	}
	
	public void onHintClicked(){
		_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		if(_hud != null){	
			_hud.hintButtonClicked();
		}
		playClickSound();
	}
	

	public void OnJournalOpen(){
		_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		if(_hud != null){	
			_hud.showJournal();
		}
		playClickSound();		
		if(_ads_manager != null){
			_ads_manager.showBannerAd();
		}
	}
	public void OnJournalClose(){
		_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		if(_hud != null){	
			_hud.closeJournal();
		}
		playClickSound();
		if(_ads_manager != null){
			_ads_manager.hideBannerAd();
		}
	}
	public void onCreateNewProfile(string user_name){		
		hideKeyboard();		
		
		GameConstants.SCREEN_MODE screen_mode;
		if(Screen.fullScreen){
			screen_mode = GameConstants.SCREEN_MODE.FULL_SCREEN;
		}else{
			screen_mode = GameConstants.SCREEN_MODE.WINDOWED;
		}
		
		if(GameObject.Find("GameGlobals") != null ){
			_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();				
		}
		
		if(_profile_manager != null){	
			_profile_manager.clearGameData();
		}else{
			_xml_writer.deleteInventory();
			_xml_writer.removeCommandsFromXml();			
			_xml_writer.removeStartedQuestData();
			_xml_writer.clearGameData();
		}		
		
		Profile new_profile = new Profile(user_name, "storeroom", 1f, 1f,
		                                                                                                screen_mode, 
		                                                                                                GameConstants.DIFFICULTY.NOT_SELECTED,
		                                                                                                false);		
		//Save or add it to the xml	
		_xml_writer.saveUserProfile(new_profile);		
		
		//Add it to the list of profiles in the swf		
		sendProfile(new_profile);
		playClickSound();
	}
		
	public void onSelectProfile(string user_name){
		//Currently selected user in the game is set as below.
		_xml_writer.setCurrentProfile(user_name);		
		//Add it to the list of profiles in the swf		
		sendCurrentProfile();
		setScreenMode(_current_profile.screen_mode);
		playClickSound();
	}
	
	public void onDeleteProfile(string user_name){
		_xml_writer.deleteUserProfile(user_name);
		deleteProfile(user_name);
		sendCurrentProfile();
		playClickSound();
	}
	
	public void onMusicVolumeChange(string music_volume_str){
		//Change the music volume of the game.
		float music_vol = float.Parse(music_volume_str, CultureInfo.InvariantCulture);
		
		if(_current_profile != null){						
			_current_profile.setMusicVolume(music_vol);
		}
		if(Application.loadedLevelName == "Menu"){
			if(_is_music_player_on){
				return;
			}
			
			GameObject menu_camera = GameObject.Find("Menu Camera");
			if(menu_camera != null && menu_camera.GetComponent(typeof(AudioSource)) != null){
				menu_camera.GetComponent<AudioSource>().volume = music_vol;
			}
		}else if(GameObject.Find("GameGlobals") != null ){
			_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
			
			if(_sound_manager != null){
				_sound_manager.setMusicVolume(music_vol);
			}			
		}
	}	
	
	
	public void onSfxVolumeChange(string sfx_volume_str){
		//Change the sound effects volume of the game.
		float sfx_vol = float.Parse (sfx_volume_str, CultureInfo.InvariantCulture);
		
		if(GameObject.Find("GameGlobals") != null ){	
			_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
			
			if(_sound_manager != null){
				_sound_manager.setSoundEffectVolume(sfx_vol);
			}
		}		
	
		if(_current_profile != null){				
			_current_profile.setSfxVolume(sfx_vol);
		}
	
		playSFXVolumeChangeSound(sfx_vol);
	}
	
	public void onScreenModeChange(string screen_id_str){
		int screen_id = Int32.Parse(screen_id_str);		
		
		if(_current_profile != null){			
			if(screen_id != (int)_current_profile.screen_mode){
				_current_profile.setScreenType((GameConstants.SCREEN_MODE)screen_id);				
				setScreenMode((GameConstants.SCREEN_MODE)screen_id);
			}
		}else{															
			setScreenMode((GameConstants.SCREEN_MODE)screen_id);
		}						
		
		if(GameObject.Find("GameGlobals") != null ){
			_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
		}
			
		if(_profile_manager != null){
			_profile_manager.current_user_profile.setScreenType((GameConstants.SCREEN_MODE)screen_id);
		}	
		
		playClickSound();
	}
	
	private void setScreenMode(GameConstants.SCREEN_MODE screen_type){
		//Change the screen mode of the game.		
		if(screen_type == GameConstants.SCREEN_MODE.FULL_SCREEN){
			if(!Screen.fullScreen){
				Screen.fullScreen = true;
			}	
		}else if(screen_type == GameConstants.SCREEN_MODE.WINDOWED){
			if(Screen.fullScreen){
				Screen.fullScreen = false;
			}				
		}
		
		PlayerPrefs.SetString("currentScreenMode",screen_type.ToString());
	}	

	public void onOptionsClick(){		
		playClickSound();
	}	
	public void onOptionsClose(){
	    playClickSound();
	
		if(_current_profile != null){
			_xml_writer.saveUserProfile(_current_profile);
			sendProfile(_current_profile);
		}
		
		if(GameObject.Find("GameGlobals") != null ){
			_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
		}
		
		if(_profile_manager != null && _current_profile != null && _profile_manager.current_user_profile != null){
			_profile_manager.current_user_profile.setMusicVolume(_current_profile.music_volume);
			_profile_manager.current_user_profile.setSfxVolume(_current_profile.sfx_volume);
			_profile_manager.current_user_profile.setScreenType(_current_profile.screen_mode);
		}
		
		if(GameObject.Find("GameGlobals") != null ){
			_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
			if(_hud != null){	
				_hud.hidePauseMenu();
			}		
		}
		
		if(_ads_manager != null){
			_ads_manager.hideBannerAd();
		}
	}
	
	public void onChooseDifficultyMode(int difficulty){		
		_current_profile = _xml_reader.getCurrentProfile();
		if(_current_profile != null){	
		    _current_profile.setDifficulty((GameConstants.DIFFICULTY)difficulty);
			//Save or update it to the xml	
			_xml_writer.saveUserProfile(_current_profile);	
			//Update values in the swf			
			sendProfile(_current_profile);			
            SendHintInfo();
        }
	}
	
	public void onChooseTutorial(bool is_tutorial_on){
		if(_current_profile != null){				
			_current_profile.setIsTutorialOn(is_tutorial_on);
			_xml_writer.saveUserProfile(_current_profile);	
			
			if(GameObject.Find("GameGlobals") != null ){
				_tutorial = GameObject.Find("GameGlobals").GetComponent<Tutorial>();
				_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
			}
			
			if(_profile_manager != null){	
				_profile_manager.current_user_profile.setIsTutorialOn(is_tutorial_on);
			}			
			
			if(_tutorial != null){	
				
				if(is_tutorial_on){
					_tutorial.showTutorialScreen("tut_hint");
				}else{
					_tutorial.unblockHitsInTheScene();
				}
			}
		}
	}
	
	public void onAddInventoryItem(InventoryItem inventory_item, int animate_item){
		Value arg1 = new Value(inventory_item._id, MovieID);		
		Value arg2 = new Value(inventory_item._name, MovieID);
		Value arg3 = new Value(inventory_item._display_name, MovieID);
		Value arg4 = new Value(inventory_item._position.x, MovieID);
		Value arg5 = new Value(Mathf.Abs(inventory_item._position.y), MovieID);
		Value arg6 = new Value(animate_item, MovieID);
		Value[] arg = new Value[6] {arg2,arg1,arg3,arg4, arg5,arg6};        		
		invokeFlashMethod("root.onReceiveInventoryItem",arg,6);
	}
	
	public void onRemoveInventoryItem(InventoryItem inventory_item){		
		Value arg1 = new Value(inventory_item._id, MovieID);		
		Value arg2 = new Value(inventory_item._name, MovieID);
		Value[] arg = new Value[2] {arg2,arg1};        				
		invokeFlashMethod("root.onReceiveInventoryToRemove",arg,2);
	}
	
	public void setHoItem(string item_name, int item_id){
		Value arg1 = new Value(item_id, MovieID);
        Value arg2 = new Value(item_name, MovieID);
        
        Value[] arg = new Value[2] {arg2,arg1};        		
		invokeFlashMethod("root.onReceiveHoItem",arg,2);
	}	
	
	public void InitHo(){		
		invokeFlashMethod("root.onReceiveInitHo", new Value[]{}, 0);
	}
	
	public void setFoundHoItem(string item_name, int item_id){
		Value arg1 = new Value(item_id, MovieID);
        Value arg2 = new Value(item_name, MovieID);
        
        Value[] arg = new Value[2] {arg2,arg1};        		
		invokeFlashMethod("root.onReceiveHoToRemove",arg,2);
	}
	
	public void hoComplete(){
		Value[] arg = new Value[0];        		
		invokeFlashMethod("root.onReceiveIHoComplete",arg,0);
	}
	
	public void chanageCursor(int id){
		//Changes the mouse cursor
		id = CURSOR.NORMAL;		
		Value arg1 = new Value(id, MovieID);		
		Value[] arg = new Value[1] {arg1};
		
		invokeFlashMethod("root.onReceiveCursorType",arg,1);
	}	
	
	public void copperPlateFound(int animate_copper_plate){
		Value arg1 = new Value(animate_copper_plate, MovieID);		
		Value[] arg = new Value[1] {arg1};
		
		invokeFlashMethod("root.onReceiveCopperPlateFound",arg,1);
	}
	
	public void coinFound(Coin coin, int animate_coin){
		Value arg1 = new Value(coin._id, MovieID);		
		Value arg2 = new Value(coin._name, MovieID);
		Value arg4 = new Value(512, MovieID);
		Value arg5 = new Value(384, MovieID);
		Value arg6 = new Value(animate_coin, MovieID);
		
		Value[] arg = new Value[5] {arg2,arg1,arg4,arg5, arg6};		
		invokeFlashMethod("root.onReceiveDeityUnlocked",arg,5);
	}
	
	public void addDataInJournal(JournalPage page, int play_sparkle_on_journal){
		Value arg1 = new Value(page._page_id, MovieID);		
		Value arg2 = new Value(page._page_name, MovieID);				
		Value arg3 = new Value(page._page_title, MovieID);
		Value arg4 = new Value(page._page_content, MovieID);
		Value arg5 = new Value(0, MovieID);
		Value arg6 = new Value(play_sparkle_on_journal, MovieID);
		Value[] arg = new Value[5] {arg1, arg2,arg3,arg4, arg6};		
		invokeFlashMethod("root.OnReceiveJournalData",arg,5);
	
	}
	
	public void hideHud(){
		Value[] arg = new Value[0];
		invokeFlashMethod("root.onReceiveHideHud",arg,0);		
	}
	
	public void showHud(){
		Value[] arg = new Value[0];
		invokeFlashMethod("root.onReceiveShowHud",arg,0);		
	}
	
	//Profiles
	private void sendProfileList(){
		//Update list of profiles		
		List<Profile> profile_list = _xml_reader.getProfileList();						
		foreach(Profile profile in profile_list){			
			sendProfile(profile);			
		}	
	}
	
	private void sendProfile(Profile profile){
		Value arg1 = new Value(profile.user_name, MovieID);
		Value arg2 = new Value(profile.music_volume, MovieID);
		Value arg3 = new Value(profile.sfx_volume, MovieID);
		Value arg4 = new Value((int)profile.screen_mode, MovieID);
		Value arg5 = new Value((int)profile.difficulty, MovieID);
		
		Value[] arg = new Value[5] {arg1,arg2,arg3,arg4, arg5};		
		invokeFlashMethod("root.onReceiveProfile",arg,5);							
	}
	
	private void sendCurrentProfile(){		
		//Send the current profile details.
		_current_profile = _xml_reader.getCurrentProfile();
		string user_name = string.Empty;
		
		if(_current_profile != null){
			user_name = _current_profile.user_name;
		}
		
		Value arg6 = new Value(user_name, MovieID);
		Value[] arg = new Value[1] {arg6};		
		invokeFlashMethod("root.onReceiveCurrentProfile",arg,1);
		
		if(_current_profile != null){
			onMusicVolumeChange(_current_profile.music_volume.ToString(CultureInfo.InvariantCulture));
		}
		
		SendHintInfo();
	}
	
	private void deleteProfile(string user_name){
		Value arg1 = new Value(user_name, MovieID);
		Value[] arg = new Value[1] {arg1};		
		invokeFlashMethod("root.onReceiveDeleteProfile",arg,1);
	}
	
	private void SendHintInfo(){
		if(_current_profile != null){
			bool is_hint_on = _current_profile.getIsHintOn();
            float hint_charging_time = _current_profile.getHintChargingTime();
			
			Value arg1 = new Value(is_hint_on, MovieID);
            Value arg2 = new Value(hint_charging_time, MovieID);
			Value[] arg = new Value[2] {arg1,arg2};
			invokeFlashMethod("root.onReceiveHint",arg,2);
		}
	}
	
	public void showTutorialScreen(string screen){
		Value arg1 = new Value(screen, MovieID);				
		Value[] arg = new Value[1] {arg1};        		
		invokeFlashMethod("root.onReceiveShowTutorialScreen",arg,1);
	}
	
	public void closeTutorialScreen(string screen){
		Value arg1 = new Value(screen, MovieID);				
		Value[] arg = new Value[1] {arg1};        		
		invokeFlashMethod("root.onReceiveCloseTutorialScreen",arg,1);		
	}
	
	public void onCreditsClicked(){
		showCreditScreen();
		playClickSound();
	}
	
	public void showCreditScreen(){
		List<List<string>> credit_list = _xml_reader.getCreditsList();	
		sendCreditDetails(credit_list);
	}
	
	public void onCreditsClosed(){
		playClickSound();
	}
	
	public void onMenuClicked(){
		playClickSound();
	}
	
	public void onNewProfileClicked(){
		playClickSound();
	}	
	public void OnTextfieldFocus(Value textFieldRef){
		TextfieldRef = textFieldRef;
        TouchScreenKeyboard.hideInput = true;
		Keyboard = TouchScreenKeyboard.Open(_input_string,TouchScreenKeyboardType.Default,false,false,false,false,"ENTER YOUR NAME");		
		KeyboardActive = true;		
	}
	
	public void onCreateProfileOkClickWithoutText(){
		//Consume the event
		playClickSound();
		
		hideKeyboard();
	}
	
	public void onProfileClick(){
		playClickSound();
	}
	
	public void onExitClicked(){
		playClickSound();
	}
	
	public void onExitNoClick(){
		playClickSound();
	}
	
	public void onPlayButtonClicked(){
		playClickSound();
	}
	
	private void sendCreditDetails(List<List<string>> credit_list){
		foreach(List<string> credit in credit_list){
			string credit_str = string.Join(",",credit.ToArray());
			
			Value arg1 = new Value(credit_str, MovieID);
			Value[] arg = new Value[1] {arg1};		
			invokeFlashMethod("root.onReceiveCreditsName",arg,1);
		}
		
		invokeFlashMethod("root.onReceiveShowCredits",new Value[]{},0);
	}
	
	//Play splash intro
	private void playSplashSound(){
		if(_is_music_player_on){
			return;
		}
		
		GameObject splash = GameObject.Find("Splash");
		if(splash != null){
			AudioSource aud = splash.GetComponent<AudioSource>();
			if(aud != null){
				aud.Play();
			}
		}
	}
	
	private void playClickSound(){
		if(GameObject.Find("GameGlobals") != null ){
			_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();		
			if(_sound_manager != null){
				_sound_manager.playClickSound();
			}
		}else{	
			//Play in main menu scene		
			GameObject menu_camera = GameObject.Find("Menu Camera");
			
			if(menu_camera != null){
				_menu = menu_camera.GetComponent<Menu>();
			}
			
			if(_menu != null){
				if(_is_music_player_on){
					return;
				}				
				_menu.playMenuClickSound();
			}			
		}		
	}
	
	private void playSFXVolumeChangeSound(float sfx_vol){
		if(GameObject.Find("GameGlobals") != null ){
			_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();		
			if(_sound_manager != null){
				_sound_manager.playSfxVolumeChangeSound();
			}
		}else{	
			//Play in main menu scene		
			GameObject menu_camera = GameObject.Find("Menu Camera");
			
			if(menu_camera != null){
				_menu = menu_camera.GetComponent<Menu>();
			}
			
			if(_menu != null){
				if(_is_music_player_on){
					return;
				}
				
				_menu.playSfxVolumeChangeSound(sfx_vol);
			}			
		}
	}
	
	private void sendLanguageCode(){
		//Send name of the current language. XML name
		LanguageManager _language_manager = new LanguageManager();
		string language_code = _language_manager.current_language_code + ".xml";
		
		Value arg1 = new Value(language_code, MovieID);		
		Value[] arg = new Value[1] {arg1};		
		invokeFlashMethod("root.onReceiveLanguageCode",arg,1);
	}
	
	private void sendPlatform(){
		string hosted_platform = GameConstants.HOSTED_PLATFORM.DESKTOP.ToString();
		
		#if UNITY_IPHONE || UNITY_ANDROID || UNITY_BLACKBERRY
        	hosted_platform = GameConstants.HOSTED_PLATFORM.DEVICE.ToString(); 
		#endif
		
		Value arg1 = new Value(hosted_platform, MovieID);		
		Value[] arg = new Value[1] {arg1};		
		invokeFlashMethod("root.onReceiveHostingPlatform",arg,1);
	}
	
	private void keyboardDoneClick(){		
		Value[] arg = new Value[0];
		invokeFlashMethod("root.onReceiveKeyboardDoneForPlayerName",arg,0);
	}
	
	private void hideKeyboard(){
		if(Keyboard != null){
			Keyboard.active = false;
			KeyboardActive = false;
		}
	}
	
	//Invoke in app purchase open and close events
	public void showPurchaseScreen(GameConstants.PURCHASE_SCREEN purchase_screen){
		Debug.Log("SORT_UI : showPurchaseScreen");
		if(GameObject.Find("GameGlobals") != null ){
			_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		}
		if(_hud != null){	
			_hud.showPauseMenu();
		}

		//Tell flash to invoke in app purchase movie.
		string in_app_screen = purchase_screen.ToString();
		Value arg1 = new Value(in_app_screen, MovieID);	
		Value[] arg = new Value[1] {arg1};        		
		invokeFlashMethod("root.onReceiveShowInAppUI",arg,1);
	}
	
	public void closePurchaseScreen(){
		Debug.Log("SORT_UI : closePurchaseScreen");
		if(GameObject.Find("GameGlobals") != null ){
			_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		}
		if(_hud != null){	
			_hud.hidePauseMenu();
		}
		
		//Tell flash to close in app purchase movie.
		invokeFlashMethod("root.onReceiveCloseInAppUi",new Value[]{},0);
	}
	
	public void onBuyEpisodeClicked(string purchase_item_str){
		//Buy episode click
		Debug.Log("SORT_UI : onPurchaseClick purchase_item_str = "+purchase_item_str);
		
		//Purchase episode. Call in app manager. Uses Soomla store.
		GameConstants.PURCHASE_ITEM purchase_item = (GameConstants.PURCHASE_ITEM)(int)Enum.Parse(typeof(GameConstants.PURCHASE_ITEM),purchase_item_str);
		if(_in_app_purchase_manager != null){				
			_in_app_purchase_manager.purchaseItem(purchase_item);
		}
		
		playClickSound();
	}
	
	public void onCloseInAppUiClicked(string episode_str){
		Debug.Log("SORT_UI : onCloseInAppUiClicked");
		if(GameObject.Find("GameGlobals") != null ){
			_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();		
		}
		if(_hud != null){	
			_hud.hidePauseMenu();
		}
		
		playClickSound();
		loadMenu();	
	}
	
	public void showHintMessage(string msg){
		Value arg1 = new Value(msg, MovieID);	
		Value[] arg = new Value[1] {arg1};        		
		invokeFlashMethod("root.onReceiveShowHintMessage",arg,1);
	}
	
	public void closeHintMessage(){
		invokeFlashMethod("root.onReceiveCloseHintMessage",new Value[]{},0);
	}
	
	public void enableHint(){
		invokeFlashMethod("root.onReceiveEnableHint",new Value[]{},0);
	}
	
	public void disableHint(){
		invokeFlashMethod("root.onReceiveDisableHint",new Value[]{},0);
	}
	
	public void showVoiceOver(string vo_text){
		Value arg1 = new Value(vo_text, MovieID);	
		Value[] arg = new Value[1] {arg1};        		
		invokeFlashMethod("root.onReceiveShowVoiceOver",arg,1);	
	}
	
	public void closeVoiceOver(){
		invokeFlashMethod("root.onReceiveCloseVoiceOver",new Value[]{},0);
	}
	
	public void onMoreGamesClicked(){
		Application.OpenURL("http://www.more-games.example/demo/index.php");		
	}
	
	public void fadeIn(float time){
		Value arg1 = new Value(time, MovieID);			
		Value[] arg = new Value[1] {arg1};        		
		invokeFlashMethod("root.onReceiveFadeToWhite",arg,1);	
	}
	
	public void fadeOut(float time){
		Value arg1 = new Value(time, MovieID);			
		Value[] arg = new Value[1] {arg1};        		
		invokeFlashMethod("root.onReceiveFadeToBlack",arg,1);
	}
	
	public void showLoadingScreen(){
		Value[] arg = new Value[0];
		invokeFlashMethod("root.onReceiveShowLoadingScreen",arg,0);
	}
	
	public void hideLoadingScreen(){
		Value[] arg = new Value[0];
		invokeFlashMethod("root.onReceiveHideLoadingScreen",arg,0);
	}
	
	private void sendStreamingAssetsPath(){
		Value arg1 = new Value(Application.streamingAssetsPath, MovieID);
		Value[] arg = new Value[1] {arg1};		
		invokeFlashMethod("root.onReceiveStreamingAssetsPath",arg,1);
	}
	
	//Call backs		
    private Value invokeFlashMethod(string fun_name, Value[] arg, int arg_count)
    {
        return base.Invoke(fun_name, arg);
    }
	
	public void OnApplicationPause(bool pause){
		if(!pause){//On app resume
			checkIsMusicPlayerOn();
		}
	}
	
	private void checkIsMusicPlayerOn(){
	}		
}
