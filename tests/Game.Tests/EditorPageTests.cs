using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	public class EditorPageTests : GameTest
	{
		readonly ITestOutputHelper _out;
		public EditorPageTests (ITestOutputHelper o) { _out = o; }

		void Dump () { foreach (GUI.Draw d in GUI.Draws) _out.WriteLine (d.ToString ()); _out.WriteLine ("--"); }

		/// <summary>Clicks a GUI control drawn this frame by its text.</summary>
		void ClickGui (string text)
		{
			GUI.Draw d = GUI.Draws.Last (g => g.text == text);
			Click (d.rect.center.x, Screen.height - d.rect.center.y);
			Host.Frame ();
		}

		[Fact]
		public void Scratch ()
		{
			Host.Levels = new List<string> { "Level Editor", "Hint Editor", "Sound Editor" };
			Host.LevelLoader = l => new GameObject ("GameInitializer").AddComponent<GameInitializer> ();
			Host.LoadLevelNow ("Hint Editor");
			Host.Frame ();
			Host.Frame ();
			Dump ();
			ClickGui ("storeroom");
			Dump ();
			ClickGui ("COMPLETE_OBJECT_1");
			Dump ();
			ClickGui ("ACTIVATED");
			Dump ();
			ClickGui ("NORMAL_HINT");
			Dump ();
			ClickGui ("5-->Somewhere outside, a bell rings.");
			Dump ();
			ClickGui ("<--"); ClickGui ("<--"); ClickGui ("PROGRESS"); Dump ();
			ClickGui ("key.png - 10"); Dump ();
			ClickGui ("SPECIFIC_HINT"); Dump ();
			ClickGui ("2-->It is locked tight."); Dump ();
			ClickGui ("<--"); Dump (); ClickGui ("<--"); Dump (); ClickGui ("<--"); Dump (); ClickGui ("<--"); Dump ();
			ClickGui ("HO_2"); Dump ();
			ClickGui ("Set Next Quest"); Dump ();
			ClickGui ("storeroom"); Dump ();
			ClickGui ("COMPLETE_OBJECT 1"); Dump ();
			_out.WriteLine (File.ReadAllText (FileIO.getXMLFilesFolderPath () + "/XML Files/storeroom.xml"));
			ClickGui ("<--"); Dump (); ClickGui ("<--"); Dump (); ClickGui ("<--"); Dump ();
			ClickGui ("Level\nEditor "); Host.Frame (); _out.WriteLine (Application.loadedLevelName);
		}
	}
}
