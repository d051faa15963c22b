/*
 * Moves the hammer model after the cursor and swings it on click. Each frame it casts a ray
 * through the cursor raised by _offset, eases toward the point 2300 units along that ray, and
 * turns toward a yaw of 160 or 200 degrees depending on PumpCameraMove.leanRight. A left click
 * while "Hit" is not playing starts the animation and, 0.5 s later, calls
 * PumpDentRemover.RemoveDent, which uses the same _offset. Input stops while a hint is shown or
 * the level is complete.
 */
using UnityEngine;
using System.Collections;

public class PumpHammer : MonoBehaviour {

    Ray ray;
    Vector3 point;
    float distance = 2300;
    float leanAngle = 20;
    
    public Vector3 _offset;
    public static PumpHammer _instance;
    float rotateSpeed = 10;
    float smoothFactor = 13;

    private ResolutionManager _resolution_manager;

    void Awake()
    {
        if (GameObject.Find("GameGlobals") != null)
        {
            _resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
        }
    }

    void Start()
    {
        // The hammer model takes the place of the hidden system cursor.
        Screen.showCursor = false;
        // The 200 px lift keeps the selected blade visible below the hammer; without GameGlobals'
        // ResolutionManager the 200 px are not scaled.
        _offset = new Vector3(0, 200 * (_resolution_manager != null ? _resolution_manager.y_resolution_ration : 1f), 0); // to show selected blade
        _instance = this;
    }

    void Update()
    {
        if (UI_Buttons.hintOn == true || PumpDentRemover.Instance.levelComplete == true)
        {
            return;
        }
        ray = Camera.main.ScreenPointToRay(Input.mousePosition + _offset);
        point = ray.origin + ray.direction * distance;

        // At 60 fps a smoothFactor of 13 covers about 22% of the remaining gap each frame.
        transform.position = Vector3.Lerp(transform.position, point, smoothFactor * Time.deltaTime);

        if (PumpCameraMove.Instance.leanRight == true)
        {
            Quaternion rot = Quaternion.Euler(0, 180 - leanAngle, 0);
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, rotateSpeed * Time.deltaTime);
        }
        else
        {
            Quaternion rot = Quaternion.Euler(0, 180 + leanAngle, 0);
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, rotateSpeed * Time.deltaTime);
        }

        // The isPlaying check blocks a new swing mid-animation, so each swing leads to at most one
        // RemoveDent.
        if (Input.GetMouseButtonDown(0) && !animation.isPlaying)
        {
            animation.Play("Hit");
            StartCoroutine(RemoveDent());
        }



    }
    IEnumerator RemoveDent()
    {
        // RemoveDent casts its ray after the wait, using the cursor position at that moment rather
        // than at the click.
        yield return new WaitForSeconds(.5f);
        PumpDentRemover.Instance.RemoveDent();

    }

}
