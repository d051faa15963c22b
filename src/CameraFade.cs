using UnityEngine;

/// <summary>
/// Drives the screen fade and the HUD around it. Fades out hide the HUD and fades in restore it,
/// but only if the HUD was visible when the fade-out began.
/// </summary>
public class CameraFade : MonoBehaviour {
	
	public Texture2D fadeTexture;	// Your fading overylay's texture, a small black dot in this case
	public float startAlpha = 1f;	// The initial alpha value, in this scene the screen starts all black, so it's 1
	public float fadeDuration = 2f;	// Default fade duration
	public int guiDepth = -10000;	// Depth of the overlay in the GUI
	
	public bool fadeIntoScene = true;
	
	private float currentAlpha = 1f;	// Default current alpha value
	// Default parameters of current fade action
	private int fadeDirection = -1;	
	private float currentDuration;
	private float targetAlpha;
	private float alphaDifference;
	
	GUIStyle backgroundStyle = new GUIStyle();		// Style for background tiling
	Texture2D dummyTex;
	Color alphaColor = new Color();
	
	
	void Start () {
		alphaColor = GUI.color;
		dummyTex = new Texture2D(1, 1);
		dummyTex.SetPixel(0, 0, Color.clear);
		// Create a new background style using the defined fadeTexture
		backgroundStyle.normal.background = fadeTexture;
		currentAlpha = startAlpha;
		// If defined to do so, fade into the scene, starting from a black screen
		if(fadeIntoScene)
			FadeIn();

        if(GameObject.Find("GameGlobals") != null)
        {
            _hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
        }

        if ( GameObject.Find ("MyCamera") ) {
            _sort_ui = GameObject.Find ("MyCamera").GetComponent<MyCamera> ()._sort_ui;
		}
	}
	
	public void FadeIn(float duration, float to)
	{
		// Store variables defining direction, target end alpha, current state of the alpha and duration of the fade, as well as the difference between current and target alpha
		currentDuration = duration;
		targetAlpha = to;
		// The fade-in distance is current minus target, clamped to 0..1. For example, 1 to 0 gives
		// 1, while fading "in" to a higher alpha gives 0.
		alphaDifference = Mathf.Clamp01(currentAlpha - targetAlpha);
        fadeDirection = -1;
	}
	
	public void FadeIn()
	{
        FadeIn(fadeDuration, 0);
        // Invoke defers the call. So when Start calls this before looking up _hud, showHud still
        // sees the HUD found later in Start.
        Invoke("showHud", 0);
    }

    private HUD _hud;
    private bool _is_hud_hidden_on_fade_out;
    private SceneManager _scene_manager;
    private SORT_UI _sort_ui;
	
	public void FadeIn(float duration)
	{
        if ( _sort_ui != null ) {
            _sort_ui.fadeIn (duration);
		}
        if (GameObject.Find("GameGlobals") != null)
        {
            _scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
        }
        // While the storeroom scene has not finished loading, the HUD stays hidden after this
        // fade.
        if ((_scene_manager != null) 
            && (_scene_manager.getCurrentSceneName() == "storeroom")
            && (_scene_manager.scene_info._is_loaded == false))
        {
            return;
        }
        Invoke("showHud", 0);
	}

    private void showHud()
    {
        // Keeps a HUD hidden if it was already hidden before the fade-out, so a fade cycle never
        // reveals it.
        if ((_hud != null) && (!_is_hud_hidden_on_fade_out))
        {
            _hud.showHud();
        }
    }
	
	public void FadeOut(float duration, float to)
	{
		// Store variables defining direction, target end alpha, current state of the alpha and duration of the fade, as well as the difference between current and target alpha
		currentDuration = duration;
		targetAlpha = to;
		// The fade-out distance is target minus current, clamped to 0..1. For example, 0 to 1
		// gives 1, while a target below the current alpha gives 0.
		alphaDifference = Mathf.Clamp01(targetAlpha - currentAlpha);
        fadeDirection = 1;
	}
	
	public void FadeOut()
	{
        if (_hud != null)
        {
            // Records the HUD state before hiding it, so the matching fade-in can restore exactly
            // that state.
            _is_hud_hidden_on_fade_out = _hud.isHudHidden();
            _hud.hideHud();
        }
        // This overload and FadeOut(float) hide the HUD; FadeOut(float, float) does not.
        FadeOut(fadeDuration, 1);
	}
	
	public void FadeOut(float duration)
	{
        if (_hud != null)
        {
            _is_hud_hidden_on_fade_out = _hud.isHudHidden();
            _hud.hideHud();
        }
        if ( _sort_ui != null ) {
            _sort_ui.fadeOut (duration);
        }
	}

    public static void FadeInMain(float duration, float to)
    {
        CameraFade fade = GetInstance();
        fade.FadeIn(duration, to);
    }

    public static void FadeInMain()
    {
        CameraFade fade = GetInstance();
        fade.FadeIn();
    }
	
    public static void FadeInMain(float duration)
    {
        CameraFade fade = GetInstance();
        fade.FadeIn(duration);
    }

    public static void FadeOutMain(float duration, float to)
    {
        CameraFade fade = GetInstance();
        fade.FadeOut(duration, to);
    }

    public static void FadeOutMain()
    {
        CameraFade fade = GetInstance();
        fade.FadeOut();
    }
    public static void FadeOutMain(float duration)
    {
        CameraFade fade = GetInstance();
        fade.FadeOut(duration);
    }

    public static CameraFade GetInstance()
    {
        // The result is null when no CameraFade is on the main camera.
        CameraFade fade = Camera.main.GetComponent<CameraFade>();

        if(fade == null)
        {
            return null;
        }
        return fade;
    }
	
	public void OnGUI()
	{
    }
}
