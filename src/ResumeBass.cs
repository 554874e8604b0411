/*
 * Resume button that hides the pause canvas, restores time scale 1 and unpauses only the snare
 * track.
 */
using UnityEngine;
public class ResumeBass : MonoBehaviour {

    public GameObject pauseCanvas;
    public void Onclick()
    {
        pauseCanvas.SetActive(false);
        Time.timeScale = 1;

        PlaySnare.UnPause();
    }
    
}
