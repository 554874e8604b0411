/*
 * Resume button that hides the pause canvas, restores time scale 1 and unpauses the kick, hi-hat
 * and snare tracks; each UnPause skips a source that is unset.
 */
using UnityEngine;
public class ResumeDrums : MonoBehaviour {

    public GameObject pauseCanvas;
    public void Onclick()
    {
        pauseCanvas.SetActive(false);
        Time.timeScale = 1;

        PlayKick.UnPause();
        PlayHH.UnPause();
        PlaySnare.UnPause();
    }
    
}
