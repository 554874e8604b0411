using UnityEngine;

public class ScrollongArrow : MonoBehaviour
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
        // Hidden above world y 19.8; at exactly 19.8 the arrow keeps its previous state.
        if (rect.transform.position.y>19.8f){
            sprite.enabled = false;
        }else if(rect.transform.position.y<19.8f){
            sprite.enabled = true;
        }
    }
}
