/*
 * Pause-menu button that does the same session reset as the main menu button and also undoes the
 * pause: it restores normal time and resumes the paused audio sources around loading the MainMenu
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuPause : MonoBehaviour
{
    public void OnClick()
    {
        AdPlacementBanner.fail = false;
        ScoreManager.result = 0;
        CompletedScore.Acumm = 0;
        PlayerManagerFast.dead = false;
        PlayerManagerForKick.dead = false;
        PlayerManagerForHH.dead = false;
        PlayerManagerForSnare.dead = false;
        PlayerManagerForBass.dead = false;
        PlayerManagerForKey.dead = false;
        PlayerManagerForDrums.dead = false;
        Debug.Log(PlayerManagerForKick.dead);
        SnareTriggerForSingles.BDcounter = 0;
        KickTriggerForSingles.BDcounter = 0;
        HiHatTriggerForSingles.BDcounter = 0;
        PlayLoopAtCompletion.playLoopAtCompletion = false;
        MoveToBassSceneL1.bass = false;
        MoveToKeySceneL1.key = false;
        // Pausing sets timeScale to 0, which is global and survives scene changes, so without this
        // line the menu would load frozen.
        Time.timeScale = 1;
        ZoomTrigger.zoom = false;
        SceneManager.LoadScene("MainMenu");
        // LoadScene completes at the end of the frame, so these sources are still alive here when
        // they are resumed.
        PlayKick.UnPause();
        PlayHH.UnPause();
        PlaySnare.UnPause();
        // Each static source is checked for null before it is resumed, so any that were never
        // assigned are skipped.
        if(PlayerManagerFast.Bass != null)
        {
            PlayerManagerFast.Bass.UnPause();
        }
        if(PlayerManagerFast.Drums != null)
        {
            PlayerManagerFast.Drums.UnPause();
        }
        if(Sphere.SphereAudio != null)
        {
            Sphere.SphereAudio.UnPause();
        }
        if(Sphere1.SphereAudio != null)
        {
            Sphere1.SphereAudio.UnPause();
        }
        if (Sphere2.SphereAudio != null)
        {
            Sphere2.SphereAudio.UnPause();
        }
        if (Sphere3.SphereAudio != null)
        {
            Sphere3.SphereAudio.UnPause();
        }
        if(Sphere4.SphereAudio != null)
        {
            Sphere4.SphereAudio.UnPause();
        }
    }
}
