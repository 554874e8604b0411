using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the running score in a static field and stores it under the "Acumm" key after every
/// change.
/// </summary>
public class CompletedScore : MonoBehaviour
{

    public static int Acumm;
    public static Text text;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        // The score resets to zero each time this object starts.
        Acumm = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the "PlayerScore" value, not Acumm, so points added here appear only once that key
        // is written.
        text.text = string.Empty + PlayerPrefs.GetInt("PlayerScore");
    }


    //Method of the Static Adder Method
    public static void AddPoints(int pointsToAdd)
    {
        //Accumulated Score of Points
        Acumm += pointsToAdd;
        //Save the Score of Points for future Use
        PlayerPrefs.SetInt("Acumm", Acumm);
    }

    
    public static void LosePoints(int pointsToLose)
    {
        // There is no floor, so the score can go below zero.
        Acumm -= pointsToLose;
        PlayerPrefs.SetInt("Acumm", Acumm);

    }

    //Method of the Static Adder Method
    public static void AddPoint()
    {
        //Accumulated Score of Points
        Acumm += 1;
        //Save the Score of Points for future Use
        PlayerPrefs.SetInt("Acumm", Acumm);
    }


}
