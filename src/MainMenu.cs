/*
 * The click handler clears the shared static flags, counters and scores left from a play session,
 * then reloads the MainMenu scene so the next run starts from defaults.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void OnClick()
    {
        // These statics outlive scene loads, so without this reset a death or completion flag
        // would carry into the next level.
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
        ZoomTrigger.zoom = false;
        SceneManager.LoadScene("MainMenu");
    }
}
