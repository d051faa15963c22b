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

		/// <summary>"Add Sprites", then the sheet's entry: its frames fill the "Normal Sprites" column.</summary>
		void AddSheet ()
		{
			ClickGui ("Button", "Add Sprites");
			ClickGui ("Button", "props.png");
			Host.Run (0.1f);
		}

		[Fact]
		public void AddSpritesLoadsTheSheetAndAThumbnailPlacesASprite ()
		{
			BootEditor ("Level Editor");
			AddSheet ();

			GUI.Draw thumb = GUI.Draws.First (d => d.kind == "Label" && d.text == "<key.png>");
			Click (thumb.rect.center.x, Screen.height - thumb.rect.center.y);

			GameObject key = Sprites.getSpriteList ().Values.Single ();
			Assert.Equal ("key.png", key.GetComponent<Sprite> ()._name);
			Assert.Same (key, GameObject.Find ("Move Objects").GetComponent<MoveObjects> ().selectedObject);
		}
	}
}
