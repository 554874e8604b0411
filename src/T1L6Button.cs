/*
 * Level-select button that clears the dead flag on six player managers, starts locked while
 * isFirstTime is missing or 1, unlocks when PlayerPrefs key "7" is 1, and loads scene L1Penta on
 * click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class T1L6Button : MonoBehaviour
{
    Button btn;
    public Sprite locked;
    public Sprite unlocked;

    // Start is called before the first frame update
    void Start()
    {
        PlayerManagerFast.dead = false;
        PlayerManagerForKick.dead = false;
        PlayerManagerForHH.dead = false;
        PlayerManagerForSnare.dead = false;
        PlayerManagerForBass.dead = false;
        PlayerManagerForKey.dead = false;
        btn = GetComponent<Button>();

        // Writing isFirstTime as 1 keeps this check true on later runs; if it holds another value
        // and key "7" is not 1, neither branch runs and the button keeps its editor state.
        if (PlayerPrefs.HasKey("isFirstTime") == false || PlayerPrefs.GetInt("isFirstTime") == 1)
        {
            btn.interactable = false;
            PlayerPrefs.SetInt("isFirstTime", 1);
            GetComponent<Image>().sprite = locked;
        }

        
        if (PlayerPrefs.GetInt("7") == 1)
        {


            btn.interactable = true;
            GetComponent<Image>().sprite = unlocked;

        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {

        SceneManager.LoadScene("L1Penta");

    }

}
