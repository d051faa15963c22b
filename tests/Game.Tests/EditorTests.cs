/*
 * Tests the level editor build through its IMGUI panels. Thumbnails and buttons place sprites,
 * clicks select them, held keys move, rotate, re-depth and delete them, and scenes are saved to
 * XML and loaded back. The static properties look up the SpriteManager, MoveObjects and
 * LayerManager components by object name on every read, so they still find them after the level
 * reloads. Keys holds keys for a span of game time, SaveAs replaces the scene name before saving,
 * and LoadSaved reloads the editor level with a saved file. One test then boots the game build
 * against a scene it saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The level editor build ("Level Editor"): its IMGUI panels clicked, keys pressed, scenes saved and loaded.</summary>
	public class EditorTests : GameTest
	{
		static SpriteManager Sprites { get { return GameObject.Find ("GameGlobals").GetComponent<SpriteManager> (); } }
		static MoveObjects Mover { get { return GameObject.Find ("Move Objects").GetComponent<MoveObjects> (); } }
		static LayerManager Layers { get { return GameObject.Find ("ToolsGlobals").GetComponent<LayerManager> (); } }
		/// <summary>
		/// Last returns the latest sprite in the list's order with that name, and throws if no
		/// sprite has it.
		/// </summary>
		static GameObject Placed (string name) { return Sprites.getSpriteList ().Values.Last (g => g.GetComponent<Sprite> ()._name == name); }
		static string SavedScene (string name) { return File.ReadAllText (FileIO.getXMLFilesFolderPath () + "/XML Files/" + name + ".xml"); }

		/// <summary>"Add Sprites", then the sheet's entry: its frames fill the "Normal Sprites" column.</summary>
		static void AddSheet ()
		{
			ClickGui ("Button", "Add Sprites");
			ClickGui ("Button", "props.png");
			Host.Run (0.1f);
		}

		/// <summary>A thumbnail is a transparent button over the label that shows the texture. MoveObjects draws
		/// before PlaceObjects, so the new selection's panel shows a frame later.</summary>
		static void ClickThumbnail (string texture)
		{
			// The thumbnail's label text is the texture name in angle brackets.
			ClickGui ("Label", "<" + texture + ">");
			Host.Frame ();
		}

		static void Keys (float seconds, params KeyCode[] keys)
		{
			// All keys are held together for the given time, then released, and one more frame
			// runs so that the release is read.
			foreach (KeyCode k in keys) Input.Press (k);
			Host.Run (seconds);
			foreach (KeyCode k in keys) Input.Release (k);
			Host.Frame ();
		}

		/// <summary>The scene name field (10,50 in GUI coordinates), its text replaced, then "Save".</summary>
		static void SaveAs (string name)
		{
			Click (60, Screen.height - 62);
			// 25 backspaces erase up to 25 characters already in the field before the new name is
			// typed.
			Input.inputString = new string ('\b', 25) + name;
			Host.Frame ();
			ClickGui ("Button", "Save");
		}

		/// <summary>"Load Saved Scene", then the file's entry: the editor level reloads and its Start loads the scene.</summary>
		static void LoadSaved (string file)
		{
			ClickGui ("Button", "Load Saved\nScene");
			ClickGui ("Button", file);
			Host.Frame ();
		}

		[Fact]
		public void AThumbnailPlacesASpriteOrAnAnimatedSpriteAndAddButtonAButton ()
		{
			BootEditor ("Level Editor");
			AddSheet ();

			ClickThumbnail ("key.png");
			ClickThumbnail ("flare_0001");
			ClickGui ("Button", "Add Button");

			Assert.Equal (new[] { "key.png", "candle", "Button" }, Sprites.getSpriteList ().Values.Select (g => g.GetComponent<Sprite> ()._name));
			Assert.NotNull (Placed ("candle").GetComponent<AnimSprite> ());
			Assert.NotNull (Placed ("Button").GetComponent<Button> ());
			Assert.Same (Placed ("Button"), Mover.selectedObject);
		}

		[Fact]
		public void AClickSelectsAButtonThatKeysMoveRotateAndDelete ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Add Button");
			// A click on an empty spot leaves nothing selected. (30, 721) lies on the new button
			// and selects it.
			Click (600, 300);
			Assert.Null (Mover.selectedObject);

			Click (30, 721);
			GameObject button = Mover.selectedObject;
			Assert.Equal ("Button", button.GetComponent<Sprite> ()._name);
			Keys (1f, KeyCode.D);
			// Holding D for 1 s moves the button right, to an x between 5 and 20.
			Assert.InRange (button.transform.position.x, 5f, 20f);
			Quaternion before = button.transform.rotation;
			Keys (0.5f, KeyCode.RightArrow);
			Assert.NotEqual (before, button.transform.rotation);

			Keys (0f, KeyCode.Delete);
			Assert.Empty (Sprites.getSpriteList ());
			// Delete removes the button from the sprite list and destroys it, so the Unity object
			// then compares as false.
			Assert.False (button);
		}

		/// <summary>The open "Add Sprites" menu keeps the click on the field from clearing the selection.</summary>
		[Fact]
		public void BackspaceInTheButtonNameFieldEditsTheNameAndKeepsTheButton ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Add Sprites");
			ClickGui ("Button", "Add Button");
			Host.Frame ();
			ClickGui ("TextField", "Button");
			// The backspace arrives both as input text and as a key press, and exactly one
			// character comes off the name.
			Input.inputString = "\b";
			Keys (0f, KeyCode.Backspace);

			Assert.Equal ("Butto", Placed ("Butto").GetComponent<Sprite> ()._name);
			Assert.NotNull (Mover.selectedObject);
		}

		[Fact]
		public void LayersAreAddedSwappedSelectedLockedAndHiddenAndShiftArrowsReDepth ()
		{
			BootEditor ("Level Editor");
			AddSheet ();
			ClickThumbnail ("key.png");
			ClickThumbnail ("ho_cup.png");
			// Shift with Down changes the selected cup's depth to 1.
			Keys (0f, KeyCode.LeftShift, KeyCode.DownArrow);
			Assert.Equal (1u, Placed ("ho_cup.png").GetComponent<Sprite> ().getDepth ());

			ClickGui ("Button", "+");
			ClickThumbnail ("key.png");
			Keys (0f, KeyCode.DownArrow);
			GameObject top = Placed ("key.png");
			Assert.Equal (new uint[] { 1, 1 }, new[] { top.GetComponent<Sprite> ().getLayerNo (), Layers.getCurrentLayerNo () });
			Assert.Equal (1u, top.GetComponent<Sprite> ().getDepth ());

			// Button "2" selects layer 2. Its lock and eye icons then switch, which the drawn
			// icons at x 854 and 879 on GUI row 130 show.
			ClickGui ("Button", "2");
			Assert.Equal (2u, Layers.getCurrentLayerNo ());
			ClickGui ("Label", "<unlock>");
			ClickGui ("Label", "<visible_eye>");
			Assert.Contains ("Label [854,130 25x25] <lock>", GUI.Draws.Select (d => d.ToString ()));
			Assert.Contains ("Label [879,130 25x25] <invisible_eye>", GUI.Draws.Select (d => d.ToString ()));
			GameObject cup = Placed ("ho_cup.png");
			// The lock and the hiding reach the cup but not the top key, so they act per layer.
			Assert.True (cup.GetComponent<Sprite> ()._is_locked && !cup.renderer.enabled);
			Assert.True (!top.GetComponent<Sprite> ()._is_locked && top.renderer.enabled);
		}

		/// <summary>The dialogue's gem button stays one depth above its gem as both move down.</summary>
		[Fact]
		public void ADeletedSpriteMovesTheSpritesAboveItDownInOrder ()
		{
			BootEditor ("Level Editor");
			LoadSaved ("storeroom.xml");
			// A sprite at (300, 128) is selected and deleted. The gem and its dialogue button
			// above it each move down one depth, keeping their order.
			Click (300, 128);
			Keys (0f, KeyCode.Delete);

			Assert.Equal (new uint[] { 26, 27 }, new[] { Placed ("gem.png"), Placed ("btn_dlg_gem.png") }.Select (g => g.GetComponent<Sprite> ().getDepth ()));
		}

		[Fact]
		public void PropertyTogglesAndTheInventoryIconAreSaved ()
		{
			BootEditor ("Level Editor");
			AddSheet ();
			ClickThumbnail ("flare_0001");
			// A toggle's text shows its state: "[ ]" is off and "[x]" is on, so clicking "[x] is
			// Visible" turns visibility off.
			ClickGui ("Toggle", "[ ] Loop Anim");
			ClickThumbnail ("key.png");
			ClickGui ("Toggle", "[ ] is HO");
			ClickGui ("Grid", "Neutral");
			ClickGui ("Toggle", "[x] is Visible");
			ClickGui ("Button", "Set Inv Icon");
			ClickGui ("Button", "key_icon");
			ClickGui ("Button", "X");
			SaveAs ("props_room");

			string xml = SavedScene ("props_room");
			Assert.Matches ("n = \"candle\" dn = \"0\" isAn = \"True\" lpAn = \"True\" isVs = \"True\"", xml);
			// Marking key.png as HO saves it under hiddenObjects with its hint state, its
			// visibility and its inventory icon.
			Assert.Matches ("<hiddenObjects>\\s*<object id = \"2\" n = \"key.png\" dn = \"0\" hst = \"Neutral\" isAn = \"False\" lpAn = \"False\" isVs = \"False\" invName = \"key_icon\"", xml);
		}

		/// <summary>The open "Add Sprites" menu keeps the panel's clicks from clearing the selection.</summary>
		[Fact]
		public void DisplayNameToolTipAndSceneNamePickedFromTheirListsAreSaved ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "Add Sprites");
			ClickGui ("Button", "Add Button");
			Host.Frame ();
			ClickGui ("Button", "Set ToolTip");
			ClickGui ("Button", "A locked chest");
			ClickGui ("Button", "Set Dis Name");
			ClickGui ("Button", "Cup");
			ClickGui ("Button", "Set Scene Name");
			ClickGui ("Button", "Village");
			SaveAs ("named_room");

			string xml = SavedScene ("named_room");
			// The display name and the tooltip are saved as numbers, not as the texts that were
			// picked.
			Assert.Contains ("<scene n = \"named_room\" display_name = \"2\"", xml);
			Assert.Contains ("n = \"Button\" dn = \"3\" tt = \"2\"", xml);
		}

		[Fact]
		public void ASavedSceneLoadsBackWithItsSheetsLayersEventsAndQuestsAndPlaysInTheGame ()
		{
			BootEditor ("Level Editor");
			LoadSaved ("storeroom.xml");
			AddSheet ();
			ClickThumbnail ("ho_cup.png");
			int count = Sprites.getSpriteList ().Count;
			// Save with no new name writes back to the loaded storeroom file.
			ClickGui ("Button", "Save");

			LoadSaved ("storeroom.xml");
			Assert.Equal (count, Sprites.getSpriteList ().Count);
			Assert.Contains ("<ho_cup.png>", GUI.Draws.Select (d => d.text));
			// After reloading, every sprite, the new cup included, is on the single layer 1.
			Assert.Equal (1u, Layers.getLayerCount ());
			Assert.Equal (count, Layers.getLayer (1).getSprites ().Count);
			Assert.NotEmpty (Sprites.getSpriteById (10).GetComponent<HiddenObject> ().config._event_reponse_list);
			Assert.NotEmpty (GameObject.Find ("GameGlobals").GetComponent<QuestManager> ().quest_list);

			// A new player in the game build, who then enters the game level without Play (which would copy
			// the shipped scenes over the working ones).
			Host.Reset ();
			Boot ("Menu");
			Flash ("onCreateNewProfile", "ANN");
			Flash ("onSelectProfile", "ANN");
			Host.Reset ();
			Boot ("SORT");
			Host.Run (1f);
			// The scene played in the game build shows two enabled ho_cup.png objects.
			Assert.Equal (2, Host.Objects.Count (g => g.name == "ho_cup.png" && g.renderer.enabled));
		}

		/// <summary>Saved on a system whose decimal separator is a comma, the moved button comes back in place.</summary>
		[Fact]
		public void ASceneNamedWithAnAmpersandIsSavedAndLoadsBack ()
		{
			// Positions must survive being written and parsed under a culture that uses a comma as
			// the decimal separator.
			UnderACommaDecimalCulture (() => {
				BootEditor ("Level Editor");
				ClickGui ("Button", "Add Button");
				Click (30, 721);
				Keys (1f, KeyCode.D);
				float x = Mover.selectedObject.transform.position.x;
				SaveAs ("R&D lab");
				ClickGui ("Button", "Add Scene");
				Host.Frame ();

				LoadSaved ("R&D lab.xml");
				GameObject button = Sprites.getSpriteList ().Values.Single ();
				Assert.Equal ("Button", button.GetComponent<Sprite> ()._name);
				// After the reload the button's x matches the saved value to three decimal places.
				Assert.Equal (x, button.transform.position.x, 3);
			});
		}

		[Fact]
		public void DeleteSpritesTakesTheSheetOutOfThePaletteAndTheLibrary ()
		{
			BootEditor ("Level Editor");
			AddSheet ();
			ClickGui ("Button", "Delete Sprites");
			ClickGui ("Button", "props");
			SaveAs ("empty_room");

			Assert.DoesNotContain ("<key.png>", GUI.Draws.Select (d => d.text));
			// Removing the sheet leaves the saved library element empty.
			Assert.Matches ("<library>\\s*</library>", SavedScene ("empty_room"));
		}

		[Fact]
		public void AddLayerIsRefusedWhileTheLastLayerIsEmpty ()
		{
			BootEditor ("Level Editor");
			ClickGui ("Button", "+");

			// With only one layer, and that layer empty, "+" adds nothing, and the message is
			// written to Debug.
			Assert.Equal (1u, Layers.getLayerCount ());
			Assert.Contains ("Last layer u have added is empty!", Debug.Lines);
		}
	}
}
