using UnityEngine;

/// <summary>
/// Keeps the light off until the parent mesh is shown, then turns it on for good.
/// </summary>
public class Spotlight : MonoBehaviour
{
    private int State;
    private Light spoti;
    private MeshRenderer meshi;

    // Start is called before the first frame update
    void Start()
    {
        meshi = GetComponentInParent<MeshRenderer>();
            
        spoti = GetComponent<Light>();

        // Starts dark so the light only appears once its trigger has fired.
        spoti.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
       
        
            // Nothing here ever turns the light back off, so hiding the mesh later leaves it lit.
            if (meshi.enabled)
            {
                spoti.enabled = true;
            }
       
    }
}
