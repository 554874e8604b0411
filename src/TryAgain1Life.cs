using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Lighter retry for one-life levels: keeps the score and lives managers apart from the bass life
/// count.
/// </summary>
public class TryAgain1Life : MonoBehaviour
{
    public void OnClick()
    {
        AdPlacementBanner.fail = false;
        PlayerManagerFast.dead = false;//resets the dead animation
        PlayerManagerForKick.dead = false;//resets the dead animation
        PlayerManagerForHH.dead = false;//resets the dead animation
        PlayerManagerForSnare.dead = false;
        PlayerManagerForBass.dead = false;
        PlayerManagerForDrums.dead = false;
        Debug.Log(PlayerManagerForBass.dead);
        SnareTriggerForSingles.BDcounter = 0;//rests the snare counter to 0 go the next lvl can work.
        KickTriggerForSingles.BDcounter = 0;//rests the kick counter to 0 go the next lvl can work.
        HiHatTriggerForSingles.BDcounter = 0;//rests the hi-hat counter to 0 go the next lvl can work.
        // Only the bass lives are reset here; LivesManager.lives is left unchanged.
        LivesManagerBass.lives = 1;
        // The scene reload happens after this frame, so the flags below still get cleared.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        MoveToKeySceneL1.key = false;
        MoveToBassSceneL1.bass = false;
    }

}
