using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Sends any scene holding this component straight on to the main menu as soon as it
        // starts.
        SceneManager.LoadScene("MainMenu");
    }
}
