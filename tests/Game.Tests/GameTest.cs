using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Scaleform;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from an empty world and a fresh persistent data folder.</summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string Persistent;

		protected static string RepoRoot
		{
			get {
				string dir = AppContext.BaseDirectory;
				while (dir != null && !File.Exists (Path.Combine (dir, "Game.sln"))) dir = Path.GetDirectoryName (dir);
				return dir;
			}
		}

		protected GameTest ()
		{
			Persistent = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (Persistent);
			Environment.SetEnvironmentVariable ("UNITY_PERSISTENT_DATA", Persistent);
			Application.dataPath = Path.Combine (RepoRoot, "src", "Assets");
			Host.Reset ();
			Movie.FlashCalls.Clear ();
			Movie.Movies.Clear ();
			Soomla.StoreInventory.PurchaseRequests.Clear ();
			GoogleMobileAds.Api.BannerView.Views.Clear ();
			Screen.fullScreen = true;
			Debug.isDebugBuild = false;
		}

		/// <summary>Starts the game build at a level, as the start program does.</summary>
		protected void Boot (string level)
		{
			Host.Levels = new List<string> { "Splash", "Menu", "SORT" };
			foreach (System.Xml.Linq.XElement g in System.Xml.Linq.XDocument.Load (Application.dataPath + "/Resources/Texts/en/miniGames.xml").Descendants ("miniGame"))
				Host.Levels.Add ((string)g.Attribute ("n"));
			Host.LevelLoader = l => new GameObject ("GameInitializer").AddComponent<GameInitializer> ();
			Host.LoadLevelNow (level);
			Host.Frame ();
		}

		/// <summary>Starts the editor build at a level, as `play -- editor` does.</summary>
		protected void BootEditor (string level)
		{
			Host.Levels = new List<string> { "Level Editor", "Hint Editor", "Sound Editor" };
			Host.LevelLoader = l => new GameObject ("GameInitializer").AddComponent<GameInitializer> ();
			Host.LoadLevelNow (level);
			Host.Frame ();
		}

		/// <summary>A call of the Flash UI into SORT_UI, then one frame.</summary>
		protected void Flash (string method, params string[] args)
		{
			Movie.CallFromFlash (method, args);
			Host.Frame ();
		}

		protected static bool Called (string call) { return Movie.FlashCalls.Any (c => c.StartsWith (call)); }

		protected static string ProfilesXml { get { return File.ReadAllText (FileIO.getProfilesFolderPath () + "/Profiles/profiles.xml"); } }

		/// <summary>The menu with a new profile made current, then Play: the storeroom is entered.</summary>
		protected void EnterGame ()
		{
			Boot ("Menu");
			Flash ("onCreateNewProfile", "ANN");
			Flash ("onSelectProfile", "ANN");
			Flash ("onPlayClick");
			Host.Run (2.5f);
		}

		/// <summary>A new game to a mini-game: the door to the village, through the signpost to the jungle if asked,
		/// then the stand's click; returns once MiniGameManager has started the level's game.</summary>
		protected void EnterMiniGame (float stand_x, float stand_y, bool via_jungle)
		{
			EnterGame ();
			Click (512, 438);
			Host.Run (3f);
			if (via_jungle) {
				Click (400, 318);
				Host.Run (3f);
			}
			Click (stand_x, stand_y);
			Host.Run (2f);
		}

		protected static bool Shown (string name)
		{
			GameObject go = GameObject.Find (name);
			return go != null && go.renderer.enabled;
		}

		/// <summary>The left button pressed at one point, moved to another in one frame and let go there.</summary>
		protected static void Drag (float x1, float y1, float x2, float y2)
		{
			Input.mousePosition = new Vector3 (x1, y1, 0f);
			Input.Press (KeyCode.Mouse0);
			Host.Frame ();
			Input.mousePosition = new Vector3 (x2, y2, 0f);
			Host.Frame ();
			Input.Release (KeyCode.Mouse0);
			Host.Frame ();
		}

		/// <summary>After the end animation, back in the jungle, the stand's sprite hidden by its MINI_GAME_WIN responses.</summary>
		protected static void AssertWonBackInTheJungle (string stand, float seconds = 4f)
		{
			Host.Run (seconds);
			Assert.Equal ("SORT", Application.loadedLevelName);
			Assert.True (Shown ("bg_jungle.png"));
			Assert.False (GameObject.Find (stand).renderer.enabled);
		}

		protected static void Click (float x, float y)
		{
			Input.mousePosition = new Vector3 (x, y, 0f);
			Input.Press (KeyCode.Mouse0);
			Host.Frame ();
			Input.Release (KeyCode.Mouse0);
			Host.Frame ();
		}

		/// <summary>Clicks the middle of the last frame's GUI control (kind and text as drawn, e.g. "Button", "Save").</summary>
		protected static void ClickGui (string kind, string text)
		{
			Rect r = GUI.Draws.Last (d => d.kind == kind && d.text == text).rect;
			Click (r.center.x, Screen.height - r.center.y);
		}

		/// <summary>Copies a scene from StreamingAssets into the XML folder that FileIO names.</summary>
		protected void CopyScene (string scene)
		{
			string dest = FileIO.getXMLFilesFolderPath () + "/XML Files";
			Directory.CreateDirectory (dest);
			File.Copy (Application.streamingAssetsPath + "/Original XML Files/" + scene + ".xml", dest + "/" + scene + ".xml", true);
		}

		/// <summary>Runs the steps where the system's decimal separator is a comma, then restores the culture.</summary>
		protected static void UnderACommaDecimalCulture (Action steps)
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
			try {
				steps ();
			} finally {
				CultureInfo.CurrentCulture = culture;
			}
		}

		public void Dispose ()
		{
			Host.Reset ();
			try { Directory.Delete (Persistent, true); } catch (IOException) { }
		}
	}
}
