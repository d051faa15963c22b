// Stand-in for the Highlighting System plug-in: HighlightableObject, the component that outlines its object.
// Nothing is drawn here: the component's enabled is the outline on or off, and the start program prints the
// objects outlined.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	public void FlashingOn(Color color1, Color color2, float freq)
	{
	}
}
