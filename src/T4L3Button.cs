using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Level button gated by completion flag "20"; loads L4Key on click.
/// </summary>
public class T4L3Button : MonoBehaviour
{
    private Button btn;//the button on this object
    public Sprite locked;
    public Sprite unlocked;
    // Start is called before the first frame update
    void Start()
    {
        PlayerManagerFast.dead = false;//resets the dead animation
        PlayerManagerForKick.dead = false;
        PlayerManagerForHH.dead = false;
        PlayerManagerForSnare.dead = false;
        PlayerManagerForBass.dead = false;
        PlayerManagerForKey.dead = false;
        //the following lines disable the button / locks the button
        btn = GetComponent<Button>();//assigns the class variable i.e., btn
        // Shares the "isFirstTime" key with the other level buttons, so writing 1 here affects
        // their checks as well.
        if (!PlayerPrefs.HasKey("isFirstTime") || PlayerPrefs.GetInt("isFirstTime") == 1)//this would run the first time the Scene is played
        {
            btn.interactable = false; //....disables the buutton
            btn.GetComponent<Image>().sprite = locked;//also put it in a locked position!
            PlayerPrefs.SetInt("isFirstTime", 1);//sets the ispreference of the scene to true indefinetly, until i change it to false

        }
        //unlocks the button once the previous level has been completed
        if (PlayerPrefs.GetInt("20") == 1)//checks the completion flag stored in PlayerPrefs
        {
            btn.interactable = true;// ...enables the button
            btn.GetComponent<Image>().sprite = unlocked;
        }


    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        SceneManager.LoadScene("L4Key");//loads the L4Key scene
    }
}
