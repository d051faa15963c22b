/*
 * Keeps the system cursor hidden and routes cursor style changes to the SORT_UI view on MyCamera.
 * The view is looked up in Awake so that it is ready before Start applies the hidden style.
 */
using UnityEngine;

public class CursorHandler : MonoBehaviour
{
    public Texture _spy_glass_image;
    public Texture _normal_cursor_image;
    public Texture _explore_cursor_image;
    public Texture _talk_cursor_image;
    public Texture _nav_cursor_image;

    private Texture _cursor_image;
    private bool _show_cursor_image;

    private SORT_UI _sort_ui;
    private GameConstants.CURSOR_STYLE _current_cursor_style;

    private void Awake()
    {
            if ( GameObject.Find ("MyCamera") ) {
            _sort_ui = GameObject.Find ("MyCamera").GetComponent<MyCamera> ()._sort_ui;
            }
    }

    private void Start()
    {
        Screen.showCursor = false;
        ChangeCursorStyle(GameConstants.CURSOR_STYLE.HIDE_CURSOR);
    }

    private void Update()
    {
        // Re-hides the system cursor every frame, in case something else turned it back on.
        if ( Screen.showCursor ) {
            Screen.showCursor = false;
        }
    }

    public void ChangeCursorStyle(GameConstants.CURSOR_STYLE cursor_style)
    {
        // Only a switch to HIDE_CURSOR that differs from the current style reaches the UI, which
        // is given its NORMAL cursor. Any other style is ignored and leaves _current_cursor_style
        // unchanged.
        if ((cursor_style == GameConstants.CURSOR_STYLE.HIDE_CURSOR) && ( _sort_ui != null ) && 
            (cursor_style != _current_cursor_style)) {
                _sort_ui.chanageCursor(SORT_UI.CURSOR.NORMAL);
            _current_cursor_style = cursor_style;
                Debug.Log( "HIDE_CURSOR id = " + 4);

        }
    }

    private void OnGUI()
    {
        GUI.depth = GameConstants.GUI_DEPTH.CUSTOM_CURSOR;

        if (_show_cursor_image)
        {
            Rect rect = new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, _cursor_image.width, _cursor_image.height);
            GUI.Label(rect, _cursor_image);
        }
    }
}
