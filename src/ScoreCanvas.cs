using UnityEngine;

public class ScoreCanvas : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Keeps this canvas alive across scene loads so the score display survives a level change.
        DontDestroyOnLoad(this.gameObject);
	}
}
