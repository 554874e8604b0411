using UnityEngine;
public class ResumeKey : MonoBehaviour {

    public GameObject pauseCanvas;
    public void Onclick()
    {
        pauseCanvas.SetActive(false);
        Time.timeScale = 1;
        // The Sphere sources are static and have no null check, so each Sphere object must have
        // started in this scene.
        PlayerManagerForKey.Bass.UnPause();
        PlayerManagerForKey.Drums.UnPause();
        Sphere.SphereAudio.UnPause();
        Sphere1.SphereAudio.UnPause();
        Sphere2.SphereAudio.UnPause();
        Sphere3.SphereAudio.UnPause();
        Sphere4.SphereAudio.UnPause();

    }
    
}
