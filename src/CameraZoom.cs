/*
 * While ZoomTrigger.zoom is set, each LateUpdate widens the attached camera's field of view by
 * fovSpeed until it reaches maxCamFOV.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    public float maxCamDistance;
    public float maxCamFOV;
    public float fovSpeed;
    public Transform target;
    public Camera myCam;

    private float initialFOV;
    // Start is called before the first frame update
    void Start()
    {
        myCam = gameObject.GetComponent<Camera>();
        initialFOV = myCam.fieldOfView;
    }

    private void LateUpdate()
    {
        if (ZoomTrigger.zoom)
        {
            // The step is per frame, so the rate follows the frame rate: fovSpeed 0.5 at 60 fps
            // adds 30 degrees a second.
            myCam.fieldOfView += fovSpeed;
            if (myCam.fieldOfView >= maxCamFOV)
            {
                myCam.fieldOfView = maxCamFOV;
            }
        }
    }
}
