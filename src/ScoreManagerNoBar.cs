/*
 * Keeps the same PlayerPrefs-backed static score and text display as ScoreManager, without a
 * completion bar. Each change plays a feedback animation: ScaleGreen on a gain, Scale on a loss.
 */
using UnityEngine;
using UnityEngine.UI;

/*The implemantation for the score and combo*/

public class ScoreManagerNoBar : MonoBehaviour {
    public static int score;
    public static Text text;

    static Animator anim;
    bool scoreTriger;

    
    // Use this for initialization
    void Start () {
        text = GetComponent<Text>();
        score = PlayerPrefs.GetInt("PlayerScore");
        anim = GetComponent<Animator>();

        KickTriggerForSingles.BDcounter = 0;
        HiHatTriggerForSingles.BDcounter = 0;
        SnareTriggerForSingles.BDcounter = 0;
    }
	
	// Update is called once per frame
	void Update () {
        text.text = string.Empty + score;
        
    }

    /// <summary>
    /// Static, but it drives the animator of whichever instance started last, so at least one
    /// instance must have run Start before points change.
    /// </summary>
    public static void AddPoints(int pointsToAdd)
    {
        score += pointsToAdd;
        anim.ResetTrigger("ScaleGreen");
        anim.SetTrigger("ScaleGreen");
        
        PlayerPrefs.SetInt("PlayerScore", score);
    }

    public static void LosePoints(int pointsToLose)
    {
        
        score -= pointsToLose;
        anim.SetTrigger("Scale");
        
        PlayerPrefs.SetInt("PlayerScore", score);
    }
}
