using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Level button gated by completion flag "19"; unlike its siblings it locks directly in an else
/// branch without touching "isFirstTime".
/// </summary>
public class T4L2Button : MonoBehaviour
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
        btn = GetComponent<Button>();//assigns the class variable i.e., btn
        //unlocks the button once the previous level has been completed
        if (PlayerPrefs.GetInt("19") == 1)//checks the completion flag stored in PlayerPrefs
        {
            btn.interactable = true;// ...enables the button
            btn.GetComponent<Image>().sprite = unlocked;
        }else
        {
            //the level is not completed yet, so the button stays locked
            btn.interactable = false; //....disables the buutton
            btn.GetComponent<Image>().sprite = locked;
            // Only the locked state resizes and resets rotation, so the unlocked look keeps
            // whatever the scene set.
            btn.image.rectTransform.sizeDelta= new Vector2(160,30);
            btn.transform.rotation=Quaternion.identity;

        }

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        SceneManager.LoadScene("L4Bass");//loads the L4Bass scene
    }
}
