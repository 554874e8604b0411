using UnityEngine;

/// <summary>
/// Raises the flag that puts the player managers into left and right walking.
/// </summary>
public class MoveToKeySceneL1 : MonoBehaviour
{
    public static bool key;
    // Start is called before the first frame update
    void Start()
    {
        key = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Clears the bass flag first, because the player managers check the bass flag before the key
    /// flag.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            MoveToBassSceneL1.bass = false;
            key = true;
        }
    }
}
