/*
 * Backs a button that freezes the game and opens a canvas for listening to the full track. OnClick
 * zeroes the time scale, pauses the playKick object's audio and shows the canvas. PlayOrigin and
 * PlaySlow switch between the two attached clips, each stopping the other first, and ReturnToGame
 * stops both, hides the canvas and restores time and playback.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayLoop : MonoBehaviour {
    public Canvas playLoop;
    Button thisButton;
    Image buttonImage;

    AudioSource fullOrigin;
    AudioSource full90;
    AudioSource playback;

    public GameObject playKick;

	// Use this for initialization
	void Start () {
        buttonImage = GetComponentInParent<Image>();
        thisButton = GetComponentInParent<Button>();
        playback = playKick.GetComponent<AudioSource>();
        playLoop.enabled = false;

        // Component order decides the roles: the first AudioSource becomes fullOrigin and the
        // second full90.
        AudioSource[] audios = GetComponents<AudioSource>();
        fullOrigin = audios[0];
        full90 = audios[1];
    }

    public void OnClick () {

        Time.timeScale = 0;
        playback.Pause();
        playLoop.enabled = true;
        Debug.Log("playloop");
    }

    public void ReturnToGame()
    {

        fullOrigin.Stop();
        full90.Stop();
        playLoop.enabled = false;
        Time.timeScale = 1;
        playback.UnPause();
    }

    public void PlayOrigin()
    {
        full90.Stop();
        fullOrigin.Play();
    }

    public void PlaySlow()
    {
        fullOrigin.Stop();
        full90.Play();
    }
}
