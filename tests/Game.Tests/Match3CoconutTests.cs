using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Match3 and Coconut, reached from their stands in the jungle, their hint closed with "x".</summary>
	public class Match3CoconutTests : GameTest
	{
		/// <summary>Presses at the first point, moves to the second in steps, lets go there.</summary>
		new static void Drag (float x1, float y1, float x2, float y2)
		{
			Input.mousePosition = new Vector3 (x1, y1, 0f);
			Input.Press (KeyCode.Mouse0);
			Host.Frame ();
			for (int i = 1; i <= 5; i++) {
				Input.mousePosition = new Vector3 (x1 + (x2 - x1) * i / 5f, y1 + (y2 - y1) * i / 5f, 0f);
				Host.Frame ();
			}
			Input.Release (KeyCode.Mouse0);
			Host.Frame ();
		}

		/// <summary>Screen centre of Cell_n: row n/8 from the top, column n%8.</summary>
		static void ClickCell (int n) { Click (262 + 81 * (n % 8), 650 - 76 * (n / 8)); }

		static void Paint (int cell, Material material) { GameObject.Find ("Cell_" + cell).renderer.material = material; }

		/// <summary>Top row A A B C over C A C, with C under the A: Cell_2 and Cell_10 swapped make one line of three.</summary>
		static void SetUpOneLine ()
		{
			Material[] m = GameObject.Find ("Cell_0").GetComponent<CellInput> ().cellMaterials;
			Paint (0, m[0]); Paint (1, m[0]); Paint (2, m[1]); Paint (3, m[2]);
			Paint (9, m[2]); Paint (10, m[0]); Paint (11, m[2]); Paint (18, m[2]);
		}

		static bigGem BigGem { get { return GameObject.Find ("big_gem").GetComponent<bigGem> (); } }

		[Fact]
		public void ThreeLinesOfThreeFillTheBigGemAndWinBackInTheJungle ()
		{
			EnterMiniGame (550, 568, true);
			Click (792, 564);
			Assert.Equal ("Match3", Application.loadedLevelName);
			for (int line = 1; line <= 3; line++) {
				SetUpOneLine ();
				ClickCell (2);
				ClickCell (10);
				Assert.Equal (3, Object.FindObjectsOfType (typeof (cubeAnimation)).Length);
				Host.Run (1.5f);
				Assert.Equal (3 * line, BigGem.point);
			}
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));

			AssertWonBackInTheJungle ("mg_match3.png");
		}

		[Fact]
		public void ACellThatIsNoNeighbourOfThePickedOneIsPickedInsteadOfSwapped ()
		{
			EnterMiniGame (550, 568, true);
			Click (792, 564);
			SetUpOneLine ();
			Material far = GameObject.Find ("Cell_20").renderer.sharedMaterial;
			ClickCell (20);
			ClickCell (2);
			Assert.Same (far, GameObject.Find ("Cell_20").renderer.sharedMaterial);
			ClickCell (10);
			Assert.Equal (3, Object.FindObjectsOfType (typeof (cubeAnimation)).Length);
		}

		static CoconutGameManager Coconuts { get { return GameObject.Find ("Revolving_stone_position detect").GetComponent<CoconutGameManager> (); } }

		/// <summary>From the coconut icon to just above coconut_target.</summary>
		static void DragACoconutToTheTarget () { Drag (589, 614, 450, 246); }

		[Fact]
		public void FiveCoconutsBrokenOnTheTargetFillEveryLevelAndWinBackInTheJungle ()
		{
			EnterMiniGame (150, 168, true);
			Click (792, 564);
			DragACoconutToTheTarget ();
			Assert.True (Shown ("coconut_half_1"));
			Host.Run (5f);
			Assert.Equal (GameObject.Find ("Revolving_stone").transform, Coconuts.waterLevels[0].transform.parent);
			Assert.Equal (72f, Coconuts.transform.localEulerAngles.y, 2);
			Assert.True (Shown ("Coconut_fake_icon"));

			for (int i = 1; i < 5; i++) {
				DragACoconutToTheTarget ();
				Host.Run (i < 4 ? 5f : 3f);
			}
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));

			AssertWonBackInTheJungle ("mg_coconut.png");
		}

		[Fact]
		public void ACoconutLetGoOffTheTargetGoesBackToTheIcon ()
		{
			EnterMiniGame (150, 168, true);
			Click (792, 564);
			Drag (589, 614, 300, 500);
			Host.Frame ();
			Assert.False (Shown ("Coconut"));
			Assert.False (Shown ("coconut_half_1"));
			Assert.True (Shown ("Coconut_fake_icon"));
			Assert.Equal (4, GameObject.Find ("x5").GetComponent<CoconutInventoryIcon> ().appripiateTexture);
			Assert.Null (Coconuts.waterLevels[0].transform.parent);
		}
	}
}
