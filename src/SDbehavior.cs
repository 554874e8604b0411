/*
 * Removes its own object 40 s after Start through a delayed DestroySD call. Invoke runs on scaled
 * time, so time spent paused extends that lifetime.
 */
using UnityEngine;

public class SDbehavior : MonoBehaviour {

    bool fail;
    Vector3 vPos;
    Vector3 xPos;
    public GameObject V;
    public GameObject X;
    
	// Use this for initialization
	void Start () {
        fail = false;
        // Mark position is the object's position raised 1.2 on y, and xPos starts equal to it.
        vPos = transform.position;
        vPos.y = transform.position.y + 1.2f;
        xPos = vPos;
        Invoke("DestroySD", 40f);
        
    }
	
	// Update is called once per frame
	void Update () {
		
        
	}

    private void OnTriggerEnter(Collider other)
    {
        
    }
    

    private void DestroySD()
    {
        Destroy(transform.gameObject);
    }
}
