/*
 * Runs the player in a timed rhythm level. The player scrolls right on its own, arrow presses
 * raise debounced kick and punch triggers, and each drum-tagged trigger the player passes through
 * is queued and judged 0.02 seconds later as a miss, unless the object was destroyed or a hit flag
 * is set. Misses and obstacles cost lives through LivesManager, and reaching zero lives shows the
 * loss canvas once. A coin or the loop-completion flag leads to a win that unlocks the next scene,
 * and the Win coroutine counts saved points into "PlayerScore". Escape pauses the game and all
 * music sources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerManagerFast : MonoBehaviour
{
    public static int add;
    int i;
    public GameObject pauseMenu;
    Vector3 xPos;
    public GameObject X;
    private GameObject tempBD;
    /// <summary>
    /// Holds each touched drum object in entry order. Every enqueue schedules one FailEx, which
    /// dequeues one object, so several triggers entered in the same frame are each checked.
    /// </summary>
    private Queue<GameObject> pendingBDs = new Queue<GameObject>();
    public static bool fail;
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
    public static bool kick;
    public static bool punch;
    public static bool high;

    private bool kickAndHH;
    private bool punchAndHH;
    private bool triggerOff;
    private bool triggerOffPunch;
    /// <summary>
    /// Static so that MainMenuPause can resume these sources after a pause.
    /// </summary>
    public static AudioSource Bass;
    public static AudioSource Drums;
    private AudioSource cheer;
    private AudioSource soundScore;
    private bool exit;
    private bool endOfFor;

    public GameObject nextCanvas;
    public static bool dead;
    private bool StopDead;

    // Start is called before the first frame update
    void Start()
    {
        // Statics keep their values across scene loads, so Start clears any flags a previous run
        // may have left set.
        AdPlacementBanner.fail = false;
        StopDead = false;
        // Also resets the saved "Acumm" to 0; this is the number of points the Win count-up adds.
        PlayerPrefs.SetInt("Acumm", 0);
        endOfFor = false;
        i = 0;
        exit = false;
        triggerOffPunch = false;
        triggerOff = false;
        PlayLoopAtCompletion.playLoopAtCompletion = false;
        fail = false;
        dead = false;
        win = false;
        kickAndHH = false;
        punchAndHH = false;
        start = false;
        triggerAwake = false;
        kick = false;
        punch = false;
        high = false;
        desiredPosition = transform.position;
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        
        state = 0;
        BoxCollider[] colliders = GetComponents<BoxCollider>();
        hori = colliders[0];
        vert = colliders[1];
        // The audio sources must be in this order: death, drums, bass, cheer, score tick.
        AudioSource[] audios = GetComponents<AudioSource>();
        die = audios[0];
        Drums = audios[1];
        Bass = audios[2];
        cheer = audios[3];
        soundScore = audios[4];
        soundScore.volume = 0.3f;
    }

    // Update is called once per frame
    void Update()
    {
        // Holding Escape before a win or death shows the pause menu, stops time and pauses every
        // music source. It then returns, so nothing else in Update runs while paused.
        if (Input.GetKey(KeyCode.Escape) && win == false && dead == false)
        {
            pauseMenu.SetActive(true);
            Time.timeScale = 0;
            PlayKick.Pause();
            PlayHH.Pause();
            PlaySnare.Pause();
            Drums.Pause();
            Bass.Pause();
            Sphere.Pause();
            Sphere1.Pause();
            Sphere2.Pause();
            Sphere3.Pause();
            Sphere4.Pause();
            return;

        } 
        // Runs every frame while the flag is true, re-setting State 7 and re-saving the unlock.
        // The unlock key is the next build index as a string, so in build index 3 the preference
        // "4" is set to 1.
        if(PlayLoopAtCompletion.playLoopAtCompletion == true)
        {
            anim.SetInteger("State", 7);
            nextCanvas.SetActive(true);
            win = true;
            int unlockLevel = SceneManager.GetActiveScene().buildIndex + 1;
            Debug.Log(unlockLevel);
            PlayerPrefs.SetInt(unlockLevel.ToString(), 1);
        }
        state = anim.GetInteger("State");
        if (state != 1 && start == false && PlayLoopAtCompletion.playLoopAtCompletion == false)
        {
            desiredPosition = desiredPosition + (Vector3.right * 50 * Time.deltaTime);
            // The target moves 50 units per second, but each step is capped at 3 units per second,
            // so the player scrolls at 3 u/s until the start trigger, death or loop completion.
            transform.position = Vector3.MoveTowards(transform.position, desiredPosition, 3 * Time.deltaTime);
        }
        // StopDead makes this branch run once. It stops the music, shows the loss canvas, sets
        // dead, records a death with AdPlacement and flags AdPlacementBanner.
        if (LivesManager.lives <= 0 && StopDead == false)
        {
            speed = 0;
            anim.SetInteger("State", 1);
            Drums.Stop();
            Bass.Stop();
            mySecondCanvas.SetActive(true);
            Debug.Log("Dead");
            dead = true;
            AdPlacement.AddDieTime();
            AdPlacementBanner.fail = true;
            StopDead = true;
        }
        if (MoveToBassSceneL1.bass == true)
        {
            rb.useGravity = false;
            vert.enabled = false;
            hori.enabled = true;
        }
        if (MoveToKeySceneL1.key == true)
        {
            rb.useGravity = true;
            // Scheduled on every frame in the key section, so the collider swap lands about a
            // second after the section starts and keeps being reapplied.
            Invoke("SwitchBoxForKey", 1);
            state = anim.GetInteger("State");
            MovePlayer(speed);
            if (triggerAwake == true)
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

            // Kick and punch are read only outside the bass and key sections and while State is
            // not 1.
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
            if(Input.GetKeyDown(KeyCode.UpArrow))
            {
                Debug.Log(transform.position.x);
            }
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        
        // A solid SP collision costs a life only while State is not 1.
        if (other.gameObject.tag == "SP" && state != 1)
        {
            LivesManager.LoseLives(1);
            anim.SetTrigger("HurtTrigger");
            die.Play();

        }

        // endOfFor is set by Win, so touching both coins, or one coin twice, starts Win only once.
        if ((other.gameObject.name == "coin" || other.gameObject.name == "coin (1)") && state != 1 && endOfFor == false)
        {
            anim.SetInteger("State", 7);
            speed = 0;
            cheer.Play();
            StartCoroutine(Win());
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // A drum is not judged here. The object is queued and FailEx decides 0.02 seconds later,
        // skipping it if it has been destroyed by then or a vSuc flag is set.
        if (other.gameObject.tag == "BassDrum" || other.gameObject.tag == "BD1" || other.gameObject.tag == "BD2" || other.gameObject.tag == "BD3" || other.gameObject.tag == "BD4" || other.gameObject.tag == "BD5" || other.gameObject.tag == "BD6" || other.gameObject.tag == "Snare" || other.gameObject.tag == "HiHat" || other.gameObject.tag == "OpenHH")
        {
            tempBD = other.gameObject;
            pendingBDs.Enqueue(tempBD);
            Debug.Log(transform.position.x);
            Debug.Log(tempBD.transform.position.x);
            Invoke("FailEx", 0.02f);
            
        }
        if (other.gameObject.name == "StartTrigger")
        {
            anim.SetInteger("State", 20);
            start = true;
            fallPosX = transform.position.x;
            Debug.Log(fallPosX);
        }
        if (other.gameObject.tag == "Wall")
        {
            LivesManager.LoseLives(1);
            die.Play();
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
        // triggerOff blocks another kick for 0.28 s, so there is at most one Kick&HH trigger per
        // 0.28 s however fast the key is pressed.
        if(!triggerOff)
        {
            triggerOff = true;
            anim.SetTrigger("Kick&HH");
            kick = true;
            Invoke("ResetTriggerOff", 0.28f);
        }

    }

    public void Punch()
    {
        if(!triggerOffPunch)
        {
            triggerOffPunch = true;
            anim.SetTrigger("Punch&HH");
            punch = true;
            Invoke("ResetTriggerOffPunch", 0.28f);
        }
    }

    public void Hurt()
    {
        anim.SetTrigger("HurtTrigger");
        anim.ResetTrigger("Punch&HH");
        anim.ResetTrigger("Kick&HH");
    }

    void ResetTriggerOff()
    {
        triggerOff = false;
        // Resetting the trigger drops it if the animator has not used it yet, so a late kick does
        // not play.
        anim.ResetTrigger("Kick&HH");
    }

    void ResetTriggerOffPunch()
    {
        triggerOffPunch = false;
        anim.ResetTrigger("Punch&HH");
    }

    private void MovePlayer(float playerSpeed)
    {
        if (win == false && state != 1)
        {
            rb.velocity = (new Vector3(playerSpeed, rb.velocity.y, 0f));
        }


    }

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

    void ResetFail()
    {
        fail = false;
    }

    void FailEx()
    {
        // Dequeues in the order objects were entered. A destroyed object compares equal to null
        // under Unity's equality and is skipped, as is every queued object while either vSuc flag
        // is set.
        tempBD = pendingBDs.Dequeue();
        if (tempBD != null && KickTriggerForSingles.vSuc == false && KickTrigger.vSuc == false)
        {
            xPos = tempBD.transform.position;
            xPos.z = 0;
            // Hi-hats put the X marker 3.1 up and a net 0.3 right (0.8 - 0.5); other drums put it
            // 2.4 up and 0.8 right; z is flattened to 0. For example, a hi-hat at (10, 1, 5) gives
            // (10.3, 4.1, 0).
            if (tempBD.gameObject.tag == "HiHat" || tempBD.gameObject.tag == "OpenHH")
            {
                xPos.y += 3.1f;
                xPos.x += 0.8f;
                xPos.x -= 0.5f;
            }
            else if(tempBD.gameObject.tag == "BD1" || tempBD.gameObject.tag == "BD2" || tempBD.gameObject.tag == "BD3" || tempBD.gameObject.tag == "BD4" || tempBD.gameObject.tag == "BD5" || tempBD.gameObject.tag == "BD6")
            {
                xPos.y += 2.4f;
                xPos.x += 0.8f;
            }
            else
            {
                xPos.y += 2.4f;
                xPos.x += 0.8f;
            }
            
            GameObject newX = Instantiate(X, xPos, X.transform.rotation);
            newX.GetComponent<Animator>().SetTrigger("XVFadeOut");
            // The missed drum is removed from the scene, fail stays true for 0.15 s, and the miss
            // costs a life, plays the death sound and starts the hurt animation.
            Destroy(tempBD);
            fail = true;
            Invoke("ResetFail", 0.15f);
            LivesManager.LoseLives(1);
            die.Play();
            Hurt();
        }
    }

    IEnumerator Win()
    {
        // Set before the first wait so coin collisions during the delay cannot start a second Win.
        endOfFor = true;
        
        // WaitForSeconds uses scaled time, so a pause with timeScale 0 also pauses this coroutine.
        yield return new WaitForSeconds(0.5f);
        nextCanvas.SetActive(true);
        speed = 0;
        win = true;
        int unlockLevel = SceneManager.GetActiveScene().buildIndex + 1;
        Debug.Log(unlockLevel);
        PlayerPrefs.SetInt(unlockLevel.ToString(), 1);
        if(exit == false)
        {
            yield return new WaitForSeconds(0.5f);
            // Adds the saved "Acumm" to "PlayerScore" one point per step, waiting 0.01 s and
            // playing the tick sound each step. An Acumm of 250 takes at least 2.5 s, because each
            // wait ends on a frame.
            for(i = 0; i < PlayerPrefs.GetInt("Acumm"); i++)
            {
                yield return new WaitForSeconds(0.01f);
                Debug.Log(PlayerPrefs.GetInt("PlayerScore"));
                add = PlayerPrefs.GetInt("PlayerScore") + 1;
                PlayerPrefs.SetInt("PlayerScore", add);
                soundScore.Play();
            }
            exit = true;
        }
        
    }
}
