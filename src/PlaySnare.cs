/*
 * Plays the attached snare clip when a Player-tagged collider enters the trigger, and stops it on
 * any frame where one of six player managers reports death; unlike the hi-hat and kick players, it
 * also checks the bass manager. Static Pause and UnPause let menus reach the shared source.
 */
using UnityEngine;

public class PlaySnare : MonoBehaviour {

    public static AudioSource playSD;
    public static bool playLoopAtCompletion;
    
    // Use this for initialization
    void Start () {
        playSD = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		if(PlayerManagerFast.dead == true || PlayerManagerForKick.dead == true || PlayerManagerForHH.dead == true || PlayerManagerForSnare.dead == true || PlayerManagerForBass.dead == true || PlayerManagerForDrums.dead == true)
        {
            playSD.Stop();
            Debug.Log("stop");
        }
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playSD.Play();
        }
    }

    public static void Pause()
    {
        playSD.Pause();
    }

    public static void UnPause()
    {
        if (playSD != null)
        {
            playSD.UnPause();
        }
    }
}
