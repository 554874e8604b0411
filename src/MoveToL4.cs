using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveToL4 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void OnClick(){
        // Lives are written before the scene change so the next level starts with three.
        PlayerPrefs.SetInt("PlayerLives", 3);
        SceneManager.LoadScene("L4Parts");
        
    }
}
