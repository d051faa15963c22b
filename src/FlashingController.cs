using UnityEngine;
using System.Collections;

/// <summary>
/// After flashingDelay seconds, turns on flashing between the two colours at flashingFrequency.
/// </summary>
[AddComponentMenu("Image Effects/Highlighting/Flashing")]
public class FlashingController : HighlightingController
{
    public Color flashingStartColor = Color.yellow; // Flashing start color
    public Color flashingEndColor = Color.yellow; // Flashing end color
    public float flashingDelay = 2.5f; // Flashing delay (in seconds)
    public float flashingFrequency = 2f; // Flashing frequency (speed)
    

    // Use this for initialization
    void Start ()
    {
        
        StartCoroutine(DelayFlashing());
        
    }

    protected IEnumerator DelayFlashing()
    {
        yield return new WaitForSeconds(flashingDelay);
        ho.FlashingOn(flashingStartColor, flashingEndColor, flashingFrequency);
    }
}
