/*
 * Drives the SORT level through the GameTest harness: each test enters the storeroom with a new
 * profile, then feeds clicks, Flash UI calls and simulated seconds through Host. Every check reads
 * one of three outputs: what is rendered, the calls sent to the Flash movie (recorded in
 * Scaleform.Movie.FlashCalls) and the XML files the game writes. The click points are screen
 * coordinates that must match the scene layouts, so moving an object in a scene's XML can break
 * these tests.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The game level "SORT": the storeroom and the village from their XML, clicked as a player does.</summary>
	public class GameLevelTests : GameTest
	{
		/// <summary>
		/// Reads the working copy under FileIO's game data folder, which is kept apart from the
		/// copy saved in the profile folder; BackToTheMenuSavesTheProfileFirst checks the two
		/// against each other.
		/// </summary>
		static string WorkingFile (string name) { return File.ReadAllText (FileIO.getGameDataFolderPath () + "/Game Data/" + name); }

		/// <summary>Selects the key in the inventory bar and lets go of it over the chest, as the Flash UI and the mouse do.</summary>
		void DropKeyOnTheChest ()
		{
			// Selecting item 10, the key, comes first so the game knows what is held when the
			// button goes up over the chest.
			Flash ("onSendInventorySelected", "10");
			Input.mousePosition = new Vector3 (780, 98, 0);
			Input.Release (KeyCode.Mouse0);
			// One frame lets the game see the release at the chest before the Flash UI reports its
			// own release of the item.
			Host.Frame ();
			Flash ("onSendInventoryReleased", "10");
			// The 1.5 seconds let the drop's responses finish: the item is removed, the chest
			// sprite is swapped and the hidden-object item is sent.
			Host.Run (1.5f);
		}

		/// <summary>
		/// Counts the recorded Flash calls that start with the prefix, where Called only says
		/// whether one exists; this is how the tests check that a voice-over is sent once and not
		/// again.
		/// </summary>
		static int Count (string call) { return Scaleform.Movie.FlashCalls.Count (c => c.StartsWith (call)); }

		[Fact]
		public void EnteringTheStoreroomBuildsItFromItsXml ()
		{
			EnterGame ();

			Assert.Equal ("SORT", Application.loadedLevelName);
			Assert.True (Shown ("bg_storeroom.png"));
			Assert.True (Shown ("key.png"));
			Assert.True (Called ("root.onReceiveShowHintMessage(\"Storeroom\")"));
			Assert.Equal (1, Count ("root.onReceiveShowVoiceOver("));
			Assert.Equal ("bg_storeroom", GameObject.Find ("BgSoundPlayer").audio.clip.name);
			// Entering the scene marks its XML in the working XML folder as loaded.
			Assert.Contains ("is_loaded=\"True\"", File.ReadAllText (FileIO.getXMLFilesFolderPath () + "/XML Files/storeroom.xml"));

			// Loading the storeroom again must not replay the voice-over (the count stays 1) and
			// must keep the key in place.
			GameObject.Find ("GameGlobals").GetComponent<SceneManager> ().loadScene ("storeroom");
			Host.Run (2f);
			Assert.Equal (1, Count ("root.onReceiveShowVoiceOver("));
			Assert.True (Shown ("key.png"));
		}

		[Fact]
		public void ACommandForTheOtherSceneWaitsUntilThatSceneLoads ()
		{
			EnterGame ();
			Click (980, 648);
			Click (980, 648);
			Assert.True (Called ("root.onReceiveShowHintMessage(\"Somewhere outside, a bell rings.\")"));
			new SceneXMLWriter ().saveCommands ();
			// Split leaves one more piece than there are matches, so after Skip(1) one piece
			// remains per match; for "a X b" the pieces are "a " and " b", which leaves one.
			// Single therefore asserts that exactly one command with this action is pending.
			Assert.Single (WorkingFile ("commands.xml").Split ("action=\"104,True,103,False\"").Skip (1));

			// The door to the village; the pending command is applied once that scene has loaded,
			// so the bell shows as ringing.
			Click (512, 438);
			Host.Run (2f);

			Assert.True (Shown ("bell_ringing.png"));
			Assert.False (Shown ("bell_silent.png"));
		}

		[Fact]
		public void TheCandleFlickerStartsAgainAfterEachRandomPause ()
		{
			EnterGame ();
			int starts = 0;
			GameObject.Find ("candle.png").GetComponent<AnimSprite> ().animationStartEvent += g => starts++;
			Host.Run (12f);
			// Twelve seconds must hold at least two animation starts, so the flicker has to resume
			// after a pause.
			Assert.True (starts >= 2);
		}

		[Fact]
		public void AMoviePauseRunsItsResponseAtItsSecondAndHoldsTheEnd ()
		{
			EnterGame ();
			Click (512, 438);
			Host.Run (2f);
			// Starts the village movie. Its response has not run after 0.5 s but has run by 1.2 s,
			// and at 2.7 s the movie is still shown on its last frame until the next click closes
			// it.
			Click (512, 518);
			Host.Run (0.5f);
			Assert.False (Shown ("bell_ringing.png"));
			Host.Run (0.7f);
			Assert.True (Shown ("bell_ringing.png"));
			Host.Run (1.5f);
			Assert.True (Shown ("cs_village"));

			Click (512, 518);
			Host.Run (2.5f);
			Assert.False (Shown ("cs_village"));
		}

		[Fact]
		public void AMoviesFrameTimesReadAsWrittenUnderACommaDecimalCulture ()
		{
			UnderACommaDecimalCulture (() => {
				EnterGame ();
				Click (512, 438);
				Host.Run (2f);
				Click (512, 518);
				Host.Run (1.2f);
				// Frame times written with a dot must give the same frame here as under a dot
				// culture: 1.2 s after the click the movie shows its second frame.
				Assert.Equal ("frame_0002", GameObject.Find ("cs_village").renderer.material.mainTexture.name);
			});
		}

		[Fact]
		public void APickedUpItemDroppedOnItsBaseCompletesTheQuest ()
		{
			EnterGame ();
			// Picks up the key: its sprite hides and the Flash UI receives inventory item 10.
			Click (300, 128);
			Assert.False (Shown ("key.png"));
			Assert.True (Called ("root.onReceiveInventoryItem(\"key_icon\", 10, \"Key\""));

			Flash ("onSendInventorySelected", "10");
			// The held key used away from the chest gives the can't-use message and stays in the
			// inventory.
			Click (250, 448);
			Assert.True (Called ("root.onReceiveShowHintMessage(\"I can't use it here!"));

			DropKeyOnTheChest ();

			Assert.True (Called ("root.onReceiveInventoryToRemove(\"key_icon\", 10)"));
			// Sprite 3 is the chest, and its image is now the open one.
			Assert.Equal ("chest_open", GameObject.Find ("GameGlobals").GetComponent<SpriteManager> ().getSpriteById (3).GetComponent<Sprite> ().sprite_image.name);
			Assert.True (Called ("root.onReceiveHoItem(\"Cup\", 30)"));
		}

		[Fact]
		public void TheHintButtonAndATooltip ()
		{
			EnterGame ();
			Host.Run (5.5f);
			Flash ("onHintClicked");
			Assert.True (Called ("root.onReceiveShowHintMessage(\"The chest is locked."));

			// Pressing without releasing holds the button over the shelf, and 0.2 s of holding is
			// enough to send its tooltip.
			Host.Run (5.5f);
			Input.mousePosition = new Vector3 (250, 518, 0);
			Input.Press (KeyCode.Mouse0);
			Host.Run (0.2f);
			Assert.True (Called ("root.onReceiveShowHintMessage(\"A dusty shelf\")"));
		}

		[Fact]
		public void AShowingHintIsReplacedOnlyByOneOfHigherRank ()
		{
			EnterGame ();
			Hint hint = GameObject.Find ("GameGlobals").GetComponent<Hint> ();
			hint.showHint ("normal", GameConstants.HINT_TYPE.NORMAL_HINT);
			hint.showHint ("tool tip", GameConstants.HINT_TYPE.TOOL_TIP);
			// The tooltip ranks below the normal hint that is showing and is dropped, while the
			// specific hint replaces it.
			hint.showHint ("specific", GameConstants.HINT_TYPE.SPECIFIC_HINT);

			Assert.False (Called ("root.onReceiveShowHintMessage(\"tool tip\")"));
			Assert.True (Called ("root.onReceiveShowHintMessage(\"specific\")"));
			Host.Run (5.5f);
			// After 5.5 s the hint closes itself, and nothing else is sent to Flash after that.
			Assert.Equal ("root.onReceiveCloseHintMessage()", Scaleform.Movie.FlashCalls.Last ());
		}

		[Fact]
		public void HiddenButtonsAndHitBlockersDoNotTakeClicks ()
		{
			EnterGame ();
			Click (420, 208);
			Assert.True (Called ("root.onReceiveShowHintMessage(\"Look for a key on the floor.\")"));

			Flash ("onPauseClick");
			// While paused, a click on the key does not pick it up; after continuing, the same
			// click does.
			Click (300, 128);
			Assert.True (Shown ("key.png"));

			Flash ("onContinueClick");
			Click (300, 128);
			Assert.False (Shown ("key.png"));
		}

		[Fact]
		public void AHiddenObjectQuestCompletesWhenEveryItemIsFound ()
		{
			EnterGame ();
			Click (300, 128);
			DropKeyOnTheChest ();
			// A pause and resume of the application between the quest steps must leave the quest's
			// progress intact.
			Host.SendToAll ("OnApplicationPause", true);
			Host.SendToAll ("OnApplicationPause", false);
			Host.Frame ();

			Click (420, 208);
			Click (640, 288);
			Host.Run (1.5f);
			// Two of the three items are found, so the quest is not complete yet.
			Assert.False (Called ("root.onReceiveIHoComplete()"));

			Click (330, 348);
			Host.Run (1.5f);
			Assert.True (Called ("root.onReceiveIHoComplete()"));
			Assert.True (Called ("root.onReceiveDeityUnlocked(\"Vihanga\", 1"));
			Assert.True (Called ("root.OnReceiveJournalData(1, "));

			Host.SendToAll ("OnApplicationQuit");
			// On quit, the profile's saved game data holds no quest element once the quest is
			// done.
			Assert.DoesNotContain ("<quest ", File.ReadAllText (FileIO.getProfilesFolderPath () + "/Profiles/ANN/Game Data/gameData.xml"));
		}

		[Fact]
		public void ADialogueOpensAndAClickOutsideClosesIt ()
		{
			EnterGame ();
			Click (250, 518);
			Assert.True (Shown ("dlg_shelf_bg.png"));

			// A click well away from the dialogue closes it.
			Click (100, 700);
			Assert.False (Shown ("dlg_shelf_bg.png"));
		}

		[Fact]
		public void ClickAndVolumeSoundsLeaveNoObjectBehindOnceDone ()
		{
			EnterGame ();
			Flash ("onPauseClick");
			Flash ("onContinueClick");
			Flash ("onSfxVolumeChange", "0.5");
			// Pause, continue and the volume change each play a sound on an object named Sphere; a
			// second later all three objects are gone.
			Assert.Equal (3, Host.Objects.Count (g => g.name == "Sphere" && g.audio.isPlaying));

			Host.Run (1f);
			Assert.DoesNotContain (Host.Objects, g => g.name == "Sphere");
		}

		[Fact]
		public void TheBannerFollowsPauseAndContinue ()
		{
			EnterGame ();
			// Exactly one banner view exists, and it is loaded before the first pause.
			BannerView banner = BannerView.Views.Single ();
			Assert.True (banner.IsLoaded);

			Flash ("onPauseClick");
			Assert.True (banner.IsShown);
			Flash ("onContinueClick");
			Assert.False (banner.IsShown);
		}

		[Fact]
		public void ProgressIsSavedBeforeQuittingAndRestoredOnTheNextStart ()
		{
			EnterGame ();
			Click (300, 128);
			Click (980, 648);
			Click (250, 518);
			Host.SendToAll ("OnApplicationQuit");
			// On quit the progress leaves the working inventory file, which is left with no item.
			Assert.DoesNotContain ("inventoryItem", WorkingFile ("inventory.xml"));

			// A second start in the same test: the new run must read back what the first one
			// saved, namely the key in the inventory, the open shelf dialogue, the key's hidden
			// sprite and the pending bell command.
			Host.Reset ();
			Scaleform.Movie.FlashCalls.Clear ();
			Boot ("Menu");
			Flash ("onPlayClick");
			Host.Run (2.5f);

			Assert.True (Called ("root.onReceiveInventoryItem(\"key_icon\", 10, \"Key\""));
			Assert.True (Shown ("dlg_shelf_bg.png"));
			Assert.False (Shown ("key.png"));
			Assert.Contains ("action=\"104,True,103,False\"", WorkingFile ("commands.xml"));
		}

		[Fact]
		public void BackToTheMenuSavesTheProfileFirst ()
		{
			EnterGame ();
			Click (300, 128);
			Flash ("onMenuYesClick");
			Host.Run (0.5f);

			Assert.Equal ("Menu", Application.loadedLevelName);
			// Going back to the menu copies the inventory into the profile and clears the working
			// copy.
			Assert.Contains ("id=\"10\"", File.ReadAllText (FileIO.getProfilesFolderPath () + "/Profiles/ANN/Game Data/inventory.xml"));
			Assert.DoesNotContain ("id=\"10\"", WorkingFile ("inventory.xml"));
		}
	}
}
