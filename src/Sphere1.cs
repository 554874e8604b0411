using UnityEngine;

/// <summary>
/// Holds one instrument's audio in a static field so Pause and Unpause can be called without a
/// reference to the object.
/// </summary>
public class Sphere1 : MonoBehaviour
{
    /// <summary>
    /// Stays null until Start has run, so Pause or Unpause called earlier throws.
    /// </summary>
    public static AudioSource SphereAudio;

    // Start is called before the first frame update
    void Start()
    {
        SphereAudio = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Pauses this instrument only; Unpause resumes it from where it stopped.
    /// </summary>
    public static void Pause()
    {
        SphereAudio.Pause();

    }
    public static void Unpause()
    {
        SphereAudio.UnPause();
    }
}
