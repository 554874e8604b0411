using UnityEngine;


public class QuitCanvas : MonoBehaviour {
    public GameObject quitCanvas;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the quit dialog on every frame Escape is held; it does not pause time.
		if(Input.GetKey(KeyCode.Escape))
        {
            quitCanvas.SetActive(true);
        }
	}

    public void Quit()
    {
        Application.Quit();
    }

    public void Resume()
    {
        quitCanvas.SetActive(false);
    }

}
