using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveToL2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void OnClick(){
        // Lives are reset in the saved settings before the load so the new level reads three.
        PlayerPrefs.SetInt("PlayerLives", 3);
        SceneManager.LoadScene("PartsL2Test");
        
    }
}
