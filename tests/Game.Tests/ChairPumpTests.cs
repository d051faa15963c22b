/*
 * Drives the chair and pump mini-games with screen clicks and mouse hovers, closing each game's
 * hint first. In the chair game, OnScreen turns a chair's position into a screen point, and a
 * picked chair shows as an enabled HighlightableObject. The swap test solves any deal by bringing,
 * slot by slot, the chair that belongs there into place. In the pump game, Plate reads a blade's
 * dent level from a child's name, and Hit aims the hammer left or right of a blade. The win test
 * hits each blade until every plate reads 2. Host.Run advances time so that swaps, hits and
 * delayed updates can finish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The chair and the pump mini-games, reached from their stands in the jungle.</summary>
	public class ChairPumpTests : GameTest
	{
		/// <summary>The target order of the chairs, slot 0 to 5.</summary>
		static readonly string[] Chairs = { "chairBull", "chairEagle", "chairElephant", "chairLion", "chairTiger", "chairSnake" };


		/// <summary>
		/// A chair's world x and y are offset by (512, 384) to give the screen point that Click
		/// expects.
		/// </summary>
		static Vector3 OnScreen (string name) { return GameObject.Find (name).transform.position + new Vector3 (512f, 384f, 0f); }

		static void ClickChair (string name) { Vector3 p = OnScreen (name); Click (p.x, p.y); }

		/// <summary>
		/// A chair counts as picked while its HighlightableObject component is enabled.
		/// </summary>
		static bool Highlighted (string chair) { return GameObject.Find (chair).GetComponent<HighlightableObject> ().enabled; }

		/// <summary>The dent plate (0-4) on a blade (0-4): the plate copy among the blade's children.</summary>
		static int Plate (int blade)
		{
			// Blades are named from 1, so blade index 2 is found as "blade3". The plate is the
			// first child whose name starts with "plate".
			Transform plate = GameObject.Find ("blade" + (blade + 1)).transform.Cast<Transform> ().First (t => t.name.StartsWith ("plate"));
			// The sixth character is the level digit: a name starting "plate3" gives '3' - '0' =
			// 3. Only one digit is read.
			return plate.name[5] - '0';
		}

		/// <summary>Hovers the left (lower) or right (raise) area of a blade, 200 px below it as the hammer aims, and hits.</summary>
		static void Hit (int blade, bool raise)
		{
			// Blades are 180 px apart starting at x 152, and the hover sits 40 px to one side.
			// Blade 2 raised gives 152 + 360 + 40 = 552, and lowered gives 472, the two points the
			// hammer test hovers.
			Input.mousePosition = new Vector3 (152f + 180f * blade + (raise ? 40f : -40f), 184f, 0f);
			// 0.2 s lets the hammer follow the mouse before the click lands at the same point.
			Host.Run (0.2f);
			Click (Input.mousePosition.x, Input.mousePosition.y);
		}

		[Fact]
		public void TheChairHintPanelBlocksClicksUntilItsCloseButtonClosesIt ()
		{
			EnterMiniGame (350, 568, true);
			// While the hint background shows, a click on a chair does not highlight it.
			Assert.True (GameObject.Find ("hint_bg").guiTexture.enabled);
			ClickChair ("chairLion");
			Assert.False (Highlighted ("chairLion"));

			// (736, 538) is the hint panel's close button.
			Click (736, 538);
			Assert.False (GameObject.Find ("hint_bg").guiTexture.enabled);
			Assert.False (GameObject.Find ("hint_text").guiText.enabled);
			ClickChair ("chairLion");
			Assert.True (Highlighted ("chairLion"));
		}

		[Fact]
		public void AClickOnTheFloorDropsThePickedChair ()
		{
			EnterMiniGame (350, 568, true);
			Click (736, 538);
			Vector3 bull = OnScreen ("chairBull"), snake = OnScreen ("chairSnake");
			ClickChair ("chairBull");
			// (100, 384) hits no chair, so the pick is dropped. The next chair clicked is
			// highlighted on its own, and neither chair moves.
			Click (100, 384);
			Assert.False (Highlighted ("chairBull"));

			ClickChair ("chairSnake");
			Host.Run (0.5f);
			Assert.True (Highlighted ("chairSnake"));
			Assert.Equal (bull, OnScreen ("chairBull"));
			Assert.Equal (snake, OnScreen ("chairSnake"));
		}

		[Fact]
		public void AClickHighlightsAChairAClickOnAnotherSwapsThemAndSixInTheirSequenceWin ()
		{
			EnterMiniGame (350, 568, true);
			Click (736, 538);
			Vector3 bull = OnScreen ("chairBull"), snake = OnScreen ("chairSnake");
			ClickChair ("chairBull");
			Assert.True (Highlighted ("chairBull"));
			ClickChair ("chairSnake");
			// 0.5 s lets the swap finish before the positions are compared.
			Host.Run (0.5f);
			Assert.Equal (snake, OnScreen ("chairBull"));
			Assert.Equal (bull, OnScreen ("chairSnake"));
			Assert.False (Highlighted ("chairBull"));
			Assert.False (Highlighted ("chairSnake"));

			for (int slot = 0; slot < 6; slot++) {
				// Slots lie in three columns at x -250, 0 and 250. Slots 0 to 2 are on the top row
				// at y 130 and slots 3 to 5 on the bottom row at y -150, so slot 4 is (0, -150).
				Vector3 place = new Vector3 (-250f + 250f * (slot % 3), slot < 3 ? 130f : -150f, 0f);
				// First throws unless some chair stands exactly on the slot, so every swap must
				// leave both chairs exactly on slot positions.
				string there = Chairs.First (c => GameObject.Find (c).transform.position == place);
				// Otherwise the chair that belongs here is swapped with the one standing here.
				// Slots already filled are never touched again, so each slot needs at most one
				// swap.
				if (there == Chairs[slot]) continue;
				ClickChair (Chairs[slot]);
				ClickChair (there);
				Host.Run (0.5f);
			}
			Host.Run (1f);
			Assert.NotNull (GameObject.Find ("gameOver(Clone)").GetComponentsInChildren<GameOveranimator> ()[0].guiTexture.texture);

			AssertWonBackInTheJungle ("mg_chair.png", 8f);
		}

		[Fact]
		public void EveryDealStandsEachChairAtItsSlot ()
		{
			EnterMiniGame (350, 568, true);
			// A deal that comes out solved (1 in 720) is dealt again; a few thousand deals meet one.
			ChairGameManager manager = ChairGameManager.instance;
			// Each pass restarts the InitGame coroutine and runs one frame. Every chair in
			// chairArray must then stand at its slot's entry in positionArray.
			for (int i = 0; i < 3000; i++) {
				manager.StartCoroutine ("InitGame");
				Host.Frame ();
				for (int slot = 0; slot < 6; slot++) Assert.Equal (manager.positionArray[slot], manager.chairArray[slot].position);
			}
		}

		[Fact]
		public void TheMouseSteersTheHammerAndHoveringAnAreaLeansTheCamera ()
		{
			EnterMiniGame (550, 168, true);
			Click (792, 564);
			Input.mousePosition = new Vector3 (552f, 184f, 0f);
			Host.Run (1f);
			Vector3 hammer = Camera.main.WorldToScreenPoint (GameObject.Find ("Hammer").transform.position);
			// The hammer settles about 200 px above the mouse, near (552, 384), within 5 px either
			// way.
			Assert.InRange (hammer.x, 547f, 557f);
			Assert.InRange (hammer.y, 379f, 389f);
			Assert.True (PumpCameraMove.Instance.leanRight);
			// Euler angles run from 0 to 360, so a small leftward yaw reads 350 to 359.5. Hovering
			// 472, blade 2's lower side, turns the reading to 0.5 to 10.
			Assert.InRange (Camera.main.transform.eulerAngles.y, 350f, 359.5f);

			Input.mousePosition = new Vector3 (472f, 184f, 0f);
			Host.Run (3f);
			Assert.False (PumpCameraMove.Instance.leanRight);
			Assert.InRange (Camera.main.transform.eulerAngles.y, 0.5f, 10f);
		}

		[Fact]
		public void AHitMovesThatBladesDentByOneHalfASecondLaterAndAllBladesAtPlateTwoWin ()
		{
			EnterMiniGame (550, 168, true);
			Click (792, 564);
			int before = Plate (2);
			// A blade already at plate 4 is lowered instead, so the expected level stays within 0
			// to 4.
			bool raise = before < 4;
			Hit (2, raise);
			Assert.True (GameObject.Find ("Hammer").animation.IsPlaying ("Hit"));
			// The hit does not change the plate at once. The change lands 0.5 s later.
			Assert.Equal (before, Plate (2));
			Host.Run (0.5f);
			Assert.Equal (raise ? before + 1 : before - 1, Plate (2));

			for (int blade = 0; blade < 5; blade++) {
				while (Plate (blade) != 2) {
					// Each blade is hit toward 2, raised when below and lowered when above. The 1
					// s wait lets each delayed change land before the plate is read again.
					Hit (blade, Plate (blade) < 2);
					Host.Run (1f);
				}
			}
			Assert.NotNull (GameObject.Find ("gameOver(Clone)"));

			AssertWonBackInTheJungle ("mg_pump.png", 8f);
		}
	}
}
