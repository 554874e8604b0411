/*
 * Resume button that hides the pause canvas, restores time scale 1, and unpauses the drum-part
 * players, the fast manager's bass and drum tracks and all five sphere sources.
 */
using UnityEngine;
public class ResumePenta : MonoBehaviour {

    public GameObject pauseCanvas;
    public void Onclick()
    {
        pauseCanvas.SetActive(false);
        Time.timeScale = 1;

        PlayKick.UnPause();
        PlayHH.UnPause();
        PlaySnare.UnPause();
        // These reach the sources directly, with no null check, so PlayerManagerFast and every
        // sphere must have started.
        PlayerManagerFast.Bass.UnPause();
        PlayerManagerFast.Drums.UnPause();
        Sphere.SphereAudio.UnPause();
        Sphere1.SphereAudio.UnPause();
        Sphere2.SphereAudio.UnPause();
        Sphere3.SphereAudio.UnPause();
        Sphere4.SphereAudio.UnPause();

    }
    
}
