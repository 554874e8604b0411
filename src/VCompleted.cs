using UnityEngine;

public class VCompleted : MonoBehaviour
{
    private AudioSource playNote;
    // Start is called before the first frame update
    void Start()
    {
        playNote =GetComponent<AudioSource>();
    }

    /// <summary>
    /// Only objects tagged "Player" play the note.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag=="Player"){
            playNote.Play();
        }
        
    }
}
