// Stand-in for the Unity 4 engine's input: the host sets the mouse, its buttons, keys and typed text
// for the next frame; Down and Up hold for that one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> _held = new HashSet<KeyCode> ();
		static readonly HashSet<KeyCode> _down = new HashSet<KeyCode> ();
		static readonly HashSet<KeyCode> _up = new HashSet<KeyCode> ();

		public static Vector3 mousePosition;
		public static string inputString = "";
		public static Touch[] touches = new Touch[0];

		internal static void Reset ()
		{
			_held.Clear ();
			_down.Clear ();
			_up.Clear ();
			inputString = "";
			mousePosition = Vector3.zero;
		}

		/// <summary>Host: a key or mouse button goes down for the next frame.</summary>
		public static void Press (KeyCode key) { _held.Add (key); _down.Add (key); }

		/// <summary>Host: a key or mouse button comes up for the next frame.</summary>
		public static void Release (KeyCode key) { _held.Remove (key); _up.Add (key); }

		internal static void EndFrame ()
		{
			_down.Clear ();
			_up.Clear ();
			inputString = "";
		}

		public static bool GetKey (KeyCode key) { return _held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return _down.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return _up.Contains (key); }
		public static bool GetMouseButton (int button) { return _held.Contains (KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown (int button) { return _down.Contains (KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp (int button) { return _up.Contains (KeyCode.Mouse0 + button); }

		public static bool GetButtonDown (string buttonName) { return buttonName == "Fire1" && (GetMouseButtonDown (0) || GetKeyDown (KeyCode.LeftControl)); }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>The on-screen keyboard: the host's typed text goes to the open keyboard; Return sets done.</summary>
	public class TouchScreenKeyboard
	{
		public static bool hideInput;
		internal static TouchScreenKeyboard _open;

		public string text;
		public bool done;
		public bool active;

		public static TouchScreenKeyboard Open (string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			_open = new TouchScreenKeyboard { text = text ?? "", active = true };
			return _open;
		}

		/// <summary>Host: text typed on the open keyboard; Return (\n) closes it as done.</summary>
		public static bool Type (string typed)
		{
			if (_open == null || !_open.active) return false;
			foreach (char c in typed) {
				if (c == '\n') { _open.done = true; _open.active = false; break; }
				_open.text += c;
			}
			return true;
		}
	}
}
