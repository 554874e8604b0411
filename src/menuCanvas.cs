using UnityEngine;

/// <summary>
/// Keeps the menu track in step with the saved menu-sound setting every frame.
/// </summary>
public class menuCanvas : MonoBehaviour
{
    private AudioSource menuTrack;
    // Start is called before the first frame update
    void Start()
    {
        menuTrack = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // A missing key reads as 0, so the music stays stopped until the setting has been written.
        if (PlayerPrefs.GetInt("menuSoundOn") == 0)
        {
            menuTrack.Stop();
        }
        else if (PlayerPrefs.GetInt("menuSoundOn") == 1)
        {
            if (!menuTrack.isPlaying) menuTrack.Play();
        }
    }
}
