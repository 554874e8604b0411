/*
 * Plays the attached hi-hat clip when a Player-tagged collider enters this trigger, and stops it
 * on any frame where one of the listed player managers reports death. The source sits in a static
 * field, so pause and resume screens can reach it without a reference.
 */
using UnityEngine;

public class PlayHH : MonoBehaviour {

    public static AudioSource playHH;

    // Use this for initialization
    void Start () {
        playHH = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerManagerFast.dead == true || PlayerManagerForKick.dead == true || PlayerManagerForHH.dead == true || PlayerManagerForSnare.dead == true || PlayerManagerForDrums.dead == true)
        {
            playHH.Stop();
            Debug.Log("stop");
        }
	}

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            playHH.Play();
            Debug.Log("playHH");
        }

    }

    public static void Pause()
    {
        playHH.Pause();
    }

    public static void UnPause()
    {
        // The null check lets resume screens call this in a scene where no hi-hat player has
        // started and the static source is still unset.
        if(playHH != null)
        {
            playHH.UnPause();
        }
    }
}
