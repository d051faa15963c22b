using UnityEngine;

public class Shadow : MonoBehaviour {

    public float transparency;

	// Use this for initialization
	void Start () {
        // Starting at 0 and adding 0.1 per frame reaches 1 after about ten frames; the rate
        // depends on frame rate, not time.
        transparency = 0f;
	}
	
	// Update is called once per frame
	void Update () {
	    if (transparency < 1)
        {
            transparency += 0.1f;
        }
        gameObject.renderer.material.SetFloat("trans", transparency);
	}
}
