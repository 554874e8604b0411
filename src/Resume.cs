/*
 * Pause-menu resume button: hides the canvas, restores time scale 1 and unpauses the hi-hat track.
 */
using UnityEngine;
public class Resume : MonoBehaviour {

    public GameObject pauseCanvas;
    public void Onclick()
    {
        pauseCanvas.SetActive(false);
        Time.timeScale = 1;

        PlayHH.UnPause();
    }
    
}
