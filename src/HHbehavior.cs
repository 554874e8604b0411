using UnityEngine;

/// <summary>
/// Records its own position, and a point 1.5 above it, when it starts.
/// </summary>
public class HHbehavior : MonoBehaviour
{
    private Vector3 vPos;
    bool fail;
    public GameObject V;
    public GameObject X;
    Vector3 desiredPosition;
    private Animator animX;
    private Animator animV;
    // Start is called before the first frame update
    void Start()
    {
        fail = false;
        vPos = transform.position;
        vPos.y = transform.position.y + 1.5f;
        desiredPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnTriggerEnter(Collider other)
    {
    }

    /// <summary>
    /// Removes the whole hi-hat object when called.
    /// </summary>
    void DestroyHH()
    {
        Destroy(transform.gameObject);
    }
}
