using UnityEngine;

/// <summary>
/// Plays the full track when the player enters the trigger and stops it once the player's animator
/// state is 1.
/// </summary>
public class PlayAll : MonoBehaviour
{
    public static AudioSource playAll;
    public GameObject player;
    private Animator anim;
    private int State;
    // Start is called before the first frame update
    void Start()
    {
        // Stored in a static, so only the most recently started instance can be reached through
        // it.
        playAll = GetComponent<AudioSource>();
        anim = player.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        State = anim.GetInteger("State");
        
        // State 1 is the value the player managers set on death.
        if(State == 1)
        {
            playAll.Stop();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playAll.Play();
            Debug.Log(Time.time);
        }
    }
}
