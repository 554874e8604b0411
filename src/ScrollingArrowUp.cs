using UnityEngine;

public class ScrollingArrowUp : MonoBehaviour
{
    public GameObject rect;
    SpriteRenderer sprite;
    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(rect.transform.position);
        // At exactly -25.5 neither branch runs, so the arrow keeps whatever visibility it had.
        if (rect.transform.position.y < -25.5f){
            sprite.enabled = false;
        }else if(rect.transform.position.y > -25.5f){
            sprite.enabled = true;
        }        
    }
}
