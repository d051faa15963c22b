// Stand-in for Unity's standard mobile assets Joystick: an on-screen stick. Its position (-1..1 on each axis)
// follows the mouse while the left button, pressed inside the stick's touch zone, is held.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	/// <summary>The stick's offset from the zone's centre, -1..1 on each axis; zero when released.</summary>
	public Vector2 position;

	/// <summary>The stick's touch zone in screen pixels (origin bottom left, as Input.mousePosition).</summary>
	public Rect touchZone = new Rect(10, 10, 160, 160);

	bool _held;

	void Update()
	{
		Vector3 mouse = Input.mousePosition;
		bool inside = mouse.x >= touchZone.x && mouse.x <= touchZone.x + touchZone.width
			&& mouse.y >= touchZone.y && mouse.y <= touchZone.y + touchZone.height;
		if (Input.GetMouseButtonDown(0) && inside) _held = true;
		if (!Input.GetMouseButton(0)) _held = false;

		if (!_held || touchZone.width <= 0 || touchZone.height <= 0) {
			position = Vector2.zero;
			return;
		}
		float half_w = touchZone.width / 2f;
		float half_h = touchZone.height / 2f;
		position = new Vector2(Mathf.Clamp((mouse.x - touchZone.x - half_w) / half_w, -1f, 1f),
			Mathf.Clamp((mouse.y - touchZone.y - half_h) / half_h, -1f, 1f));
	}
}
