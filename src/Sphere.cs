/*
 * Puts its object's AudioSource in a static field at Start, so pause and resume code can reach it
 * without a reference.
 */
using UnityEngine;

public class Sphere : MonoBehaviour {

    public static AudioSource SphereAudio;
    

    // Use this for initialization
    void Start()
    {
        SphereAudio = GetComponent<AudioSource>();
    }

    public static void Pause()
    {
        SphereAudio.Pause();
    }

    public static void Unpause()
    {
        SphereAudio.UnPause();
    }
}
