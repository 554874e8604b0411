/*
 * Toggles the menu music and the button's on/off sprite, and saves the choice in the "menuSoundOn"
 * preference so it persists between runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteButton : MonoBehaviour
{
    public Sprite on;
    public Sprite off;
    private Button btn;
    public GameObject MenuCanvas;
    private AudioSource track;
    // Start is called before the first frame update
    void Start()
    {
        btn = GetComponent<Button>();
        track = MenuCanvas.GetComponent<AudioSource>();
        Debug.Log(PlayerPrefs.GetInt("isFirstTime2"));
        // On first launch, when "isFirstTime2" is absent or 1, sound defaults to on and the flag
        // is set to 0, so later launches keep the saved choice.
        if(!PlayerPrefs.HasKey("isFirstTime2") || (PlayerPrefs.GetInt("isFirstTime2") == 1))
        {
            btn.GetComponent<Image>().sprite = on;
            PlayerPrefs.SetInt("menuSoundOn", 1);
            PlayerPrefs.SetInt("isFirstTime2", 0);
        }
        if(PlayerPrefs.GetInt("menuSoundOn") == 1)
        {
            btn.GetComponent<Image>().sprite = on;
            track.Play();
        }
        else
        {
            // A stored value other than 0 or 1 leaves the sprite unchanged but still stops the
            // track; OnClick then does nothing.
            if(PlayerPrefs.GetInt("menuSoundOn") == 0)
            {
                btn.GetComponent<Image>().sprite = off;
            }
            track.Stop();
        }
    }

    public void OnClick()
    {
        if(PlayerPrefs.GetInt("menuSoundOn") == 1)
        {
            btn.GetComponent<Image>().sprite = off;
            PlayerPrefs.SetInt("menuSoundOn", 0);
            track.Stop();
        }
        else if(PlayerPrefs.GetInt("menuSoundOn") == 0)
        {
            btn.GetComponent<Image>().sprite = on;
            PlayerPrefs.SetInt("menuSoundOn", 1);
            track.Play();
        }
    }
}
