/*
 * Exercises the level editor's popup pages by clicking controls found through their drawn text,
 * then checking what the editor draws next or writes to its XML scene files. Pick clicks a button
 * and lets one frame pass, because the page it leads to is drawn only on that next frame.
 * ButtonEvents adds a button and right-clicks it to open its event popup. SaveAs types a scene
 * name and saves, and SavedScene reads the file back for regex checks. GUI.Draws records each
 * drawn control with its kind, text and rect, and Drawn and several tests search it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The editor's popup pages: events, quests, dialogues, the animation editor and the hint editor.</summary>
	public class EditorPageTests : GameTest
	{
		/// <summary>
		/// The file is read from the "XML Files" folder under FileIO's path and is named after the
		/// scene with ".xml".
		/// </summary>
		static string SavedScene (string name) { return File.ReadAllText (FileIO.getXMLFilesFolderPath () + "/XML Files/" + name + ".xml"); }

		/// <summary>A page's button; the page it leads to is drawn on the next frame.</summary>
		static void Pick (string text)
		{
			ClickGui ("Button", text);
			Host.Frame ();
		}

		/// <summary>
		/// Both the control kind and the text must match exactly.
		/// </summary>
		static bool Drawn (string kind, string text) { return GUI.Draws.Any (d => d.kind == kind && d.text == text); }

		/// <summary>The scene name field (10,50 in GUI coordinates) given a name, then "Save".</summary>
		static void SaveAs (string name)
		{
			// GUI y counts down from the top, so the field at GUI y 50 is clicked at Screen.height
			// - 62, which is 12 px inside it.
			Click (60, Screen.height - 62);
			// The name is typed after whatever the field already holds. EditorTests' SaveAs erases
			// that text first.
			Input.inputString = name;
			Host.Frame ();
			ClickGui ("Button", "Save");
		}

		/// <summary>"Add Button", then a right click on the selected button: its event popup opens.</summary>
		static void ButtonEvents ()
		{
			ClickGui ("Button", "Add Button");
			// The press and the release fall on separate frames, so the editor sees a full right
			// click on the selected button.
			Input.Press (KeyCode.Mouse1);
			Host.Frame ();
			Input.Release (KeyCode.Mouse1);
			Host.Frame ();
		}

		[Fact]
		public void ARightClickOnAButtonWiresItsClickToLoadAScene ()
		{
			BootEditor ("Level Editor");
			ButtonEvents ();
			Pick ("CLICK");
			Pick ("LOAD_SCENE");
			Pick ("village");
			SaveAs ("wired");

			// \s* accepts any whitespace between the event element and its response.
			Assert.Matches ("<event type = \"CLICK\" >\\s*<response id = \"LOAD_SCENE\" action = \"village\" />", SavedScene ("wired"));
		}

		[Fact]
		public void RemovingTheLastResponseGoesBackToTheEventList ()
		{
			BootEditor ("Level Editor");
			ButtonEvents ();
			Pick ("CLICK");
			Pick ("LOAD_SCENE");
			Pick ("village");
			// X removes the only response. The page falls back to the event list, and the button's
			// response list becomes empty.
			Pick ("X");

			Assert.True (Drawn ("Box", "EVENTS"));
			// Single throws unless exactly one sprite is placed, so the button must be the only
			// one.
			Assert.Empty (GameObject.Find ("GameGlobals").GetComponent<SpriteManager> ().getSpriteList ().Values.Single ().GetComponent<Button> ().config._event_reponse_list);
		}

		/// <summary>Two candles share the label "flare"; each row is its own pair.</summary>
		[Fact]
		public void TheSameLabelOnTwoAnimatedSpritesIsAddedAndRemovedPerSprite ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Add Sprites");
			ClickGui ("Button", "props.png");
			Host.Run (0.1f);
			// Two clicks on the flare thumbnail place two animated candles, which are offered as
			// candle-1-flare and candle-2-flare.
			ClickGui ("Label", "<flare_0001>");
			ClickGui ("Label", "<flare_0001>");
			ClickGui ("Button", "Add Sprites");
			ButtonEvents ();
			Pick ("CLICK");
			Pick ("PLAY_ANIMATION_RANDOM_DELAY_LOOP");
			Pick ("candle-1-flare");
			Pick ("candle-2-flare");
			// The X for candle-2's row is the last X drawn at the same GUI y. Its centre is
			// flipped to screen y before the click.
			Rect row = GUI.Draws.Last (d => d.text == "candle-2-flare").rect;
			Rect x = GUI.Draws.Last (d => d.text == "X" && d.rect.y == row.y).rect;
			Click (x.center.x, Screen.height - x.center.y);
			SaveAs ("looped");

			// Only candle-1's entry is left in the saved response.
			Assert.Contains ("<response id = \"PLAY_ANIMATION_RANDOM_DELAY_LOOP\" action = \"1,flare\" />", SavedScene ("looped"));
		}

		/// <summary>"is HO" makes the candle's events open on a right click; MOVIE_PAUSE groups them by pause time.</summary>
		[Fact]
		public void APauseTimeIsAddedAndRemoved ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Add Sprites");
			ClickGui ("Button", "props.png");
			Host.Run (0.1f);
			ClickGui ("Label", "<flare_0001>");
			Host.Frame ();
			ClickGui ("Toggle", "[ ] is HO");
			ClickGui ("Button", "Add Sprites");
			// After "is HO" is set, the right click opens the candle's event page.
			Input.Press (KeyCode.Mouse1);
			Host.Frame ();
			Input.Release (KeyCode.Mouse1);
			Host.Frame ();
			Pick ("MOVIE_PAUSE");
			// The pause field is found by its text "0". Typing 5 and then Add Pause Time draws a
			// "5" button, which X removes again.
			ClickGui ("TextField", "0");
			Input.inputString = "5";
			Host.Frame ();
			Pick ("Add Pause Time");
			Assert.True (Drawn ("Button", "5"));
			Pick ("X");

			Assert.False (Drawn ("Button", "5"));
			Assert.True (Drawn ("Box", "PAUSE TIMES"));
		}

		[Fact]
		public void MiniGamesEventsWiresAMiniGamesStartToABackgroundSound ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Load Saved\nScene");
			ClickGui ("Button", "jungle.xml");
			Host.Frame ();
			Pick ("Mini Games Events");
			Pick ("Bugs");
			Pick ("MINI_GAME_START");
			Pick ("CHNGE_BG_SOUND");
			Pick ("bg_village");
			ClickGui ("Button", "Save");

			// The scene is split at each closing miniGame tag and only the part naming Bugs is
			// searched, so a match in another mini-game's block cannot pass.
			string bugs = SavedScene ("jungle").Split (new[] { "</miniGame>" }, System.StringSplitOptions.None).First (m => m.Contains ("n = \"Bugs\""));
			Assert.Matches ("<event type = \"MINI_GAME_START\" >\\s*<response id = \"CHNGE_BG_SOUND\" action = \"bg_village\" />", bugs);
		}

		[Fact]
		public void AQuestGetsItsItemRewardBaseAndEventAndARemovedQuestLeavesTheList ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Add Button");
			Pick ("Quests");
			Pick ("Add Quest");
			Pick ("COMPLETE_OBJECT");
			// A second quest of type HO is added and then removed with X, so the saved file must
			// hold no HO quest.
			Pick ("Add Quest");
			Pick ("HO");
			Pick ("X");
			// COMPLETE_OBJECT_1 opens the remaining quest. An item is taken from storeroom's list,
			// and each "<--" goes back one page.
			Pick ("COMPLETE_OBJECT_1");
			Pick ("QUEST_ITEMS");
			Pick ("storeroom.xml");
			Pick ("key.png-13");
			Pick ("<--");
			Pick ("<--");
			Pick ("QUEST_COMPLETE_REWARD");
			Pick ("Button-1");
			Pick ("<--");
			Pick ("COMPLETE_OBJECT_BASE");
			Pick ("Button-1");
			Pick ("<--");
			Pick ("QUEST_EVENTS");
			Pick ("QUEST_COMPLETE");
			Pick ("LOAD_SCENE");
			Pick ("village");
			SaveAs ("quested");

			string xml = SavedScene ("quested");
			Assert.DoesNotContain ("type = \"HO\"", xml);
			// The quest's item, its base and its reward must follow one another in this order.
			Assert.Matches ("<quest id = \"1\" type = \"COMPLETE_OBJECT\" state = \"CLOSED\" next_quest = \"0\">\\s*<quest_item id = \"10\"/>\\s*<completeObjectBase id = \"1\"/>\\s*<rewards>\\s*<reward_item id = \"1\"/>", xml);
			Assert.Matches ("<questEvent type = \"QUEST_COMPLETE\" >\\s*<response id = \"LOAD_SCENE\" action = \"village\" />", xml);
		}

		[Fact]
		public void ADialogueIsAddedEditedWithASpriteAndDone ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Add Button");
			// The button is kept so that its renderer can be checked while the dialogue is being
			// edited.
			GameObject button = GameObject.Find ("Button");
			ClickGui ("Button", "Add Sprites");
			ClickGui ("Button", "props.png");
			Host.Run (0.1f);
			ClickGui ("Button", "Add Sprites");
			Pick ("Dialogues");
			Pick ("Add Dialogue");
			Pick ("Add Dialogue");
			// The second dialogue is removed before dialogue 1 is opened.
			Pick ("X");
			Pick ("dialogue 1");
			// Clicking a thumbnail while dialogue 1 is open adds key.png to the dialogue, and the
			// scene's button is hidden until editing is done.
			ClickGui ("Label", "<key.png>");
			Assert.False (button.renderer.enabled);

			Pick ("Done Editing Dialogue Box\ndialogue 1");
			Assert.True (button.renderer.enabled);
			SaveAs ("talk");
			Assert.Matches ("<dialogues>\\s*<dialogue id = \"1\">\\s*<sceneObjects>\\s*<object id = \"2\" n = \"key.png\"[^>]*/>\\s*</sceneObjects>", SavedScene ("talk"));
		}

		[Fact]
		public void FramesAddedToASpritesPathArePlayedByTestAnim ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Add Sprites");
			ClickGui ("Button", "props.png");
			Host.Run (0.1f);
			ClickGui ("Label", "<key.png>");
			Host.Frame ();
			GameObject key = GameObject.Find ("key.png");
			Pick ("Animation Editor ");
			Pick ("Add Frame");
			// Holding D for 1 s after Add Frame draws one path line from (512,384) to an x between
			// 520 and 599.
			Input.Press (KeyCode.D);
			Host.Run (1f);
			Input.Release (KeyCode.D);
			Host.Frame ();
			Assert.Matches ("line \\(512,384\\) \\(5[2-9]\\d,384\\)\n", ScreenText.Describe ());

			// Test Anim moves the key along the path at once. 0.2 s later it is back at x 512 and
			// the line is gone.
			Pick ("Test Anim");
			Assert.True (key.transform.position.x > 512f);
			Host.Run (0.2f);
			Assert.Equal (512f, key.transform.position.x);
			Assert.DoesNotContain ("line", ScreenText.Describe ());
		}

		[Fact]
		public void TheHintEditorSavesPickedHintsAndTheNextQuestThenGoesBack ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Hint\nEditor ");
			Host.Frame ();
			Pick ("storeroom");
			Pick ("COMPLETE_OBJECT_1");
			Pick ("PROGRESS");
			Pick ("key.png - 10");
			Pick ("SPECIFIC_HINT");
			// Picking a hint writes it to storeroom's file at once, without Save.
			Pick ("2-->It is locked tight.");
			Assert.Matches ("<quest_item id=\"10\" [^>]*SPECIFIC_HINT=\"2\" />", SavedScene ("storeroom"));
			// Single throws unless there is exactly one "Added Hint" box, and the picked hint's
			// button must be drawn inside it.
			Rect added = GUI.Draws.Single (d => d.kind == "Box" && d.text == "Added Hint").rect;
			Assert.True (added.Contains (GUI.Draws.Single (d => d.text == "2-->It is locked tight.").rect.center));

			for (int i = 0; i < 4; i++) Pick ("<--");
			Pick ("HO_2");
			Pick ("Set Next Quest");
			Pick ("storeroom");
			// The quest being edited, HO 2, is not offered as its own next quest.
			Assert.False (Drawn ("Button", "HO 2"));
			Pick ("COMPLETE_OBJECT 1");
			Assert.Matches ("<quest id=\"2\" type=\"HO\" state=\"CLOSED\" next_quest=\"1\">", SavedScene ("storeroom"));

			for (int i = 0; i < 3; i++) Pick ("<--");
			// Four and then three "<--" steps lead back to a menu whose "Level\nEditor " button
			// reloads the Level Editor level.
			Pick ("Level\nEditor ");
			Assert.Equal ("Level Editor", Application.loadedLevelName);
		}

		[Fact]
		public void QuestsStayClosedWhileTheSpriteSheetMenuIsOpen ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Add Sprites");
			// While the Add Sprites menu is open, Quests opens no window. A second Add Sprites
			// click closes the menu, and Quests then opens.
			Pick ("Quests");
			Assert.False (Drawn ("Window", "Quests"));

			ClickGui ("Button", "Add Sprites");
			Pick ("Quests");
			Assert.True (Drawn ("Window", "Quests"));
		}
	}
}
