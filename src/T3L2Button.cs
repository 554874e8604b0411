/*
 * Level-select button that clears the dead flag on six player managers and unlocks itself when
 * PlayerPrefs key "15" is 1, loading scene L3Bass on click; otherwise it stays locked with a
 * resized image and reset rotation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class T3L2Button : MonoBehaviour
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


        // GetInt yields 0 for a missing key, so a fresh save shows this button locked.
        if (PlayerPrefs.GetInt("15") == 1)
        {


            btn.interactable = true;
            GetComponent<Image>().sprite = unlocked;

        }
        else
        {

            // A locked button cannot be clicked, so OnClick never loads the scene.
            btn.interactable = false;
            GetComponent<Image>().sprite = locked;
            btn.image.rectTransform.sizeDelta = new Vector2(160, 30);
            gameObject.transform.rotation = Quaternion.identity;
        }
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void OnClick()
    {
    
        SceneManager.LoadScene("L3Bass");

    }

}
