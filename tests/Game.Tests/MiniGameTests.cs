/*
 * Tests the mini-game framework through Leaves, which is reached from the village's leaves button
 * or from the debug launcher. The helpers replay the player's gestures: clicking gems through
 * see-through leaf corners, dragging opaque leaves aside, and opening Leaves from the debug list.
 * Slot state is read back from the GUI calls drawn in the last frame.
 */
using System.Linq;
using Assets.Scripts.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The mini-game framework and Leaves, reached from the village's leaves as a player does.</summary>
	public class MiniGameTests : GameTest
	{
		/// <summary>Leaves, its hint closed with "x".</summary>
		void EnterLeaves ()
		{
			// Uses the village stand, so the route does not pass through the jungle; the click at
			// (792, 564) is the hint's "x".
			EnterMiniGame (300, 118, false);
			Click (792, 564);
		}

		/// <summary>Gems 0-2 through their leaves' see-through corner, gems 3-6 once their leaf is dragged aside.</summary>
		static void CollectAllGems ()
		{
			foreach (float x in new float[] { 202, 442, 682 }) Click (x, 564);
			// The leaf over gem 3 is dragged 250 px up, and then the gem is clicked 100 px below
			// the start of the drag.
			Drag (822, 564, 822, 814);
			Click (822, 464);
			// Gems 4 to 6 each lie under an opaque leaf, which is dragged 250 px down before its
			// gem is clicked.
			foreach (float x in new float[] { 222, 462, 702 }) {
				Drag (x, 304, x, 54);
				Click (x, 204);
			}
		}

		/// <summary>The debug list's "Load Mini Game", then its "Leaves"; the hint is closed.</summary>
		static void LaunchLeaves ()
		{
			// The first click opens the debug list and the second picks Leaves; after 1 s of
			// loading the hint is closed.
			Click (100, 733);
			Click (512, 693);
			Host.Run (1f);
			Click (792, 564);
		}

		static bool SlotMarked (int slot)
		{
			// Takes the slot-th GUI draw whose text starts with "<gem_slot", so it depends on the
			// slots being drawn in index order; ElementAt throws if fewer slots were drawn.
			return GUI.Draws.Where (d => d.text.StartsWith ("<gem_slot")).ElementAt (slot).text == "<gem_slot_full>";
		}

		[Fact]
		public void AnOpaqueLeafPixelDragsThatLeafAsideAndTheGemBeneathIsClicked ()
		{
			EnterLeaves ();
			Drag (822, 564, 822, 814);
			// Leaf 3 starts at (360, 130, 3), as the hint-panel test shows, so the 250 px drag has
			// raised it to y 380 and moved it to z 0.
			Assert.Equal (new Vector3 (360, 380, 0), GameObject.Find ("leaf3").transform.position);

			Click (822, 464);
			Assert.Null (GameObject.Find ("gem3"));
			Assert.True (SlotMarked (3));
		}

		[Fact]
		public void AGemSeenThroughATransparentLeafPixelIsCollected ()
		{
			EnterLeaves ();
			Click (202, 564);
			Assert.Null (GameObject.Find ("gem0"));
			Assert.True (SlotMarked (0));
			// Leaf 0 does not move when its gem is taken through the clear corner.
			Assert.Equal (new Vector3 (-360, 130, 0), GameObject.Find ("leaf0").transform.position);
		}

		[Fact]
		public void SevenGemsWinAndBackInTheVillageTheLeavesAreGone ()
		{
			EnterLeaves ();
			Assert.Equal ("Leaves", Application.loadedLevelName);
			CollectAllGems ();
			// Half a second after the last gem the end animation is playing but the level has not
			// changed; the return to SORT comes within the next 4 seconds.
			Host.Run (0.5f);
			Assert.Equal ("Leaves", Application.loadedLevelName);
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));

			Host.Run (4f);
			Assert.Equal ("SORT", Application.loadedLevelName);
			Assert.True (Shown ("bg_village.png"));
			Assert.False (Shown ("leaves.png"));
			Assert.False (Shown ("btn_leaves.png"));
		}
	
		[Fact]
		public void AClickOnAnOpaqueLeafPixelOverAGemDoesNotCollectIt ()
		{
			EnterLeaves ();
			// Gem 4 lies under this point, but the leaf pixel above it is opaque, so nothing is
			// collected.
			Click (222, 204);
			Assert.NotNull (GameObject.Find ("gem4"));
			Assert.False (SlotMarked (4));
		}

		[Fact]
		public void TheHintPanelOpensOnTheQuestionMarkClosesOnXAndBlocksTheGameWhileOpen ()
		{
			EnterMiniGame (300, 118, false);
			Assert.True (Shown ("mini game hint"));
			// While the hint panel is open, neither the click nor the drag reaches the game: gem 0
			// stays and leaf 3 keeps its starting position.
			Click (202, 564);
			Drag (822, 564, 822, 814);
			Assert.NotNull (GameObject.Find ("gem0"));
			Assert.Equal (new Vector3 (360, 130, 3), GameObject.Find ("leaf3").transform.position);

			Click (792, 564);
			Assert.False (Shown ("mini game hint"));
			// The question mark reopens the panel.
			Click (982, 724);
			Assert.True (Shown ("mini game hint"));
		}

		[Fact]
		public void WithTheSkipAssistOnTheSkipButtonWorksAfterItsTimeAndRunsTheSkipResponses ()
		{
			EnterLeaves ();
			bool won = false, skipped = false;
			MiniGameController controller = GameObject.FindGameObjectWithTag ("MINIGAME_MAIN").GetComponent<MiniGameController> ();
			controller.addEventListener (CUSTOM_EVENT.MINIGAME_WON, e => won = true);
			controller.addEventListener (CUSTOM_EVENT.MINIGAME_SKIP, e => skipped = true);
			// After 170 s the skip button has its animation texture, but a click then still leaves
			// the game in Leaves. By 180 s the same click skips. The skip fires MINIGAME_SKIP and
			// not MINIGAME_WON, and the return to SORT hides the leaves.
			Host.Run (170f);
			Assert.NotNull (GameObject.Find ("nex_button_animation").renderer.material.mainTexture);
			Click (942, 34);
			Host.Run (4f);
			Assert.Equal ("Leaves", Application.loadedLevelName);

			Host.Run (6f);
			Click (942, 34);
			Host.Run (4f);
			Assert.True (skipped);
			Assert.False (won);
			Assert.Equal ("SORT", Application.loadedLevelName);
			Assert.False (Shown ("leaves.png"));
		}

		[Fact]
		public void TheDebugLauncherListsTheMiniGamesAndLoadsTheOneClicked ()
		{
			// The debug launcher is only used with isDebugBuild set.
			Debug.isDebugBuild = true;
			EnterGame ();
			Click (100, 733);
			Assert.Equal (new[] { "Bugs", "Leaves", "Chair", "Match3", "Necklace", "Sudoku", "Tile Puzzle", "ShellMatch", "Solar System", "Coconut", "Collect Medal", "Pump" },
			              GUI.Draws.Where (d => d.kind == "Button").Skip (1).Select (d => d.text));
			Click (512, 693);
			Host.Run (1f);
			Assert.Equal ("Leaves", Application.loadedLevelName);
			Assert.NotNull (GameObject.Find ("gem0"));
		}

		[Fact]
		public void ASecondVisitOfLeavesInOneRunStartsAfresh ()
		{
			Debug.isDebugBuild = true;
			EnterGame ();
			LaunchLeaves ();
			CollectAllGems ();
			Host.Run (2f);

			LaunchLeaves ();
			// The second visit must not carry over the first's collected gems: slot 6 starts
			// unmarked and all seven gems can be won again.
			Assert.False (SlotMarked (6));
			CollectAllGems ();
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));
		}
	}
}
