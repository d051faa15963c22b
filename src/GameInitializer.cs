using UnityEngine;
using System.Collections;
using System.IO;
using com.soomla.unity.example;

public class GameInitializer : MonoBehaviour {
	/// <summary>
	/// Called in Awake so it runs before any Start.
	/// </summary>
	void Awake () {
		InitilizeGame();
	}

	/// <summary>
	/// Seeds the save folders on a first start, then creates the objects that the loaded level's
	/// scripts find by name or tag, with the inspector values they read.
	/// </summary>
	private void InitilizeGame () {
		FileIO file_io = new GameObject("FileIO").AddComponent<FileIO>();
		seedSaveFolders(file_io);

		// Everything that reads MyCamera._sort_ui in its Awake comes after it.
		new GameObject("MyCamera").AddComponent<MyCamera>();
		if (GameObject.Find("AdsManager") == null) {
			new GameObject("AdsManager").AddComponent<AdsManager>();
		}
		if (GameObject.Find("InAppManager") == null) {
			new GameObject("InAppManager").AddComponent<InAppPurchaseManager>();
		}

		switch (Application.loadedLevelName) {
		case "Splash":
			createSplash();
			break;
		case "Menu":
			createMenu();
			break;
		}
	}

	/// <summary>
	/// On a first start (no profiles.xml yet) copies the empty profile list, the original scene
	/// files and the starting game data out of the streaming assets into the persistent folders.
	/// </summary>
	private void seedSaveFolders (FileIO file_io) {
		string profiles_folder = FileIO.getProfilesFolderPath() + "/Profiles";
		if (File.Exists(profiles_folder + "/profiles.xml")) {
			return;
		}
		copyNow(file_io.copyFolderFromStreamingToPersistanceAndroid(Application.streamingAssetsPath + "/Profiles",
		                                                             profiles_folder, GameConstants.FILE_LIST.PROFILES_XML, false));
		copyNow(file_io.copyFolderFromStreamingToPersistanceAndroid(Application.streamingAssetsPath + "/Original XML Files",
		                                                             FileIO.getXMLFilesFolderPath() + "/XML Files",
		                                                             GameConstants.FILE_LIST.SCENE_XML_FILES, false));
		copyNow(file_io.copyFolderFromStreamingToPersistanceAndroid(Application.streamingAssetsPath + "/Game Data",
		                                                             FileIO.getGameDataFolderPath() + "/Game Data",
		                                                             GameConstants.FILE_LIST.GAME_DATA_FILES, false));
	}

	/// <summary>
	/// Runs a copy to its end at once, so the files are there before any Start reads them.
	/// </summary>
	private static void copyNow (IEnumerator copy) {
		while (copy.MoveNext()) {
		}
	}

	private void createSplash () {
		GameObject splash = new GameObject("Splash", typeof(AudioSource));
		splash.AddComponent<Splash>();
		splash.AddComponent<CameraFade>();
	}

	private void createMenu () {
		GameObject menu_camera = new GameObject("Menu Camera", typeof(AudioSource));
		GameObject sfx_player = new GameObject("Menu Sfx Player", typeof(AudioSource));
		sfx_player.transform.parent = menu_camera.transform;
		menu_camera.AddComponent<Menu>()._menu_sfx_player = sfx_player.GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start () {
	
	}
}
