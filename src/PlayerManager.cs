/*
 * Drives the player in a rhythm level. The player scrolls right on its own until a start trigger,
 * arrow keys raise kick and punch animation triggers, and in the key section the player switches
 * to physics-driven left and right walking. Collisions and triggers with drum-tagged, SP-tagged,
 * wall and coin objects change lives and score through LivesManager and ScoreManager, play sounds
 * and show the end canvases. The Animator's "State" integer is both written here and read back
 * every frame; 1 is the value the death branches set, and it stops movement and input.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    private Animator anim;
    private Animator camAnim;
    private Rigidbody rb;
    private AudioSource die;
    private AudioSource HHPlayback;
    private AudioSource SnarePlayback;

    public float speedX;
    public float speedXKey;
    public float jumpSpeedY;

    private bool facingRight;
    private bool kicking;
    private bool punching;
    private bool rolling;
    private float speed;
    private int state;

    private bool start;

    public GameObject mySecondCanvas;

    private bool win;
    public static float fallPosX;
    private AudioSource audioPlayK;
    public static bool triggerAwake;
    private Vector3 desiredPosition;
    private BoxCollider vert;
    private BoxCollider hori;
    /// <summary>
    /// kick and punch are static flags that stay true from a key press until that key is released.
    /// </summary>
    public static bool kick;
    public static bool punch;
    public static bool high;

    private bool kickAndHH;
    private bool punchAndHH;

    private AudioSource Bass;
    private AudioSource Drums;

    public GameObject nextCanvas;

    // Start is called before the first frame update
    void Start()
    {
        win = false;
        
        kickAndHH = false;
        punchAndHH = false;
        start = false;
        triggerAwake = false;
        kick = false;
        punch = false;
        high = false;
        // The auto-scroll target starts at the spawn position and is pushed ahead every frame in
        // Update.
        desiredPosition = transform.position;
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        // Needs scene objects named PlayKick, PlayHH and PlaySnare that have audio sources; their
        // playback is stopped on a fatal hit.
        audioPlayK = GameObject.Find("PlayKick").GetComponent<AudioSource>();
        HHPlayback = GameObject.Find("PlayHH").GetComponent<AudioSource>();
        SnarePlayback = GameObject.Find("PlaySnare").GetComponent<AudioSource>();
        
        state = 0;
        // Relies on component order: the first BoxCollider is the horizontal one and the second is
        // the vertical one; the audio sources are, in order, the death sound, drums and bass.
        BoxCollider[] colliders = GetComponents<BoxCollider>();
        hori = colliders[0];
        vert = colliders[1];
        AudioSource[] audios = GetComponents<AudioSource>();
        die = audios[0];
        Drums = audios[1];
        Bass = audios[2];
    }

    // Update is called once per frame
    void Update()
    {
        state = anim.GetInteger("State");
        if (state != 1 && start == false)
        {
            // The target moves 50 units per second, but MoveTowards caps each step at 2.17 units
            // per second, so the player moves at 2.17 u/s. At 60 fps the target advances about
            // 0.83 per frame and the player about 0.036.
            desiredPosition = desiredPosition + (Vector3.right * 50 * Time.deltaTime);
            transform.position = Vector3.MoveTowards(transform.position, desiredPosition, 2.17f * Time.deltaTime);
        }
        // Death here reads the saved "PlayerLives" preference, not LivesManager.lives, and this
        // branch reruns every frame while that value is zero or less.
        if(PlayerPrefs.GetInt("PlayerLives") <= 0)
        {
            speed = 0;
            anim.SetInteger("State", 1);
            mySecondCanvas.SetActive(true);
            Debug.Log("Dead");
        }
        // In the bass section gravity is off and only the horizontal collider is active.
        if(MoveToBassSceneL1.bass == true)
        {
            rb.useGravity = false;
            vert.enabled = false;
            hori.enabled = true;
        }
        if(MoveToKeySceneL1.key == true)
        {
            rb.useGravity = true;
            // Scheduled on every frame while key is true, so the collider swap lands about a
            // second after the key section starts and keeps being reapplied.
            Invoke("SwitchBoxForKey", 1);
            state = anim.GetInteger("State");
            MovePlayer(speed);
            if(triggerAwake == true)
            {
                if (Input.GetKeyDown(KeyCode.RightArrow) && win == false)
                {
                    
                    speed = speedXKey;
                    Flip();
                    anim.SetInteger("State", 0);

                }
                if (Input.GetKeyUp(KeyCode.RightArrow))
                {
                    
                    
                    speed = 0;
                    // Releasing an arrow stops horizontal motion and sets State 10, the same idle
                    // value the Awake trigger sets.
                    anim.SetInteger("State", 10);
                }
                if (Input.GetKeyDown(KeyCode.LeftArrow) && win == false)
                {
                    
                    speed = -speedXKey;
                    Flip();
                    anim.SetInteger("State", 0);

                }
                if (Input.GetKeyUp(KeyCode.LeftArrow))
                {
                    
                    speed = 0;
                    anim.SetInteger("State", 10);
                }
            }
        }
        else if (MoveToBassSceneL1.bass == false && state != 1)
        {

            // Reached only outside the key section, with bass false and State not 1: the down
            // arrow kicks and the right arrow punches.
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                Kick();

            }
            if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                StopKick();
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                Punch();

            }
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                StopPunch();
            }
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        // A solid collision with a drum-tagged object is fatal: it sets State 1, plays the death
        // sound, stops the three playback tracks and shows the loss canvas.
        if (other.gameObject.tag == "BassDrum" || other.gameObject.tag == "Snare" || other.gameObject.tag == "HiHat")
        {
            speed = 0;
            anim.SetInteger("State", 1);
            die.Play();
            HHPlayback.Stop(); SnarePlayback.Stop(); audioPlayK.Stop();
            mySecondCanvas.SetActive(true);
            
        }
        if (other.gameObject.tag == "SP")
        {
            LivesManager.LoseLives(1);
            ScoreManager.LosePoints(50);
            anim.SetTrigger("HurtTrigger");
            // Clears queued attack triggers so a pending kick or punch does not play after the
            // hurt animation.
            anim.ResetTrigger("HighTrigger");
            anim.ResetTrigger("PunchTrigger");
            anim.ResetTrigger("Punch&HH");
            anim.ResetTrigger("KickTrigger");
            anim.ResetTrigger("Kick&HH");
            
        }

        if (other.gameObject.name == "coin" || other.gameObject.name == "coin (1)")
        {
            // The coin reward scales with the remaining lives, so 3 lives give 300 points; win
            // then blocks any further movement.
            ScoreManager.AddPoints(LivesManager.lives * 100);
            anim.SetInteger("State", 7);
            nextCanvas.SetActive(true);
            speed = 0;
            win = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Passing through a drum-tagged trigger, rather than hitting it as a solid, costs one life
        // and 30 points and plays the hurt animation.
        if(other.gameObject.tag == "BassDrum" || other.gameObject.tag == "Snare" || other.gameObject.tag == "HiHat")
        {
            LivesManager.LoseLives(1);
            ScoreManager.LosePoints(30);
            Hurt();
        }
        if(other.gameObject.name == "StartTrigger")
        {
            anim.SetInteger("State", 20);
            start = true;
            fallPosX = transform.position.x;
        }
        if(other.gameObject.tag == "Wall")
        {
            LivesManager.LoseLives(1);
            ScoreManager.LosePoints(40);
        }
        if (other.gameObject.tag == "Awake")
        {
            triggerAwake = true;
            Bass.Play();
            Drums.Play();
            anim.SetInteger("State", 10);
        }
    }

    public void Kick()
    {
        kick = true;
        anim.SetTrigger("Kick&HH");
        
    }

    public void Punch()
    {
        punch = true;
        anim.SetTrigger("Punch&HH");
        
    }

    public void Hurt()
    {
        anim.SetTrigger("HurtTrigger");
        anim.ResetTrigger("Punch&HH");
        anim.ResetTrigger("Kick&HH");
    }

    private void MovePlayer(float playerSpeed)
    {
        if(win == false && state != 1)
        {
            rb.velocity = (new Vector3(playerSpeed, rb.velocity.y, 0f));
        }
        
        
    }

    /// <summary>
    /// facingRight starts false, so the first rightward move turns the player to 87 degrees; a
    /// leftward move turns it to 253 degrees only after it has faced right.
    /// </summary>
    private void Flip()
    {
        if (speed < 0 && facingRight == true)
        {
            facingRight = !facingRight;
            transform.localRotation = Quaternion.Euler(0, 253f, 0f);
        }
        if (speed > 0 && facingRight == false)
        {
            facingRight = !facingRight;
            transform.localRotation = Quaternion.Euler(0, 87f, 0f);
        }
    }
    /// <summary>
    /// Does the same as the right-arrow branch in Update, for on-screen buttons; it does nothing
    /// before the Awake trigger or after a win.
    /// </summary>
    public void MoveRight()
    {
        if (triggerAwake == true && win == false)
        {

            speed = speedXKey;
            Flip();
            anim.SetInteger("State", 0);

        }
    }
    public void MoveLeft()
    {
        if (triggerAwake == true && win == false)
        {

            speed = -speedXKey;
            Flip();
            anim.SetInteger("State", 0);

        }
    }
    public void Stop()
    {
        speed = 0;
        anim.SetInteger("State", 10);
    }
    public void StopKick()
    {
        kick = false;
    }
    public void StopPunch()
    {
        punch = false;
    }

    private void SwitchBoxForKey()
    {
        vert.enabled = true;
        hori.enabled = false;
    }
}
