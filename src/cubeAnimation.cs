/*
 * A flying piece that, from its first frame, eases toward the object named "big_gem" at z = -150,
 * then adds one to that bigGem's point and destroys itself. Start sets its sound volume from the
 * profile when GameGlobals exists, attaches the trail prefab as a child and plays its sound.
 */
using UnityEngine;

public class cubeAnimation : MonoBehaviour {

    int point = 0;
    Texture2D[] textures;
    public int ID;
    Vector3 startPos;
    bool goTogem = false;
    public bool isFirst;
    public GameObject trailPrefab;

    private ProfileManager _profile_manager;

	void Start () {

        if (GameObject.Find("GameGlobals") != null)
        {
            _profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
        }

        if (_profile_manager != null)
        {
            gameObject.GetComponent<AudioSource>().volume = _profile_manager.current_user_profile.sfx_volume;
        }

        startPos = transform.position;

        GameObject trail = (GameObject)Instantiate(trailPrefab, transform.position, Quaternion.Euler(0f, 90f, 0f));
        trail.transform.parent = transform;

        audio.Play();
	}

    void Update()
    {
        goToTheGem();
    }

    void goToTheGem()
    {
        goTogem = true;
        transform.position = new Vector3(transform.position.x, transform.position.y, -150f);

        Vector3 target = GameObject.Find("big_gem").transform.position;
        float dist = Vector3.Distance(transform.position, target);

        // The lerp below covers about 11% (6.5/60) of the remaining distance per frame at 60 fps,
        // so the piece gets within 0.1 after a number of frames rather than landing exactly.
        if (dist < 0.1f)
        {
            GameObject.Find("big_gem").GetComponent<bigGem>().point++;
            Destroy(gameObject);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, target, 6.5f * Time.deltaTime);
        }
        // Z is set back to -150 after the lerp, so the big gem's own z does not pull the piece off
        // that plane.
        transform.position = new Vector3(transform.position.x, transform.position.y, -150);
    }

}
