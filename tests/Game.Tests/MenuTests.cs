/*
 * Tests the splash screen and the main menu. Each test boots a level, sends the Flash UI's calls
 * into the game, then reads three outputs: the calls sent back to Flash, profiles.xml, and the
 * purchase flags in PlayerPrefs together with the store requests in
 * StoreInventory.PurchaseRequests.
 */
using System.Linq;
using com.soomla.unity.example;
using Soomla;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The splash and the main menu, driven by the Flash UI's calls into SORT_UI.</summary>
	public class MenuTests : GameTest
	{
		[Fact]
		public void StartSendsTheSetupThenTheSplashLeadsToTheMenu ()
		{
			Boot ("Splash");
			// The extra frame gives the splash level time to send its setup calls to Flash.
			Host.Frame ();

			Assert.True (Called ("root.onReceiveStreamingAssetsPath(\"" + Application.streamingAssetsPath + "\")"));
			Assert.True (Called ("root.onReceiveHostingPlatform(\"DESKTOP\")"));
			Assert.True (Called ("root.onReceiveLanguageCode(\"en.xml\")"));
			Assert.True (Called ("root.onReceiveCursorType(4)"));

			Flash ("onLastSplashClick");

			Assert.Equal ("Menu", Application.loadedLevelName);
			// No profile exists yet, so the menu receives an empty current profile.
			Assert.True (Called ("root.onReceiveCurrentProfile(\"\")"));
		}

		[Fact]
		public void AnUnlistedSystemLanguageFallsBackToEnglish ()
		{
			Application.systemLanguage = SystemLanguage.French;
			try {
				Boot ("Splash");
				Host.Frame ();
				Assert.True (Called ("root.onReceiveLanguageCode(\"en.xml\")"));
			} finally {
				// Restores English because tests share static state and run one at a time under
				// the assembly's CollectionBehavior setting; otherwise later tests would start in
				// French.
				Application.systemLanguage = SystemLanguage.English;
			}
		}

		[Fact]
		public void ProfilesAreCreatedSelectedAndDeleted ()
		{
			Boot ("Menu");
			Flash ("OnTextfieldFocus", "nameField");
			TouchScreenKeyboard.Type ("bob smith 42 the great");
			Host.Frame ();
			// The typed text comes back upper-cased and cut to "BOB SMITH ", so the field gets
			// neither the digits nor anything after them.
			Assert.True (Called ("nameField.text = \"BOB SMITH \""));

			Flash ("onCreateNewProfile", "BOB");
			Flash ("onCreateNewProfile", "ANN");
			Flash ("onSelectProfile", "ANN");
			// Selecting a profile writes it as currentProfile in profiles.xml.
			Assert.Contains ("<currentProfile>ANN</currentProfile>", ProfilesXml);
			Assert.True (Called ("root.onReceiveCurrentProfile(\"ANN\")"));

			Flash ("onDeleteProfile", "BOB");
			Assert.DoesNotContain ("n=\"BOB\"", ProfilesXml);
			Assert.Contains ("n=\"ANN\"", ProfilesXml);
			Assert.True (Called ("root.onReceiveDeleteProfile(\"BOB\")"));
		}

		[Fact]
		public void ANameWithAnApostropheIsSelectedAndPlayed ()
		{
			Boot ("Menu");
			Flash ("onCreateNewProfile", "O'NEIL");
			Flash ("onSelectProfile", "O'NEIL");
			// The apostrophe survives both the selection call back to Flash and the start of the
			// game.
			Assert.True (Called ("root.onReceiveCurrentProfile(\"O'NEIL\")"));

			Flash ("onPlayClick");
			Host.Run (2.5f);
			Assert.Equal ("SORT", Application.loadedLevelName);
		}

		[Fact]
		public void OptionsAreKeptAndTheScreenModeIsAppliedOnTheNextStart ()
		{
			Boot ("Menu");
			Flash ("onCreateNewProfile", "ANN");
			Flash ("onSelectProfile", "ANN");
			// The Flash UI writes its numbers with a dot, also where the system's decimal separator is a comma.
			UnderACommaDecimalCulture (() => {
				Flash ("onMusicVolumeChange", "0.5");
			});
			// The value 0.5 is read correctly under the comma culture and reaches the menu
			// camera's volume.
			Assert.Equal (0.5f, GameObject.Find ("Menu Camera").audio.volume);
			// Screen mode 2 is stored as WINDOWED, which the second boot below applies.
			Flash ("onScreenModeChange", "2");
			Flash ("onChooseTutorial", "true");
			Flash ("onOptionsClose");
			Assert.Contains ("music=\"0.5\"", ProfilesXml);
			Assert.Contains ("screenMode=\"WINDOWED\"", ProfilesXml);
			Assert.Contains ("isTutorialOn=\"True\"", ProfilesXml);

			Flash ("onChooseDifficultyMode", "3");
			Assert.Contains ("difficulty=\"HARD\"", ProfilesXml);
			// On HARD the hint is off at 0, while difficulty 2 turns it on at 100.
			Assert.True (Called ("root.onReceiveHint(false, 0)"));
			Flash ("onChooseDifficultyMode", "2");
			Assert.True (Called ("root.onReceiveHint(true, 100)"));

			// Simulates a restart: fullScreen is forced back to true, so the false read after
			// booting the splash can only come from the saved WINDOWED mode.
			Host.Reset ();
			Screen.fullScreen = true;
			Boot ("Splash");
			Assert.False (Screen.fullScreen);
		}

		[Fact]
		public void CreditsReachTheFlashUI ()
		{
			Boot ("Menu");
			Flash ("onCreditsClicked");

			Assert.True (Called ("root.onReceiveCreditsName(\"Game,"));
			// The credit names are sent first, and the show call comes last.
			Assert.Equal ("root.onReceiveShowCredits()", Scaleform.Movie.FlashCalls.Last ());
		}

		[Fact]
		public void BuyingGoesToTheStoreWhichAnswersUnpaid ()
		{
			Boot ("Menu");
			Flash ("onBuyEpisodeClicked", "EPISODE_2");
			Flash ("onBuyEpisodeClicked", "FULL_GAME");

			// The store receives the ids in lower case. No purchase event follows, so both flags
			// stay 0 and the full game is not marked as bought.
			Assert.Equal (new[] { "episode_2", "full_game" }, StoreInventory.PurchaseRequests);
			Assert.Equal (0, PlayerPrefs.GetInt ("EPISODE_2_PURCHASED"));
			Assert.Equal (0, PlayerPrefs.GetInt ("FULL_GAME_PURCHASED"));
			Assert.False (GameObject.Find ("InAppManager").GetComponent<InAppPurchaseManager> ().is_full_game_purchased);
		}

		[Fact]
		public void APaidFullGameUnlocksEveryEpisode ()
		{
			Boot ("Menu");
			// Raises the store's purchase event directly, as a finished payment would.
			StoreEvents.OnItemPurchased (StoreController.FindItem ("full_game"));

			Assert.Equal (1, PlayerPrefs.GetInt ("FULL_GAME_PURCHASED"));
			Assert.Equal (1, PlayerPrefs.GetInt ("EPISODE_4_PURCHASED"));
			// The full game sets every episode's flag, here episode 4 as well, but not the
			// mini-game skip.
			Assert.Equal (0, PlayerPrefs.GetInt ("MINI_GAME_SKIP_PURCHASED"));
			Assert.True (Called ("root.onReceiveCloseInAppUi()"));
		}

		[Fact]
		public void TheExitButtonQuits ()
		{
			Boot ("Menu");
			Flash ("onExitYesClick");

			Assert.True (Host.QuitRequested);
		}
	}
}
