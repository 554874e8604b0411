/*
 * Keeps a shared life count that is shown as text on this object. The static AddLives, LoseLives
 * and ZeroLives methods change the count, AddLives also fires the "ScaleGreen" animation, and
 * Update redraws the text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesManagerBass : MonoBehaviour
{
    public static int lives;
    private Text text;
    private static Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        // Start resets the static count to 1, because static fields keep their value across scene
        // loads.
        lives = 1;
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        text.text = string.Empty + lives;
    }

    public static void AddLives(int livesToAdd)
    {
        lives = lives + livesToAdd;
        
        anim.SetTrigger("ScaleGreen");
    }

    public static void LoseLives(int livesToLose)
    {
        if (lives > 0)
        {
            lives = lives - livesToLose;
            
        }
    }

    public static void ZeroLives()
    {
        lives = 0;
    }
}
