using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The mini-game framework and Leaves, reached from the village's leaves as a player does.</summary>
	public class MiniGameTests : GameTest
	{
		static void Drag (float x1, float y1, float x2, float y2)
		{
			Input.mousePosition = new Vector3 (x1, y1, 0f);
			Input.Press (KeyCode.Mouse0);
			Host.Frame ();
			Input.mousePosition = new Vector3 (x2, y2, 0f);
			Host.Frame ();
			Input.Release (KeyCode.Mouse0);
			Host.Frame ();
		}

		static bool Shown (string name)
		{
			GameObject go = GameObject.Find (name);
			return go != null && go.renderer.enabled;
		}

		/// <summary>Leaves, its hint closed with "x".</summary>
		void EnterLeaves ()
		{
			EnterMiniGame (300, 118, false);
			Click (792, 564);
		}

		static bool SlotMarked (int slot)
		{
			return GUI.Draws.Where (d => d.text.StartsWith ("<gem_slot")).ElementAt (slot).text == "<gem_slot_full>";
		}

		[Fact]
		public void AnOpaqueLeafPixelDragsThatLeafAsideAndTheGemBeneathIsClicked ()
		{
			EnterLeaves ();
			Drag (822, 564, 822, 814);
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
			Assert.Equal (new Vector3 (-360, 130, 0), GameObject.Find ("leaf0").transform.position);
		}

		[Fact]
		public void SevenGemsWinAndBackInTheVillageTheLeavesAreGone ()
		{
			EnterLeaves ();
			Assert.Equal ("Leaves", Application.loadedLevelName);
			foreach (float x in new float[] { 202, 442, 682 }) Click (x, 564);
			Drag (822, 564, 822, 814);
			Click (822, 464);
			foreach (float x in new float[] { 222, 462, 702 }) {
				Drag (x, 304, x, 54);
				Click (x, 204);
			}
			Host.Run (0.5f);
			Assert.Equal ("Leaves", Application.loadedLevelName);
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));

			Host.Run (4f);
			Assert.Equal ("SORT", Application.loadedLevelName);
			Assert.True (Shown ("bg_village.png"));
			Assert.False (Shown ("leaves.png"));
			Assert.False (Shown ("btn_leaves.png"));
		}
	}
}
