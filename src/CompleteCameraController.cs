/*
 * Keeps the camera at a fixed offset from the player, with the offset measured in Start. While
 * MoveToBassSceneL1.bass is set, it also holds the starting rotation and leaves x where it is.
 * Otherwise, on the first frame that MoveToKeySceneL1.key is set, it re-measures the offset once
 * and follows with the new value.
 */
using UnityEngine;

public class CompleteCameraController : MonoBehaviour
{
    public GameObject player;
    Camera cam;

    Vector3 offset;
    Quaternion fix;
    Vector2 fixX;
    // Start is called before the first frame update
    void Start()
    {
        offset = transform.position - player.transform.position;
        fix = transform.rotation;
        fixX = new Vector2(transform.position.x, transform.position.y);
        trans = GetComponent<Transform>();
        reCalcOffset = false;
        FOV = 20f;
    }

    float cameraX;

    private void LateUpdate()
    {
        if (MoveToBassSceneL1.bass)
        {
            //force x for smoother transition
            cameraX = trans.position.x;
            transform.position = player.transform.position + offset;
            transform.rotation = fix;
            // Puts back the saved x, so in this mode the camera tracks the player in y and z only.
            trans.position = new Vector3(cameraX, transform.position.y, transform.position.z);
        }
        else
        {
            if (MoveToKeySceneL1.key && reCalcOffset == false)
            {
                offset = transform.position - player.transform.position;
                reCalcOffset = true;
            }
            transform.position = player.transform.position + offset;
        }
    }

    Transform trans;
    public float FOV;
    bool reCalcOffset;



    void ZoomIn()
    {
        cam.fieldOfView -= FOV;
        Debug.Log("zoom start 2");
    }
   

}
