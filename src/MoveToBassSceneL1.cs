using UnityEngine;

/// <summary>
/// Raises a static flag when the player touches this object; the player managers poll it to switch
/// to floating movement.
/// </summary>
public class MoveToBassSceneL1 : MonoBehaviour
{
    public static bool bass;

    // Start is called before the first frame update
    void Start()
    {
        // Cleared on scene start because static values carry over from earlier loads.
        bass = false;
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            bass = true;
        }
    }

}
