using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveToL3 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void OnClick(){
        
        // Resets the saved lives before loading so the level does not start with the count a
        // previous run left.
        PlayerPrefs.SetInt("PlayerLives", 3);
        SceneManager.LoadScene("PartsL3");
        
    }
}
