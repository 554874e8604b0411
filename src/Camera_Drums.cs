using UnityEngine;

/// <summary>
/// Keeps the camera's starting rotation so that following a rotating parent never turns the view.
/// </summary>
public class Camera_Drums : MonoBehaviour
{
    private Quaternion fix;
    // Start is called before the first frame update
    void Start()
    {
        //fix the quaternions to the starting point so the camera is always in the right direction when following the player
        fix = transform.rotation;
    }
    private void LateUpdate()
    {
        // Runs in LateUpdate so it overrides any rotation applied earlier in the frame.
        transform.rotation = fix;
    }
}
