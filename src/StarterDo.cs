/*
 * Hides the parent's mesh and collider until the player enters this trigger, then sets the audio
 * volume to 0.85, shows the mesh, turns the collider back on and adds 10 points.
 */
using UnityEngine;


public class StarterDo : MonoBehaviour
{
    AudioSource key;
    MeshRenderer mesh_SP;

    // Start is called before the first frame update
    void Start()
    {
        key = GetComponentInParent<AudioSource>();
        mesh_SP = GetComponentInParent<MeshRenderer>();
        gameObject.transform.parent.GetComponent<Collider>().enabled = false;
        mesh_SP.enabled = false;
    }

    private void Update()
    {
        

    }

    private void OnTriggerEnter(Collider other)
    {

       
        // Once the volume is 0.85, this check fails on every later entry, so the points are added
        // only once; a volume already at 1 also blocks it.
        if (key.volume != 1 && key.volume != 0.85f && other.gameObject.tag == "Player")
        {
            key.volume = 0.85f;
            mesh_SP.enabled = true;
            gameObject.transform.parent.GetComponent<Collider>().enabled = true;
            Debug.Log("Boxenable");
            CompletedScore.AddPoints(10);
        }
    }
}
