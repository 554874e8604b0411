/*
 * Plays its attached clip when a Player-tagged collider enters the trigger, and raises the static
 * flag that PlayerManagerForSnare reads to stop the auto-run and hold animator state 7.
 */
using UnityEngine;

public class PlayLoopAtCompletion : MonoBehaviour {

    public static AudioSource playKick;
    public static bool playLoopAtCompletion;

    // Use this for initialization
    void Start()
    {
        playLoopAtCompletion = false;
        playKick = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playKick.Play();
            playLoopAtCompletion = true;
        }

    }
}
