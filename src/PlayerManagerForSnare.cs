/*
 * Drives the player in the snare level. The character auto-runs right until a start trigger, while
 * the script counts lives and score. Each drum note it touches is queued and, after a short delay,
 * judged a miss unless a hit trigger has flagged success in the meantime. Update handles pause,
 * touch and arrow input, death once lives reach zero, and the win sequence once
 * ScoreManager.result reaches 1. Many static flags (dead, fail, kick, punch, triggerAwake) are
 * shared with other scripts and outlive a scene reload, so Start resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;  

public class PlayerManagerForSnare : MonoBehaviour {
    //For the score

    int i;
    public static int add;

    //Play Menu

    public GameObject pauseMenu;

    //For the BD fail
    Vector3 xPos;
    public GameObject X;
    GameObject tempBD;
    /// <summary>
    /// Notes entered but not yet judged. OnTriggerEnter enqueues one per entry and each delayed
    /// FailEx dequeues one, so notes are judged in arrival order even with several Invokes pending.
    /// </summary>
    Queue<GameObject> pendingBDs = new Queue<GameObject>();
    /// <summary>
    /// True for 0.15 s after a miss; FailEx sets it and ResetFail clears it.
    /// </summary>
    public static bool fail;

    //Normal movement

    Animator anim;
    Animator camAnim;
    Rigidbody rb;

    AudioSource die;
    AudioSource HHPlayback;
    AudioSource SnarePlayback;

    public float speedX;
    public float speedXKey;
    public float jumpSpeedY;
    public static float fallPosX;
    bool facingRight;

    //Triggers for On/Off Hi
    bool kicking = false;
    bool punching = false;
    bool rolling = false;
    bool start = false;
    bool win = false;

    //Boolean for BD detection
    bool kickAndHH;
    bool punchAndHH;

    
    //Permenat Trigger
    public static bool triggerAwake = false;

    //Triggers for input detection
    bool triggerOff = false;
    public static bool kick = false;
    public static bool punch = false;
    public static bool high = false;

    float speed;

    /// <summary>
    /// Copy of the animator's State integer. Death sets 1, and while it holds, movement, arrow
    /// input, hazard damage and coin pickup are all skipped.
    /// </summary>
    int state;

    public GameObject mySecondCanvas;
    AudioSource audioPlayK;
    [SerializeField]
    private Vector3 desiredPosition;
    bool exit;
    BoxCollider vert;
    BoxCollider hori;
    AudioSource Bass;
    AudioSource Drums;
    AudioSource soundScore;
    public GameObject nextCanvas;
    /// <summary>
    /// Set first thing in Win, so Update, which sees result == 1 on every later frame, starts the
    /// coroutine only once.
    /// </summary>
    private bool endOfFor;
    /// <summary>
    /// Latches death handling so it runs a single time while lives stay at or below zero.
    /// </summary>
    bool StopDead;
    /// <summary>
    /// Read by the Play* sound scripts to stop their clips.
    /// </summary>
    public static bool dead;

    // Use this for initialization
    void Start () {
        // Static fields keep their values across scene loads, so a previous death, miss or win
        // would otherwise carry into this run.
        AdPlacementBanner.fail = false;
        StopDead = false;
        ScoreManager.result = 0;
        // Win adds Acumm points to PlayerScore one at a time, so zeroing it here means nothing is
        // added unless it is set again during the level.
        PlayerPrefs.SetInt("Acumm", 0);
        endOfFor = false;
        i = 0;

        exit = false;
        triggerOff = false;
        fail = false;
        win = false;

        kickAndHH = false;
        punchAndHH = false;

        start = false;

        triggerAwake = false;
        kick = false;
        punch = false;
        high = false;

        dead = false;

        desiredPosition = transform.position;
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();

        state = 0;

        BoxCollider[] colliders = GetComponents<BoxCollider>();
        hori = colliders[0];
        vert = colliders[1];

        // Roles follow component order: die, drums, bass, score tick. Reordering the sources in
        // the inspector swaps what each one plays.
        AudioSource[] audios = GetComponents<AudioSource>();
        die = audios[0];
        Drums = audios[1];
        Bass = audios[2];
        soundScore = audios[3];

        soundScore.volume = .3f;

    }
	
	// Update is called once per frame
	void Update () {
        Debug.Log(ScoreManager.result);
        // GetKey is true on every frame Escape is held, and the early return skips all input and
        // movement. Only the hi-hat track is paused here.
        if (Input.GetKey(KeyCode.Escape))
        {
            Time.timeScale = 0;
            PlayHH.Pause();
            pauseMenu.SetActive(true);
            return;
        }


        
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    if (!triggerOff)
                    {
                        triggerOff = true;
                        Punch();
                        Invoke("ResetTriggerOff", 0.33f);
                    }
                }
            }
        

        // result is the share of notes counted, worked out by ScoreManager; for example, 20 of 20
        // notes gives exactly 1 and starts Win.
        if(ScoreManager.result == 1)
        {
            if (!endOfFor)
            {
                StartCoroutine("Win");
            }
        }

        state = anim.GetInteger("State");

        if (state != 1 && !start)
        {
            if (!PlayLoopAtCompletion.playLoopAtCompletion)
            {
                // The target advances 50 units/s, but MoveTowards caps the step at 3 units/s, so
                // the player moves at a steady 3 units/s. At 60 fps, the target gains about 0.83
                // per frame while the player moves 0.05.
                desiredPosition += (Vector3.right * 50 * Time.deltaTime);
            
                transform.position = Vector3.MoveTowards(transform.position, desiredPosition, 3 * Time.deltaTime);
            }
        }

        if (PlayLoopAtCompletion.playLoopAtCompletion)
        {
            anim.SetInteger("State", 7);
        }

        // Stops movement and the backing tracks, shows the death canvas and raises dead so the
        // Play* scripts silence their clips.
        if (LivesManager.lives <= 0)
        {
            if (!StopDead)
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
        }

        if (MoveToBassSceneL1.bass)
        {
            rb.useGravity = false;
            vert.enabled = false;
            hori.enabled = true;
        }

        // Gravity is turned back on, and the vertical box collider replaces the horizontal one
        // after 1 s. The Invoke is issued on every frame the flag holds.
        if (MoveToKeySceneL1.key)
        {
            rb.useGravity = true;
            Invoke("SwitchBoxForKey", 1f);

            state = anim.GetInteger("State");

            MovePlayer(speed);

            // Movement input only works after the Awake trigger. Releasing either arrow sets speed
            // 0 and state 10, even if the other arrow is still held.
            if (PlayerManagerForSnare.triggerAwake)
            {
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    if (win == false)
                    {
                        speed = speedXKey;
                        Flip();
                        anim.SetInteger("State", 0);
                    }
                }

                if (Input.GetKeyUp(KeyCode.RightArrow))
                {
                    speed = 0;
                    anim.SetInteger("State", 10);
                }

                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    if (win == false)
                    {
                        speed = -speedXKey;
                        Flip();
                        anim.SetInteger("State", 0);
                    }
                }

                if (Input.GetKeyUp(KeyCode.LeftArrow))
                {
                    speed = 0;
                    anim.SetInteger("State", 10);
                }
            }
        }

        else if (!MoveToBassSceneL1.bass)
        {
            // Outside the bass and key sections, down kicks and right punches; punches are limited
            // to one per 0.33 s by triggerOff.
            if (state != 1)
            {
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
                    if (!triggerOff)
                    {
                        triggerOff = true;
                        Punch();
                        Invoke("ResetTriggerOff", 0.33f);
                    }
                }
                if (Input.GetKeyUp(KeyCode.RightArrow))
                {
                    StopPunch();
                }

                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    Debug.Log(transform.position.x);
                }
            }

        }
    }

    /// <summary>
    /// SP-tagged hazards cost a life and 50 points. Coins, matched by object name, award 100 points
    /// per remaining life (3 lives give 300), then stop the player with win set.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "SP")
        {
            if (state != 1)
            {
                LivesManager.LoseLives(1);
                ScoreManager.LosePoints(50);

                anim.SetTrigger("HurtTrigger");
                die.Play();
            }
        }

        if((other.gameObject.name == "coin" || other.gameObject.name == "coin (1)") && state != 1)
        {
            ScoreManager.AddPoints(LivesManager.lives*100);
            anim.SetInteger("State", 7);

            nextCanvas.SetActive(true);

            speed = 0;
            win = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "BD1" || other.gameObject.tag == "BD2" || other.gameObject.tag == "BD3" || other.gameObject.tag == "BD4" || other.gameObject.tag == "BD5" || other.gameObject.tag == "BD6" || other.gameObject.tag == "BD7" || other.gameObject.tag == "Snare" || other.gameObject.tag == "HiHat" || other.gameObject.tag == "OpenHH")
        {
            tempBD = other.gameObject;
            pendingBDs.Enqueue(tempBD);
            Debug.Log(transform.position.x);
            Debug.Log(tempBD.transform.position.x);

            // The 0.02 s delay gives the hit triggers time to raise vSuc or destroy the note
            // before FailEx judges it.
            Invoke("FailEx", 0.02f);
        }

        if(other.gameObject.name == "StartTrigger")
        {
            anim.SetInteger("State", 20);
            start = true;
            fallPosX = transform.position.x;
            Debug.Log(fallPosX);

        }

        if(other.gameObject.tag == "Wall")
        {
            LivesManager.LoseLives(1);
            die.Play();
        }

        if(other.gameObject.tag == "Awake")
        {
            triggerAwake = true;
            Bass.Play();
            Drums.Play();
            anim.SetInteger("State", 10);
        }

    }

    /*@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@*/
    /*EXCECUTION FUNCTIONS/METHODS FOLLOW...*/
    /*@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@*/

    public void Kick()
    {
        kick = true;
        anim.SetTrigger("KickTrigger");
    }

    public void Punch()
    {
        punch = true;
        anim.SetTrigger("PunchTrigger");
        
    }

    public void Hurt()
    {
        anim.SetTrigger("HurtTrigger");
        anim.ResetTrigger("Punch&HH");
        anim.ResetTrigger("Kick&HH");
    }

    private void MovePlayer(float playerSpeed)
    {
        if (win == false)
        {
            if (state != 1)
            {
                rb.velocity = new Vector3(playerSpeed, rb.velocity.y, 0f);
            }
        }
    }

    /// <summary>
    /// Turns the model only when the movement direction disagrees with facingRight: 253 degrees for
    /// left, 87 for right. With speed 0, nothing changes.
    /// </summary>
    void Flip()
    {
        if (speed < 0 && facingRight == true)
        {
            facingRight = !facingRight;
            transform.localRotation = Quaternion.Euler(0f, 253, 0f);
        }

        if (speed > 0 && facingRight == false)
        {
            facingRight = !facingRight;
            transform.localRotation = Quaternion.Euler(0f, 87, 0f);
        }
    }
    /*@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@*/
    /*THE BUTTONS FUNCTIONS FOLLOW...................*/
    /*@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@*/


    /*MOVE RIGHT*/
    public void MoveRight()
    {
        if (triggerAwake)
        {
            if (win == false)
            {
                speed = speedXKey;
                Flip();
                anim.SetInteger("State", 0);
            }
        }
    }

    /*MOVE LEFT*/
    public void MoveLeft()
    {
        if (triggerAwake)
        {
            if (win == false)
            {
                speed = -speedXKey;
                Flip();
                anim.SetInteger("State", 0);
            }
        }
    }

    /*STOP*/
    public void Stop()
    {
        speed = 0;
        anim.SetInteger("State", 10);
    }

    /*KICK*/
    public void StopKick()
    {
        kick = false;
    }
    /*PUNCH*/
    public void StopPunch()
    {
        punch = false;
    }

    //THE FIRST PART OF THE GAME
    private void SwitchBoxForKey()
    {
        vert.enabled = true;
        hori.enabled = false;
    }

    private void ResetFail()
    {
        fail = false;
    }

    /// <summary>
    /// Each call dequeues exactly one note, matching one Invoke per enqueue. A miss spawns an X
    /// mark above the note, destroys the note, raises fail for 0.15 s, and costs a life and 20
    /// points with the hurt sound and animation.
    /// </summary>
    private void FailEx()
    {
        tempBD = pendingBDs.Dequeue();
        // A note already destroyed by a hit script compares equal to null here, so it is neither
        // marked nor penalised.
        if (tempBD != null && !KickTriggerForSingles.vSuc && !KickTrigger.vSuc)
        {
            xPos = tempBD.transform.position;
            xPos.z = 0;
            // Hi-hats get the mark 1.8 above the note. Every other tag gets 2.4 up and 0.8 right;
            // for example, a note at (10, 1, 5) gives a mark at (10.8, 3.4, 0).
            if (tempBD.gameObject.tag == "HiHat" || tempBD.gameObject.tag == "OpenHH")
            {
                xPos.y += 1.8f;
            }
            else if (tempBD.gameObject.tag == "BD1" || tempBD.gameObject.tag == "BD2" || tempBD.gameObject.tag == "BD3" || tempBD.gameObject.tag == "BD4" || tempBD.gameObject.tag == "BD5" || tempBD.gameObject.tag == "BD6")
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
            Destroy(tempBD);
            fail = true;
            Invoke("ResetFail", .15f);
            LivesManager.LoseLives(1);
            CompletedScore.LosePoints(20);
            die.Play();
            Hurt();

        }

    }

    /// <summary>
    /// Ends the punch lockout and clears any unconsumed PunchTrigger.
    /// </summary>
    private void ResetTriggerOff()
    {
        triggerOff = false;
        anim.ResetTrigger("PunchTrigger");
    }

    /// <summary>
    /// Waits 0.5 s, shows the next canvas, freezes the player and unlocks the next level by writing
    /// 1 under the next build index as a key; build index 3 writes key "4". After another 0.5 s, it
    /// adds Acumm points to PlayerScore one at a time, 0.03 s apart, each with a tick sound.
    /// </summary>
    IEnumerator Win()
    {
        endOfFor = true;

        yield return new WaitForSeconds(0.5f);

        nextCanvas.SetActive(true);
        speed = 0;
        win = true;
        int unlockLevel = SceneManager.GetActiveScene().buildIndex + 1;
        Debug.Log(unlockLevel);
        PlayerPrefs.SetInt(unlockLevel.ToString(), 1);

        if (!exit)
        {
            yield return new WaitForSeconds(0.5f);

            for (i = 0; i < PlayerPrefs.GetInt("Acumm"); i++)
            {
                

                yield return new WaitForSeconds(0.03f);
                Debug.Log(PlayerPrefs.GetInt("PlayerScore"));
                add = PlayerPrefs.GetInt("PlayerScore") + 1;
                PlayerPrefs.SetInt("PlayerScore", add);
                soundScore.Play();
            }
            exit = true;
        }
    }
}
