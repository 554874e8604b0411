using UnityEngine;

/// <summary>
/// Holds one instrument's audio in a static field so Pause and Unpause can be called without a
/// reference to the object.
/// </summary>
public class Sphere3 : MonoBehaviour
{
    /// <summary>
    /// Stays null until Start has run; if two objects carry this script, the last to start wins.
    /// </summary>
    public static AudioSource SphereAudio;

    // Start is called before the first frame update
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
