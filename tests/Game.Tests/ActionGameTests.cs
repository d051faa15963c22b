/*
 * Drives the Bugs and Collect Medal mini-games with simulated clicks, taps and a held joystick,
 * advancing game time through Host.Frame and Host.Run and checking scene objects found by name or
 * tag. ClickBug searches frame by frame for a bug of one colour that nothing covers, then clicks
 * or taps it and returns it. The bug tests chain two such calls to make a matching or a mismatched
 * pair. HoldJoystick waits out the camera glide, closes the hint and keeps the mouse button down,
 * so later mouse positions steer the player. SteerUntilSentBack reports how far the player got
 * before it was returned to its start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Bugs and Collect Medal, reached from their stands in the jungle.</summary>
	public class ActionGameTests : GameTest
	{
		/// <summary>Clicks (or, on a touch screen, taps) a bug of the colour where it is now, once no other collider lies over it.</summary>
		static GameObject ClickBug (string colour, GameObject other = null, bool tap = false)
		{
			// Gives up after 300 frames. A bug is clicked only when its screen point lies inside
			// the 20 px margin and a camera ray through that point hits the bug's own collider
			// first, so a covered bug is skipped until it moves clear.
			for (int i = 0; i < 300; i++) {
				// other excludes a bug that was already clicked, so a second call picks a
				// different bug of the same colour.
				foreach (GameObject bug in GameObject.FindGameObjectsWithTag ("Player").Where (b => b.name == "bug" + colour + "(Clone)" && b != other)) {
					Vector3 p = Camera.main.WorldToScreenPoint (bug.transform.position);
					RaycastHit hit;
					if (p.x > 20 && p.x < 1004 && p.y > 20 && p.y < 748
						&& Physics.Raycast (Camera.main.ScreenPointToRay (p), out hit) && hit.collider.gameObject == bug) {
						if (!tap) Click (p.x, p.y);
						else {
							// The touch lasts for exactly one frame and is then cleared, so the
							// game sees one Began phase and no held touch.
							Input.touches = new[] { new Touch { position = p, phase = TouchPhase.Began } };
							Host.Frame ();
							Input.touches = new Touch[0];
						}
						// The bug is returned so that a caller can exclude it from the next search
						// or read its outline.
						return bug;
					}
				}
				// No bug could be clicked this frame, so one frame passes and the bugs are
				// searched again.
				Host.Frame ();
			}
			throw new Xunit.Sdk.XunitException ("no " + colour + " bug to click");
		}

		/// <summary>
		/// Reads the outline texture from the first child's shared material. The tests compare its
		/// name, and expect null once the pick is cleared.
		/// </summary>
		static Texture OutlineOf (GameObject bug) { return bug.transform.Cast<Transform> ().First ().renderer.sharedMaterial.mainTexture; }

		[Fact]
		public void BugsOfOneColourFlyToTheirIconAndNoBugLeftWinsBackInTheJungle ()
		{
			EnterMiniGame (150, 568, true);
			Click (792, 564);
			foreach (string colour in new[] { "Red", "Orange", "Brown", "Green", "Blue" }) {
				Material icon = GameObject.Find ("icon_bug_" + colour.ToLower ()).renderer.material;
				// An icon starts at alpha 0.35 and is raised to 1 once its colour's pair is taken.
				Assert.Equal (0.35f, icon.color.a, 3);
				// The inner call clicks one bug, and the outer call clicks a second bug of the
				// same colour while excluding the first.
				ClickBug (colour, ClickBug (colour));
				Host.Run (2.5f);
				Assert.Equal (1f, icon.color.a);
			}
			// After all five pairs no bug tagged Player is left, and the end animation appears
			// within a further 0.2 s.
			Assert.Empty (GameObject.FindGameObjectsWithTag ("Player"));
			Host.Run (0.2f);
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));

			AssertWonBackInTheJungle ("mg_bugs.png");
		}

		[Fact]
		public void TwoBugsOfDifferentColoursShowRedOutlinesForASecondThenThePickIsCleared ()
		{
			EnterMiniGame (150, 568, true);
			Click (792, 564);
			GameObject red = ClickBug ("Red");
			GameObject green = ClickBug ("Green");
			// Two colours picked together switch each bug's outline to its red variant.
			Assert.Equal ("bug_red_outline_red", OutlineOf (red).name);
			Assert.Equal ("bug_green_outline_red", OutlineOf (green).name);

			// 1.1 s is just past one second. Both outlines are then cleared, the pick list is
			// empty and all 10 bugs are still in play.
			Host.Run (1.1f);
			Assert.Null (OutlineOf (red));
			Assert.Null (OutlineOf (green));
			Assert.Empty (GameObject.Find ("gamemanager").GetComponent<BugsGameManager> ().bugsList);
			Assert.Equal (10, GameObject.FindGameObjectsWithTag ("Player").Length);
		}

		[Fact]
		public void OnATouchScreenAThirdBugTappedWhileTwoArePickedIsNotTaken ()
		{
			EnterMiniGame (150, 568, true);
			Click (792, 564);
			// The finally block restores LinuxPlayer even when an assert fails, so no other test
			// runs as Android.
			Application.platform = RuntimePlatform.Android;
			try {
				ClickBug ("Red", null, true);
				ClickBug ("Green", null, true);
				ClickBug ("Blue", null, true);
				// Only two bugs are held in the pick list, so the third tap is not added.
				Assert.Equal (2, GameObject.Find ("gamemanager").GetComponent<BugsGameManager> ().bugsList.Count);
			} finally {
				Application.platform = RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>Collect Medal after the camera's glide, its hint closed, the joystick held at its centre.</summary>
		static CollectMedalPlayer HoldJoystick ()
		{
			// 5 s of game time lets the camera's glide finish before the hint is closed.
			Host.Run (5f);
			Click (792, 564);
			// The joystick is pressed at its centre (90, 90). While Mouse0 stays down, moving the
			// mouse steers the player. In these tests a higher y moves the player toward greater z
			// and a lower y moves it back.
			Input.mousePosition = new Vector3 (90, 90, 0);
			Input.Press (KeyCode.Mouse0);
			Host.Frame ();
			return GameObject.Find ("Player").GetComponent<CollectMedalPlayer> ();
		}

		[Fact]
		public void TheJoystickSteersThePlayerToTheMedalsAndBackToWin ()
		{
			EnterMiniGame (350, 168, true);
			CollectMedalPlayer player = HoldJoystick ();
			// Holding the mouse 80 px above the centre for 5.6 s takes the player past z 115,
			// where it has the medals.
			Input.mousePosition = new Vector3 (90, 170, 0);
			Host.Run (5.6f);
			Assert.True (player.medals);
			Assert.True (player.transform.position.z > 115f);

			// Pulling down to y 10 for 6 s brings the player back, which wins. The medal icon then
			// shows at full alpha.
			Input.mousePosition = new Vector3 (90, 10, 0);
			Host.Run (6f);
			Input.Release (KeyCode.Mouse0);
			Assert.Equal (1f, GameObject.Find ("Game Camera/Medal_icon/objects").renderer.material.color.a);
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));

			AssertWonBackInTheJungle ("mg_collect_medal.png");
		}

		/// <summary>Steers sideways until the player is sent back; returns how far out it came.</summary>
		static float SteerUntilSentBack (CollectMedalPlayer player, float mouse_x)
		{
			Input.mousePosition = new Vector3 (mouse_x, 90, 0);
			float x = 0f;
			// x starts at 0, so the first check always passes. The loop stops after 60 frames or
			// when |x| drops below the last recorded |x|, which is the jump back to the start.
			// Example: readings of -11 and then -12.5, followed by 0, end the loop with -12.5
			// returned.
			for (int i = 0; i < 60 && Mathf.Abs (player.transform.position.x) >= Mathf.Abs (x); i++) {
				x = player.transform.position.x;
				Host.Frame ();
			}
			return x;
		}

		[Fact]
		public void ATrapOrAFallSendsThePlayerBackToItsStart ()
		{
			EnterMiniGame (350, 168, true);
			CollectMedalPlayer player = HoldJoystick ();
			// Mouse x 10 steers left. The player gets out to between -14 and -10 and is then put
			// back at x 0 and the start z.
			Assert.InRange (SteerUntilSentBack (player, 10), -14f, -10f);
			Assert.Equal (0f, player.transform.position.x);
			Assert.Equal (-205.7355f, player.transform.position.z, 2);

			// Mouse x 170 steers right, out to between 30 and 40. After this return x lies between
			// 0 and 2.1, and neither run has collected the medals.
			Assert.InRange (SteerUntilSentBack (player, 170), 30f, 40f);
			Assert.InRange (player.transform.position.x, 0f, 2.1f);
			Assert.Equal (-205.7355f, player.transform.position.z, 2);
			Assert.False (player.medals);
		}
	}
}
