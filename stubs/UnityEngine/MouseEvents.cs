// Stand-in for the Unity 4 engine: OnMouseDown/Up/Drag/Enter/Over/Exit sent to the collider under the mouse,
// as Unity sends them, and the text of what would be on screen this frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	internal static class MouseEvents
	{
		static Collider _over;
		static Collider _pressed;

		static void Send (Collider c, string message)
		{
			if (!c) return;
			foreach (MonoBehaviour mb in c.gameObject.GetComponents<MonoBehaviour> ())
				if (mb.isActiveAndEnabled) Host.SendMessage (mb, message);
		}

		internal static void Dispatch ()
		{
			Camera cam = Camera.main;
			Collider hit = null;
			if (cam != null) {
				RaycastHit info;
				// Unity sends no mouse messages to objects on the Ignore Raycast layer; this
				// raycast checks no layers, so such objects still get them here.
				if (Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out info)) hit = info.collider;
			}
			if (_over != hit) {
				if (_over) Send (_over, "OnMouseExit");
				_over = hit;
				if (hit) Send (hit, "OnMouseEnter");
			}
			if (hit) Send (hit, "OnMouseOver");
			if (Input.GetMouseButtonDown (0) && hit) { _pressed = hit; Send (hit, "OnMouseDown"); }
			else if (Input.GetMouseButton (0) && _pressed) Send (_pressed, "OnMouseDrag");
			if (Input.GetMouseButtonUp (0) && _pressed) {
				Collider p = _pressed;
				_pressed = null;
				Send (p, "OnMouseUp");
				if (p == hit) Send (p, "OnMouseUpAsButton");
			}
		}
	}

	public static class ScreenText
	{
		static string R (Rect r)
		{
			return string.Format (CultureInfo.InvariantCulture, "[{0:0},{1:0} {2:0}x{3:0}]", r.x, r.y, r.width, r.height);
		}

		/// <summary>Screen rect (origin bottom left) of the unit plane (local x/z) that a sprite is drawn on; a quad
		/// (local x/y) where the quad would show larger than that plane.</summary>
		internal static Rect SpriteRect (Renderer r, Camera cam)
		{
			Vector3 view = cam.transform.rotation * Vector3.forward, scale = r.transform.lossyScale;
			bool quad = Math.Abs (scale.y * Vector3.Dot (r.transform.rotation * Vector3.forward, view)) > Math.Abs (scale.z * Vector3.Dot (r.transform.rotation * Vector3.up, view));
			Bounds b = Collider.BoxBounds (r.transform, Vector3.zero, quad ? new Vector3 (1f, 1f, 0f) : new Vector3 (1f, 0f, 1f));
			Vector3 a = cam.WorldToScreenPoint (b.min), c = cam.WorldToScreenPoint (b.max);
			return Rect.MinMaxRect (Math.Min (a.x, c.x), Math.Min (a.y, c.y), Math.Max (a.x, c.x), Math.Max (a.y, c.y));
		}

		/// <summary>What would be shown: the level, this frame's GUI draws, the visible sprites, nearest first, and lines.</summary>
		public static string Describe ()
		{
			StringBuilder sb = new StringBuilder ();
			sb.AppendLine ("level: " + Application.loadedLevelName + (Screen.fullScreen ? "" : " (windowed)"));
			foreach (GUI.Draw d in GUI.Draws) sb.AppendLine ("gui " + d);
			Camera cam = Camera.main;
			if (cam != null) {
				var sprites = Host.Objects.Where (g => g.activeInHierarchy)
					.Select (g => g.renderer).Where (r => r != null && r.enabled && r.sharedMaterial != null && r.sharedMaterial.mainTexture != null)
					.OrderBy (r => r.transform.position.z);
				foreach (Renderer r in sprites) {
					Color c = r.sharedMaterial.color;
					sb.AppendLine ("sprite " + r.sharedMaterial.mainTexture.name + " " + R (SpriteRect (r, cam)) + " (" + r.gameObject.name + ")" + (c.a < 0.01f ? " transparent" : c.a < 0.99f ? " alpha " + c.a.ToString ("0.##", CultureInfo.InvariantCulture) : ""));
				}
				foreach (LineRenderer l in Host.Objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<LineRenderer> ()).Where (l => l != null && l.enabled && l._positions.Length > 0))
					sb.AppendLine ("line " + string.Join (" ", l._positions.Select (p => cam.WorldToScreenPoint (p)).Select (p => string.Format (CultureInfo.InvariantCulture, "({0:0},{1:0})", p.x, p.y))));
			}
			foreach (GUITexture t in Host.Objects.Where (g => g.activeInHierarchy).Select (g => g.guiTexture).Where (t => t != null && t.enabled && t.texture != null))
				sb.AppendLine ("guitexture " + t.texture.name + " " + R (t.ScreenRect ()));
			foreach (GUIText t in Host.Objects.Where (g => g.activeInHierarchy).Select (g => g.guiText).Where (t => t != null && t.enabled && t.text != ""))
				sb.AppendLine ("guitext \"" + t.text + "\"");
			return sb.ToString ();
		}
	}
}
