using UnityEngine;

/// <summary>
/// The static flag is shared by every instance and reset to false by each Start.
/// </summary>
public class ZoomTrigger : MonoBehaviour
{
    public static bool zoom;
   
    
    // Start is called before the first frame update
    void Start()
    {
        zoom = false;//starts without zoom
        
    }
    // Update is called once per frame
    void Update()
    {
       
    }
    /// <summary>
    /// Only the "Player" tag starts the zoom; nothing here ever sets it back.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag =="Player"){
            zoom=true;//starts the zoom
            Debug.Log("start zoom");
        }
        
    }
}
