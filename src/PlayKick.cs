/*
 * Plays the attached kick clip when a Player-tagged collider enters the trigger, and stops it on
 * every frame where any of five player managers has its dead flag set. Pause and UnPause are
 * static, so menus work on the shared source directly.
 */
using UnityEngine;

public class PlayKick : MonoBehaviour {

    public static AudioSource playKick;
    public static bool playLoopAtCompletion;

	// Use this for initialization
	void Start () {
        playLoopAtCompletion = false;
        playKick = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayerManagerFast.dead == true || PlayerManagerForDrums.dead == true || PlayerManagerForKick.dead == true || PlayerManagerForHH.dead == true || PlayerManagerForSnare.dead == true)
        {
            playKick.Stop();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playKick.Play();
            Debug.Log("Play Kick");
        }
    }

    public static void Pause()
    {
        playKick.Pause();
        Debug.Log("Pause Kick");
    }

    public static void UnPause()
    {
        // Skipped when no kick player has started in the scene, so resume buttons can call this in
        // any scene.
        if (playKick != null)
        {
            playKick.UnPause();
        }
    }
}
