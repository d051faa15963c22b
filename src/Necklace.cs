/*
 * A drag-and-drop puzzle piece. A press enlarges it by 10%, a drag keeps it under the cursor but
 * raised, and a release snaps it to _correct_pos when it is within 30 units, or else sends it back
 * to where it started. A correct drop removes its collider and reports to NecklaceManager, which
 * counts placed pieces. All three mouse handlers do nothing while the MiniGameHint on the object
 * named "?" has activeB set. placePieceOnCorrectPosition does the same snap without reporting.
 */
using UnityEngine;

public class Necklace : MonoBehaviour 
{
    private Vector3 _screen_point;
    private Vector3 _offset;
    public Vector3 _correct_pos;
    private Vector3 _incorrect_pos;
    private Vector3 _original_scale;
    private NecklaceManager _necklace_manager;
    private ResolutionManager _resolution_manager;
    private float _min_distance = 30.0f;

    private void Awake()
    {
        _necklace_manager = GameObject.Find("NecklaceManager").GetComponent<NecklaceManager>();

        if (GameObject.Find("GameGlobals") != null)
        {
            _resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
        }
    }

	void Start () 
    {
        // The scene start position is where a wrong drop returns the piece, and its z is restored
        // on release.
        _incorrect_pos = transform.position;
        _original_scale = transform.localScale;
	}
	
	void Update () 
    {
	}

    void OnMouseDown()
    {
        if (!GameObject.Find("?").GetComponent<MiniGameHint>().activeB)
        {
            transform.localScale *= 1.1f;
            _screen_point = Camera.main.WorldToScreenPoint(transform.position);
            // _offset keeps the grab point, so the piece holds its distance from the cursor
            // instead of jumping its centre onto it.
            _offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screen_point.z));
        }
    }
    
    void OnMouseDrag()
    {
        if (!GameObject.Find("?").GetComponent<MiniGameHint>().activeB) 
        {
            Vector3 mouse_pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screen_point.z);
            // Lifts the piece 75 scaled pixels above the cursor so the finger or cursor does not
            // hide it; without GameGlobals' ResolutionManager the 75 pixels are not scaled.
            mouse_pos += new Vector3(0.0f, 75f * (_resolution_manager != null ? _resolution_manager.y_resolution_ration : 1f), 0.0f);
            Vector3 cursor_point = Camera.main.ScreenToWorldPoint(mouse_pos) + _offset;
            transform.position = cursor_point;
            // A dragged piece is held at z = -300; OnMouseUp puts back its starting z before the
            // distance test.
            transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -300);
        }
    }

    void OnMouseUp()
    {
        if (!GameObject.Find("?").GetComponent<MiniGameHint>().activeB)
        {
            transform.localScale = _original_scale;
            transform.position = new Vector3(transform.position.x, transform.position.y, _incorrect_pos.z);

            // With z matching _correct_pos, a drop 20 units away snaps into place and a drop 35
            // units away returns to the start.
            if (Vector3.Distance(transform.position, _correct_pos) < _min_distance)
            {
                // Removing the collider ends further mouse events on the piece, so each piece
                // reports to the manager once.
                Destroy(gameObject.collider);
                gameObject.transform.position = _correct_pos;
                piecePlacedCorrectly();
            }
            else
            {
                transform.position = _incorrect_pos;
            }
        }
    }

    private void piecePlacedCorrectly()
    {
        _necklace_manager.onNecklacePieceFixed();
    }

    public void placePieceOnCorrectPosition()
    {
        Destroy(gameObject.collider);
        gameObject.transform.position = _correct_pos;
    }
}
