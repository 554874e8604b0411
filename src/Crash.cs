using UnityEngine;

/// <summary>
/// Plays a crash and a snare together when the object named "PunchTrigger" enters.
/// </summary>
public class Crash : MonoBehaviour
{
    AudioSource crash;
    AudioSource snare;

    // Start is called before the first frame update
    void Start()
    {
        // Kept across scene loads, so its sounds can carry on after a scene change.
        DontDestroyOnLoad(gameObject);
        AudioSource[] audios = GetComponents<AudioSource>();
        // The order of the AudioSource components sets which sound is the crash and which is the
        // snare.
        crash = audios[0];
        snare = audios[1];

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PunchTrigger")
        {
            crash.Play();
            snare.Play();
        }
    }
}
