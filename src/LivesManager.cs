using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Keeps the lives count in a static field and shows it every frame.
/// </summary>
public class LivesManager : MonoBehaviour
{
    public static int lives;

    // Declare a Text member
    Text text;

    // store the animator
    static Animator anim;

    // This function is called when the script
    // instance starts
    void Start()
    {
        text = GetComponent<Text>();
        // Lives reset to 3 each time this object starts.
        lives = 3;

        anim = this.GetComponent<Animator>();
    }


    // Once per frame
    void Update()
    {
        text.text = string.Empty + lives;
    }

    //Method of the Static Adder Method
    public static void AddLives(int livesToAdd)
    {
        lives += livesToAdd;
    }

    //Method of the Static Subtractor Method
    public static void LoseLives(int livesToLose)
    {
        // The check is on the count before subtracting, so losing more than remain can go below
        // zero.
        if (lives > 0)
        {
            lives -= livesToLose;
        }

    }

    /// <summary>
    /// Sets lives to zero whatever the count was.
    /// </summary>
    public static void ZeroLives()
    {
        lives = 0;
    }
}
