using UnityEngine;

/// <summary>
/// Fires the parent animator's "HHTrigger" when the player touches this collider.
/// </summary>
public class HHTrigger : MonoBehaviour
{
    private Animator anim;
    bool hhTrigger;

    // Start is called before the first frame update
    void Start()
    {
        hhTrigger = false;
        anim = GetComponentInParent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        // Only objects tagged "Player" set off the animation.
        if (other.gameObject.tag == "Player")
        {
            hhTrigger = true;
            anim.SetTrigger("HHTrigger");
        }
    }

}
