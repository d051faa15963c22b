// Stand-in for the Highlighting System plug-in: HighlightableObject, the component that outlines its object.
// Nothing is drawn here; the component keeps its flashing state.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	/// <summary>True after FlashingOn: the outline flashes between the two colours.</summary>
	public bool IsFlashing { get; private set; }
	public Color FlashingStartColor { get; private set; }
	public Color FlashingEndColor { get; private set; }
	/// <summary>Flashes per second.</summary>
	public float FlashingFrequency { get; private set; }

	public void FlashingOn(Color color1, Color color2, float freq)
	{
		FlashingStartColor = color1;
		FlashingEndColor = color2;
		FlashingFrequency = freq;
		IsFlashing = true;
	}
}
