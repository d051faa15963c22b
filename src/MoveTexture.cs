using UnityEngine;

public class MoveTexture : MonoBehaviour
{
    Vector2 _texture_offset;
    float _x_offset;

    public float _speed = 0.03f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Compounds each frame, so scrolling speeds up at a frame-rate dependent pace.
        _speed *= 1.0002f;
        // Recomputed from total time, so the offset follows the current speed without
        // accumulating.
        _x_offset = Time.time * _speed * -1;
        _texture_offset = new Vector2(0, _x_offset);

        renderer.material.SetTextureOffset("_MainTex", _texture_offset);
    }
}
