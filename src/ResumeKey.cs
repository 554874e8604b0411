/*
 * Resume button for key scenes: hides the pause canvas, sets the time scale back to 1, and
 * unpauses the backing tracks of both key managers and all five sphere sources.
 */
using UnityEngine;
public class ResumeKey : MonoBehaviour {

    public GameObject pauseCanvas;
    public void Onclick()
    {
        pauseCanvas.SetActive(false);
        Time.timeScale = 1;
        // Only one of the two key managers ran in this scene, so their tracks are checked.
        if(PlayerManagerForKey.Bass != null)
        {
            PlayerManagerForKey.Bass.UnPause();
        }
        if(PlayerManagerForKey.Drums != null)
        {
            PlayerManagerForKey.Drums.UnPause();
        }
        if(PlayerManagerForKeyL4.Bass != null)
        {
            PlayerManagerForKeyL4.Bass.UnPause();
        }
        if(PlayerManagerForKeyL4.Drums != null)
        {
            PlayerManagerForKeyL4.Drums.UnPause();
        }
        // These five calls have no null check, so each sphere script must have started in the
        // scene.
        Sphere.SphereAudio.UnPause();
        Sphere1.SphereAudio.UnPause();
        Sphere2.SphereAudio.UnPause();
        Sphere3.SphereAudio.UnPause();
        Sphere4.SphereAudio.UnPause();

    }
    
}
