/*
 * Plays one of two AudioSources on this object when it enters the trigger of an object with one of
 * two exact names. It stops both sources on any frame when the parent Animator's State integer is
 * 1.
 */
using UnityEngine;

public class DrumPlayback : MonoBehaviour
{

    AudioSource drumPlayback;
    AudioSource drumPlaybackCut;

    private Animator anim;

    int state;
    // Start is called before the first frame update
    void Start()
    {
        AudioSource[] audios = GetComponents<AudioSource>();
        // At least two AudioSources are needed here: index 0 answers BassDrum_Skin2 and index 1
        // answers BassDrum_Skin2 (6).
        drumPlayback = audios[0];
        drumPlaybackCut = audios[1];
        anim = GetComponentInParent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        state = anim.GetInteger("State");
        if(state == 1)
        {
            drumPlayback.Stop();
            drumPlaybackCut.Stop();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "BassDrum_Skin2")
        {
            drumPlayback.Play();
        }

        if (other.gameObject.name == "BassDrum_Skin2 (6)")
        {
            drumPlaybackCut.Play();
        }


    }
}
