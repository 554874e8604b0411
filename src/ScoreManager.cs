/*
 * Shows the running score in the attached Text and, when a slider is assigned, fills it with the
 * share of notes counted by the three single-note trigger types. Score is a static field written
 * to PlayerPrefs PlayerScore on every change, so it carries into the next scene; Start reloads it
 * and zeroes the note counters.
 */
using UnityEngine;
using UnityEngine.UI;

/*The implemantation for the score and combo*/

public class ScoreManager : MonoBehaviour {
    public static int score;
    public static Text text;
    public Slider completeBar;
    public float numOfBD;

    static Animator anim;
    bool scoreTriger;

    public static float result;

    // Use this for initialization
    void Start () {
        text = GetComponent<Text>();
        score = PlayerPrefs.GetInt("PlayerScore");
        anim = GetComponent<Animator>();
        if(completeBar != null)
        {
            completeBar.value = 0;
        }
        KickTriggerForSingles.BDcounter = 0;
        HiHatTriggerForSingles.BDcounter = 0;
        SnareTriggerForSingles.BDcounter = 0;
    }
	
	// Update is called once per frame
	void Update () {
        text.text = string.Empty + score;
        if (completeBar != null)
        {
            // With 6 kick, 4 hi-hat and 5 snare counts and numOfBD 20, this gives 0.75. numOfBD is
            // a float, so the division is not integer division. PlayerManagerForSnare starts Win
            // when this reaches 1.
            result = (KickTriggerForSingles.BDcounter + HiHatTriggerForSingles.BDcounter + SnareTriggerForSingles.BDcounter) / numOfBD;
            completeBar.value = result;
        }
        
    }

    public static void AddPoints(int pointsToAdd)
    {
        score += pointsToAdd;
        PlayerPrefs.SetInt("PlayerScore", score);
    }

    public static void LosePoints(int pointsToLose)
    {
        score -= pointsToLose;
        PlayerPrefs.SetInt("PlayerScore", score);
    }
}
