using UnityEngine;

public class WallBehavior : MonoBehaviour
{
    /// <summary>
    /// Position is cached in Start so the marker appears where the wall first stood.
    /// </summary>
    private Vector3 xPos;
    /// <summary>
    /// Static, so every wall shares this flag and any Start resets it for all.
    /// </summary>
    public static bool wall;

    public GameObject X;
    private AudioSource fail;
    // Start is called before the first frame update
    void Start()
    {
        fail =GetComponentInParent<AudioSource>();
        wall = false;
        xPos = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// On a player hit, spawns a fading marker at the wall and removes the wall.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag=="Player"){
            wall =true;
            GameObject newX= Instantiate(X,xPos,X.transform.rotation);//creates a clone of X at the wall's position.
            newX.GetComponent<Animator>().SetTrigger("XVFadeOut");
            Destroy(this.transform.gameObject);//original needs to go
            Destroy(this.gameObject);
        }
        
    }
}
