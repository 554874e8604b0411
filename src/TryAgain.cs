using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Full retry: clears the fail flag, the score, dead flags and note counters, sets three drum lives
/// and one bass life, then reloads the current scene.
/// </summary>
public class TryAgain : MonoBehaviour
{
    public void OnClick()
    {
        AdPlacementBanner.fail = false;
        // Both the stored and the static score are zeroed so neither brings the old value into the
        // retry.
        PlayerPrefs.SetInt("Acumm", 0);
        CompletedScore.Acumm = 0;
        Debug.Log(PlayerPrefs.GetInt("Acumm"));
        PlayerManagerFast.dead = false;//resets the dead animation
        PlayerManagerForKick.dead = false;//resets the dead animation
        PlayerManagerForHH.dead = false;//resets the dead animation
        PlayerManagerForSnare.dead= false;
        PlayerManagerForBass.dead = false;
        PlayerManagerForDrums.dead = false;
        Debug.Log(PlayerManagerForKick.dead);
        // The counters are static and survive the reload, so they must be cleared before it.
        SnareTriggerForSingles.BDcounter = 0;//rests the snare counter to 0 go the next lvl can work.
        KickTriggerForSingles.BDcounter = 0;//rests the kick counter to 0 go the next lvl can work.
        HiHatTriggerForSingles.BDcounter = 0;//rests the hi-hat counter to 0 go the next lvl can work.
        PlayLoopAtCompletion.playLoopAtCompletion = false;
        LivesManager.lives = 3;
        LivesManagerBass.lives = 1;
        // LoadScene takes effect later in the frame, so the two assignments below still run.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        MoveToKeySceneL1.key = false;
        MoveToBassSceneL1.bass = false;
    }

}
