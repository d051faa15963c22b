/*
 * Runs the dent puzzle. Each blade point carries a plate prefab chosen by a dent level from 0 to
 * 4, where level 2 counts as flat, and a level change swaps the child plate instance. Start gives
 * every blade a random level other than 2. Update raycasts from the offset cursor to flag the area
 * collider under it. RemoveDent, called by PumpHammer after a swing, raises the hit blade's level
 * when PumpCameraMove.leanRight is set and lowers it otherwise, then calls CheckDisks. The level
 * completes when five blades are all at level 2.
 */
using UnityEngine;

public class PumpDentRemover : MonoBehaviour
{

    public Transform[] bladePoints;
    public GameObject[] dentPlates;

    public Transform[] areaColliders;
    private RaycastHit hit;
    private Ray ray;
    private int[] dentNo;
    /// <summary>
    /// Ten flags, two per blade: area i belongs to blade i / 2, and PumpCameraMove reads even
    /// indices as lean-left.
    /// </summary>
    public bool[] isInArea = new bool[10];
    float leanAngle = 10;
    private GameObject[] plate;
    public bool levelComplete = false;
    int cleanBladeCounter;
    public static PumpDentRemover Instance;
    public Transform target;
    public GameObject gameoverEffect;
    public AudioSource hitSound;

    private ProfileManager _profile_manager;

    void Awake()
    {
        if (GameObject.Find("GameGlobals") != null)
        {
            _profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
        }
    }

    void Start()
    {
        target = transform;
        Instance = this;
        hitSound = GetComponent<AudioSource>();
        plate = new GameObject[bladePoints.Length];
        dentNo = new int[bladePoints.Length];

        for (uint i = 0; i < bladePoints.Length; ++i)
        {
            // Random.Range with int bounds excludes the maximum, so the loop settles on 0, 1, 3 or
            // 4.
            do
            {
                dentNo[i] = Random.Range(0, 5);
            }
            while (dentNo[i] == 2);
            plate[i] = Instantiate(dentPlates[dentNo[i]], bladePoints[i].position, Quaternion.identity) as GameObject;
            plate[i].transform.parent = bladePoints[i];
            isInArea[i] = false;
            // Clearing i and i + 5 resets all ten flags when there are five blades.
            isInArea[i + 5] = false;
        }

        if (_profile_manager != null)
        {
            hitSound.volume = _profile_manager.current_user_profile.sfx_volume;
        }
    }

    void Update()
    {
        // Uses PumpHammer's offset so the ray aims where the hammer points.
        ray = Camera.main.ScreenPointToRay(Input.mousePosition + PumpHammer._instance._offset);

        if (Physics.Raycast(ray, out hit))
        {
            for (int i = 0; i < areaColliders.Length; i++)
            {
                // Every area that does not match is cleared. When the ray hits nothing, the flags
                // keep their previous values.
                if (hit.transform.name == areaColliders[i].name)
                {
                    isInArea[i] = true;
                    // Area 7, for example, selects blade 3.
                    target = bladePoints[i / 2];
                }
                else
                    isInArea[i] = false;
            }
        }
    }

    public void RemoveDent()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition + PumpHammer._instance._offset);
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.name != string.Empty)
            {
                for (int i = 0; i < bladePoints.Length; i++)
                {
                    // Plates are parented to their blade points, so a hit on a plate matches its
                    // blade by the parent's name.
                    if (hit.transform.parent.name == bladePoints[i].name)
                    {
                        if (PumpCameraMove.Instance.leanRight == true)
                        {
                            // Levels are clamped to 0 through 4. Leaning right at level 4 changes
                            // nothing, and leaning right at level 1 moves the blade to the flat
                            // level 2.
                            if (dentNo[i] < 4)
                            {
                                dentNo[i]++;
                                Destroy(plate[i]);
                                plate[i] = Instantiate(dentPlates[dentNo[i]], bladePoints[i].position, Quaternion.identity) as GameObject;
                                plate[i].transform.parent = bladePoints[i];
                                break;
                            }
                        }
                        else
                        {
                            if (dentNo[i] > 0)
                            {
                                dentNo[i]--;
                                Destroy(plate[i]);
                                plate[i] = Instantiate(dentPlates[dentNo[i]], bladePoints[i].position, Quaternion.identity) as GameObject;
                                plate[i].transform.parent = bladePoints[i];
                                break;
                            }
                        }

                    }
                }
                hitSound.Play();
                if (hit.transform.name == "pump_base" || hit.transform.name == "pump_cover" || hit.transform.name == "pump_discRod")
                {
                    hitSound.Play();
                }
            }
        }
        CheckDisks();
    }


    void CheckDisks()
    {
        // Counts flat blades from the first one; any blade that is not flat resets the count to 0
        // and stops, so a count of 5 needs all five blades flat.
        cleanBladeCounter = 0;
        for (int i = 0; i < bladePoints.Length; i++)
        {
            if (dentNo[i] == 2)
            {
                cleanBladeCounter++;
            }
            else
            {
                cleanBladeCounter = 0;
                break;
            }
        }
        if (cleanBladeCounter == 5)
        {
            // Only the hit that completes the level shows the effect; a later one leaves it complete.
            if (!levelComplete)
            {
                levelComplete = true;
                OnLevelComplete();
            }
        }
        else
        {
            // Any check that finds a blade off level 2 clears the completed state.
            levelComplete = false;
        }
    }

    void OnDrawGizmos()
    {
        if (bladePoints.Length > 0)
        {
            for (int i = 0; i < bladePoints.Length; i++)
            {
                Gizmos.DrawSphere(bladePoints[i].position, 0.5f);
            }
        }

    }
    void OnLevelComplete()
    {

        // Runs on the hit that leaves all blades flat.
        Instantiate(gameoverEffect);
    }

    /// <summary>
    /// Forces every plate to the flat prefab and marks the level complete without calling
    /// OnLevelComplete, so no effect is spawned.
    /// </summary>
    public void showFinalStateOFMiniGame()
    {

        for (int i = 0; i < bladePoints.Length; i++)
        {
            Destroy(plate[i]);
            plate[i] = Instantiate(dentPlates[2], bladePoints[i].position, Quaternion.identity) as GameObject;
            plate[i].transform.parent = bladePoints[i];
        }
        levelComplete = true;
    }
}
