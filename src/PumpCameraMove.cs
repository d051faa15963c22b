/*
 * A follow camera for the pump mini game. Each LateUpdate it orbits bladePoints[2] at the set
 * distance and height, turned 10 degrees to one side of the blade's yaw. It reads isInArea and
 * bladePoints from PumpDentRemover.Instance and writes leanRight, which PumpHammer and
 * PumpDentRemover read to choose the hammer tilt and the direction a hit moves a dent. It stops
 * moving while a hint is shown or the level is complete.
 */
using UnityEngine;

public class PumpCameraMove : MonoBehaviour
{
    public float distance;
    public static PumpCameraMove Instance;
    public float height;
    Transform target;
    Transform cam;
    Transform indicator;
    public bool leanRight;
    float leanAngle = 10;
    float wantedRotationAngle;
    float wantedHeight;
    float heightDamping = 1.5f;//yukarý-aþaðý
    float rotationDamping = .5f;

    void Start()
    {
        Instance = this;
        cam = transform;
    }
    void LateUpdate()
    {
        if (UI_Buttons.hintOn == true || PumpDentRemover.Instance.levelComplete == true)
        {
            return;
        }
        target = PumpDentRemover.Instance.bladePoints[2];
        wantedRotationAngle = target.eulerAngles.y;
        wantedHeight = target.position.y + height;

        float currentRotationAngle = cam.eulerAngles.y;
        float currentHeight = cam.position.y;

        // Even area indices lean left and odd ones lean right; a flag that is off reuses the
        // current leanRight. Example: the cursor over area 4 sets leanRight false, and every later
        // index then gives yaw + 10.
        for (int i = 0; i < 10; i++)
        {
            if (PumpDentRemover.Instance.isInArea[i] == true)
            {
                if (i % 2 == 0)
                {
                    leanRight = false;
                    wantedRotationAngle = target.eulerAngles.y + leanAngle;
                    

                }
                else
                {
                    leanRight = true;
                    wantedRotationAngle = target.eulerAngles.y - leanAngle;


                }
            }
            else
            {
                if (leanRight)
                {
                    wantedRotationAngle = target.eulerAngles.y - leanAngle;
                }
                else
                {
                    wantedRotationAngle = target.eulerAngles.y + leanAngle;

                }

            }
        }

        // At 60 fps the rotation covers about 0.8% (0.5/60) of the remaining angle each frame, and
        // the height covers 2.5% (1.5/60).
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        // The camera is placed distance units back from the target along the damped yaw, and then
        // its y is replaced by the damped height.
        cam.position = target.position;
        cam.position -= currentRotation * Vector3.forward * distance;

        Vector3 position = cam.position;
        position.y = currentHeight;
        transform.position = position;

        transform.LookAt(target);
    }
}
