/*
 * Drives the ShellMatch and Solar System mini-games with clicks, drags and Flash calls, then
 * checks them through GameObject.Find and the loaded level name. Shells sit on one row; the tests
 * expect a click to toggle a shell and its neighbours. Gems are dragged from y 69 to the middle at
 * 39, and linked gems are expected to follow. Each test either ends in a win or checks that a
 * second visit through VisitAgain starts from a fresh board.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>ShellMatch and Solar System, reached from their stands in the jungle as a player does.</summary>
	public class ShellGameTests : GameTest
	{
		const float ShellY = 384;

		/// <summary>
		/// Shell 1 sits at x 192, shell 4 at 576 and shell 7 at 960.
		/// </summary>
		static float ShellX (int shell) { return 64 + 128 * shell; }

		/// <summary>An open shell shows its shadow.</summary>
		static bool Open (int shell) { return GameObject.Find ("Shadow " + shell) != null; }

		/// <summary>
		/// The tests compare this local y directly with screen drag targets, so gem 4 should read 9
		/// after a drag to y 9.
		/// </summary>
		static float GemY (int gem) { return GameObject.Find ("Gem" + gem).transform.localPosition.y; }

		/// <summary>A gem from its home (screen y 69) to the middle (39).</summary>
		static void DragToMiddle (int gem) { Drag (112 + 100 * gem, 69, 112 + 100 * gem, 39); }

		void EnterShellMatch ()
		{
			EnterMiniGame (550, 368, true);
			Click (792, 564);
		}

		void EnterSolarSystem ()
		{
			EnterMiniGame (750, 368, true);
			Click (792, 564);
		}

		/// <summary>Back to the menu, a second profile, and again to the stand: a second visit in one run.</summary>
		void VisitAgain (float stand_x, float stand_y)
		{
			Flash ("onMenuYesClick");
			Host.Run (3f);
			Flash ("onCreateNewProfile", "BOB");
			Flash ("onSelectProfile", "BOB");
			Flash ("onPlayClick");
			Host.Run (3f);
			Click (512, 438);
			Host.Run (3f);
			Click (400, 318);
			Host.Run (3f);
			Click (stand_x, stand_y);
			Host.Run (2f);
			Click (792, 564);
		}

		static void OpenAllShells ()
		{
			// Clicking 1, 4 and 7 toggles 0 to 2, 3 to 5 and 6 to 8, which opens all nine shells
			// with no overlap.
			foreach (int shell in new[] { 1, 4, 7 }) Click (ShellX (shell), ShellY);
		}

		static void AllGemsToTheMiddle ()
		{
			// Gem 4 goes to y 9 first, so that dragging gem 3 brings it to the middle; gems 2 and
			// 4 are never dragged on their own.
			Drag (512, 69, 512, 9);
			foreach (int gem in new[] { 3, 1, 0, 5, 6, 7, 8 }) DragToMiddle (gem);
		}

		[Fact]
		public void AClickTogglesAShellAndItsNeighboursAndAllOpenWins ()
		{
			EnterShellMatch ();
			Click (ShellX (1), ShellY);
			Assert.True (Open (0) && Open (1) && Open (2));
			Assert.False (Open (3));

			Click (ShellX (4), ShellY);
			Click (ShellX (7), ShellY);
			Host.Run (1f);
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));

			AssertWonBackInTheJungle ("mg_shellmatch.png");
		}

		[Fact]
		public void AGemDraggedToTheMiddleTakesItsLinkedGemAlongAndNineInTheMiddleWin ()
		{
			EnterSolarSystem ();
			Drag (512, 69, 512, 9);
			Assert.Equal (9f, GemY (4));
			DragToMiddle (3);
			Assert.Equal (39f, GemY (3));
			Assert.Equal (39f, GemY (4));
			DragToMiddle (1);
			Assert.Equal (39f, GemY (2));

			foreach (int gem in new[] { 0, 5, 6, 7, 8 }) DragToMiddle (gem);
			Host.Run (1f);
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));

			AssertWonBackInTheJungle ("mg_solar_system.png");
		}

		[Fact]
		public void AShellClosingLaterInTheSameClickKeepsTheGameGoing ()
		{
			EnterShellMatch ();
			// Shells 3 and 6 open 2 to 4 and 5 to 7; clicking shell 1 then toggles 0 to 2, which
			// closes 2 again.
			Click (ShellX (3), ShellY);
			Click (ShellX (6), ShellY);
			Click (ShellX (1), ShellY);
			Assert.False (Open (2));

			Host.Run (1f);
			Assert.Equal ("ShellMatch", Application.loadedLevelName);
			Assert.Null (GameObject.Find ("MiniGameEndAnimation(Clone)"));
		}

		[Fact]
		public void ASecondVisitToShellMatchStartsAfresh ()
		{
			EnterShellMatch ();
			OpenAllShells ();
			Host.Run (5f);
			VisitAgain (550, 368);

			// On a fresh board, clicking shell 0 opens only 0 and 1, so the game stays unfinished.
			Click (ShellX (0), ShellY);
			Host.Run (1f);
			Assert.Equal ("ShellMatch", Application.loadedLevelName);
			Assert.True (Open (1));
			Assert.Null (GameObject.Find ("MiniGameEndAnimation(Clone)"));
		}

		[Fact]
		public void ASecondVisitToSolarSystemStartsAfresh ()
		{
			EnterSolarSystem ();
			AllGemsToTheMiddle ();
			Host.Run (5f);
			VisitAgain (750, 368);

			DragToMiddle (0);
			Host.Run (1f);
			Assert.Equal (39f, GemY (0));
			Assert.Null (GameObject.Find ("MiniGameEndAnimation(Clone)"));
		}
	}
}
