// The start: plays the host's part of Unity for the game's scripts. It builds the level list, creates each
// level's GameInitializer when the level loads, and reads commands from standard input, one a line:
//   click X Y | rclick X Y | down X Y | up X Y | move X Y | drag X1 Y1 X2 Y2 | key NAME[+NAME...] [SECONDS]
//   type TEXT | wait SECONDS | flash METHOD ARG... | screen | quit
// Coordinates are Input.mousePosition's (origin bottom left). rclick is the right button. key presses the named
// KeyCodes together (e.g. LeftShift+UpArrow) and holds them one frame, or SECONDS (e.g. key W 1).
// The argument "debug" makes a debug build (Debug.isDebugBuild). An argument naming a level of the build (e.g. SORT)
// starts there, as Unity's editor plays the scene that is open.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Scaleform;
using UnityEngine;

static class Program
{
	static int _flash_printed;

	static string FindAssets ()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory (), AppContext.BaseDirectory }) {
			for (string dir = start; dir != null; dir = Path.GetDirectoryName (dir))
				if (File.Exists (Path.Combine (dir, "Game.sln"))) return Path.Combine (dir, "src", "Assets");
		}
		throw new DirectoryNotFoundException ("src/Assets not found");
	}

	static List<string> GameLevels ()
	{
		List<string> levels = new List<string> { "Splash", "Menu", "SORT" };
		XmlDocument doc = new XmlDocument ();
		doc.Load (Path.Combine (Application.dataPath, "Resources", "Texts", "en", "miniGames.xml"));
		foreach (XmlNode n in doc.SelectNodes ("//miniGame")) levels.Add (n.Attributes["n"].Value);
		return levels;
	}

	static void Frames (int count) { for (int i = 0; i < count && !Host.QuitRequested; i++) Host.Frame (); }

	static void MoveMouse (float x, float y) { Input.mousePosition = new Vector3 (x, y, 0f); }

	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static void PrintScreen ()
	{
		Console.Write (ScreenText.Describe ());
		for (; _flash_printed < Movie.FlashCalls.Count; _flash_printed++) Console.WriteLine ("flash " + Movie.FlashCalls[_flash_printed]);
		foreach (GoogleMobileAds.Api.BannerView b in GoogleMobileAds.Api.BannerView.Views.Where (v => !v.IsDestroyed))
			Console.WriteLine ("banner " + (b.IsShown ? "shown" : "hidden") + (b.IsLoaded ? ", an ad was asked for" : ""));
		foreach (AudioSource a in Host.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<AudioSource> ()).Where (a => a.enabled && a.isPlaying))
			Console.WriteLine ("sound " + a.Heard.name + (a.Heard == a.clip && a.loop ? " loop" : "") + " volume " + a.volume.ToString ("0.##", CultureInfo.InvariantCulture) + " (" + a.name + ")");
		foreach (HighlightableObject h in Host.Objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<HighlightableObject> ()).Where (h => h != null && h.enabled))
			Console.WriteLine ("highlighted " + h.name);
		if (Soomla.StoreInventory.PurchaseRequests.Count > 0)
			Console.WriteLine ("store purchase requests: " + string.Join (", ", Soomla.StoreInventory.PurchaseRequests));
		Console.WriteLine ("--");
	}

	static void Quit ()
	{
		Host.SendToAll ("OnApplicationQuit");
		Frames (2);
	}

	static int Main (string[] args)
	{
		bool editor = args.Contains ("editor");
		Debug.Echo = args.Contains ("--log");
		Debug.isDebugBuild = args.Contains ("debug");
		Application.dataPath = FindAssets ();
		Host.Reset ();
		Host.Levels = editor ? new List<string> { "Level Editor", "Hint Editor", "Sound Editor" } : GameLevels ();
		Application.isEditor = editor;
		Host.LevelLoader = level => new GameObject ("GameInitializer").AddComponent<GameInitializer> ();
		Host.LoadLevelNow (args.FirstOrDefault (a => Host.Levels.Contains (a)) ?? Host.Levels[0]);
		Frames (1);

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine ()) != null) {
			string[] p = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0 || p[0].StartsWith ("#")) continue;
			try {
				switch (p[0]) {
				case "click":
					MoveMouse (F (p[1]), F (p[2]));
					Input.Press (KeyCode.Mouse0); Frames (1);
					Input.Release (KeyCode.Mouse0); Frames (1);
					break;
				case "rclick":
					MoveMouse (F (p[1]), F (p[2]));
					Input.Press (KeyCode.Mouse1); Frames (1);
					Input.Release (KeyCode.Mouse1); Frames (1);
					break;
				case "down": MoveMouse (F (p[1]), F (p[2])); Input.Press (KeyCode.Mouse0); Frames (1); break;
				case "up": MoveMouse (F (p[1]), F (p[2])); Input.Release (KeyCode.Mouse0); Frames (1); break;
				case "move": MoveMouse (F (p[1]), F (p[2])); Frames (1); break;
				case "drag":
					MoveMouse (F (p[1]), F (p[2]));
					Input.Press (KeyCode.Mouse0); Frames (1);
					for (int i = 1; i <= 10; i++) {
						MoveMouse (F (p[1]) + (F (p[3]) - F (p[1])) * i / 10f, F (p[2]) + (F (p[4]) - F (p[2])) * i / 10f);
						Frames (1);
					}
					Input.Release (KeyCode.Mouse0); Frames (1);
					break;
				case "key":
					KeyCode[] keys = p[1].Split ('+').Select (k => (KeyCode)Enum.Parse (typeof (KeyCode), k, true)).ToArray ();
					if (keys.Contains (KeyCode.Return)) TouchScreenKeyboard.Type ("\n");
					foreach (KeyCode k in keys) Input.Press (k);
					if (p.Length > 2) Host.Run (F (p[2])); else Frames (1);
					foreach (KeyCode k in keys) Input.Release (k);
					Frames (1);
					break;
				case "type":
					string text = line.Trim ().Substring (4).TrimStart () ;
					if (!TouchScreenKeyboard.Type (text)) Input.inputString = text;
					Frames (1);
					break;
				case "wait": Host.Run (F (p[1])); break;
				case "flash":
					object result;
					try {
						result = Movie.CallFromFlash (p[1], p.Skip (2).ToArray ());
					} catch (MissingMethodException) {
						// The Flash UI hands a text with spaces as one argument.
						result = Movie.CallFromFlash (p[1], string.Join (" ", p.Skip (2)));
					}
					if (result != null) Console.WriteLine ("returned " + result);
					Frames (1);
					break;
				case "screen": PrintScreen (); break;
				case "quit": Quit (); return 0;
				default: Console.WriteLine ("unknown command: " + p[0]); break;
				}
			} catch (Exception e) {
				Console.WriteLine ("error: " + (e is System.Reflection.TargetInvocationException ? e.InnerException : e));
			}
		}
		if (Host.QuitRequested) {
			Quit ();
			Console.WriteLine ("quit");
		}
		return 0;
	}
}
