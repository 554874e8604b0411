using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
  //------------------------------------------------------------------------------------------
  //THIS CLASS MANAGES THE CHARACTER ANIMATIONS AND SOUNDS ACCORDING TO WHAT THE PLAYER IS DOING
  //------------------------------------------------------------------------------------------
public class PlayerManagerForBass : MonoBehaviour {
  public GameObject pauseMenu;
  private int i;
  public static int add;
  private Vector3 xPos;
  public GameObject X;
  private GameObject tempBD;
  private Queue<GameObject> pendingBDs = new Queue<GameObject>();
  public static bool fail;
  private Animator anim, camAnim;
  private Rigidbody rb;
  private AudioSource die, HHPlayback, SnarePlayback;
  public float speedX, speedXKey, jumpSpeedY;
  private bool facingRight, kicking, punching, rolling, start, win;
  public static float fallPosX;
  private bool kickAndHH, punchAndHH, exit, endOfFor, StopDead;
    public static bool triggerAwake, kick, punch, high;
  private float speed;
  int state;
  public GameObject mySecondCanvas;
  private AudioSource audioPlayK;
  private Vector3 desiredPosition;
  private BoxCollider vert, hori;
  private AudioSource Bass, Drums, soundScore; //The audio of each track
    public  GameObject nextCanvas;
    public static bool dead;

  void Start () {
    AdPlacementBanner.fail = false;
    StopDead = false;
    // The per-level tally is cleared here, so Win() counts up only what was added during this run.
    // If it is not reset, the previous level's total is replayed into PlayerScore.
    PlayerPrefs.SetInt("Acumm", 0);
    endOfFor = false;
    i = 0;
    exit = false;
    dead = false;
    fail = false;
    win = false;
    kickAndHH = false;
    punchAndHH = false;
    start = false;
    triggerAwake = kick = punch = high = false;
    desiredPosition = transform.position;
    anim = GetComponent<Animator> ();
    rb = GetComponent<Rigidbody> ();
    state = 0; //The player start state
    // The order of the BoxColliders on the object matters. Index 0 is the horizontal box and index
    // 1 is the vertical box, and at least two are required or this throws.
    BoxCollider[] colliders = GetComponents<BoxCollider>();
    hori = colliders[0];
    vert = colliders[1];
    // At least four AudioSources are expected, in this order: hurt sound, drums track, bass track,
    // score tick.
    AudioSource[] audios = GetComponents<AudioSource>();
    die = audios[0];
    Drums = audios[1];
    Bass = audios[2];
    soundScore = audios[3];
    soundScore.volume = 0.3f;
  }

  // Update is called once per frame
  void Update () {
      Debug.Log(PlayerPrefs.GetInt("Acumm"));
      //On escape pauses the game
        if (Input.GetKey(KeyCode.Escape) && !win && !dead) {
            // Time.timeScale is set to zero to pause. Invoke delays and WaitForSeconds waits stop
            // with it, so FailEx, ResetFail and the score count-up resume only after unpause.
            Time.timeScale = 0f;
            PlaySnare.Pause();
            pauseMenu.SetActive(true);
           }        
      else {
          state = anim.GetInteger("State"); 
        //For the moving to the right at the start
        if (state != 1 && !start) { 
            // The target point runs ahead at 50 units per second while the body follows at 3 per
            // second. The walk speed is therefore set by the MoveTowards step, not by the target.
            // At 60 fps that is 0.05 units per frame.
            desiredPosition += Vector3.right * 50 * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, desiredPosition, 3 * Time.deltaTime);
        }
        //Dies
        if (LivesManagerBass.lives <= 0 && !StopDead) {
            speed = 0f;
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
          //Switches the boxes depending on the player
            if (MoveToBassSceneL1.bass && !triggerAwake) {
                rb.useGravity = false;
                vert.enabled = false;
                hori.enabled = true;
            }
            //Switches the boxes depending on the player
            if (MoveToKeySceneL1.key) {
                rb.useGravity = true;
                // This schedules a new SwitchBoxForKey call every frame while key is set. Each
                // call only re-applies the same collider state, so repeats are harmless, but the
                // swap lands one second after key first becomes true.
                Invoke("SwitchBoxForKey", 1);
                state = anim.GetInteger("State");
                // The speed from the previous frame's input is applied here, before this frame's
                // key checks. A new key press therefore moves the body starting on the next frame.
                MovePlayer(speed);
                if (triggerAwake) {
                    //For moving to the right with the right key
                    if (Input.GetKeyDown(KeyCode.RightArrow) && !win) {
                        speed = speedXKey;
                        Flip();
                        anim.SetInteger("State", 0);
                    }

                    //For decelerate with the right key
                    if (Input.GetKeyUp(KeyCode.RightArrow)) {
                        speed = 0;
                        anim.SetInteger("State", 10);
                    }
                    //For moving to the left with the left key
                    if (Input.GetKeyDown(KeyCode.LeftArrow) && !win) {
                        speed = -speedXKey;
                        Flip();
                        anim.SetInteger("State", 0);
                    }
                    //For decreasng with the left key
                    if (Input.GetKeyUp(KeyCode.LeftArrow)) {
                        speed = 0;
                        anim.SetInteger("State", 10);
                    }
                }
            } else if (!MoveToBassSceneL1.bass && state != 1) {
                //For kicking with the kick key
                if (Input.GetKeyDown(KeyCode.DownArrow)) {
                    Kick();
                }
                //For deactivating the kick with the key
                if (Input.GetKeyUp(KeyCode.DownArrow)) {
                    StopKick();
                }
                //For punching with the punch key
                if (Input.GetKeyDown(KeyCode.RightArrow)) {
                    Punch();
                }
                //For deactivating the punch with the key
                if (Input.GetKeyUp(KeyCode.RightArrow)) {
                    StopPunch();
                }
                //For getting the x position
                if (Input.GetKeyDown(KeyCode.UpArrow)) {
                    Debug.Log(transform.position.x);
                }
            }
        }
    }
  //---------------------------------------------------------------------------
  //WHEN THE PLAYER COLLIDES WITH THE DRONE/WALL
  //---------------------------------------------------------------------------
  void OnCollisionEnter(Collision other) {
    // Here the player loses the bass life, which Update checks for death, and points.
    if (other.gameObject.tag == "SP" && state != 1) {
      LivesManagerBass.LoseLives (1);
      ScoreManager.LosePoints (50);
      anim.SetTrigger("HurtTrigger");
        die.Play();
    }
    //Win trigger    
    if ((other.gameObject.name == "coin" || other.gameObject.name == "coin (1)") && state != 1) {
      ScoreManager.AddPoints (LivesManager.lives*100);
        anim.SetInteger("State", 7);
        nextCanvas.SetActive (true);
            speed = 0f;
            win = true;
    }
  }
  //-----------------------------------------------------
  //WHEN THE PLAYER TRIGGERS THE DRONES/WALL
  //-----------------------------------------------------
  void OnTriggerEnter (Collider other) {
        //METHOD TO MARK THE CORRECT AND INCORRECT BEATS, EXPLAINED BELOW
        if (other.gameObject.tag == "BD1" || other.gameObject.tag == "BD2" || other.gameObject.tag == "BD3" || other.gameObject.tag == "BD4" || other.gameObject.tag == "BD5" || other.gameObject.tag == "BD6" || other.gameObject.tag == "Snare" || other.gameObject.tag == "HiHat" || other.gameObject.tag == "OpenHH") {
            tempBD = other.gameObject;
            pendingBDs.Enqueue(tempBD);
            Debug.Log(transform.position.x);
            Debug.Log(tempBD.transform.position.x);
            Invoke("FailEx",0.02f);
        }

    if (other.gameObject.name == "StartTrigger") {
        anim.SetInteger ("State", 20);
        start = true;
        // This is recorded at the start trigger as a static so other scripts can read the x
        // position where the run began.
        fallPosX = transform.position.x;
        Debug.Log(fallPosX);
    }   

    //If the player triggers the wall the lives decreases by 1
    if (other.gameObject.tag == "Wall") {
      LivesManagerBass.LoseLives (1);
      die.Play();
    }

    // endOfFor stops a second Awake contact from starting Win() again. The tracks are started only
    // if they are not already playing, so a re-entry cannot restart them from the beginning.
    if (other.gameObject.tag == "Awake" && !endOfFor) {
      triggerAwake = true;
            if (!Bass.isPlaying)
            {
                Bass.Play();
            }
            if (!Drums.isPlaying)
            {
                Drums.Play();
            }
      anim.SetInteger("State", 7);
      StartCoroutine (Win());
    }
  }
  //-------------------------------------------
  //FUNCTION TO ACTIVATE THE KICK VIA INPUT KEY
  //-------------------------------------------
  public void Kick () {
        kick = true;
        anim.SetTrigger("Kick&HH");
    }
    //----------------------------------------------
    //FUNCTION TO ACTIVATE THE PUNCH VIA INPUT KEY
    //----------------------------------------------
  public void Punch () {
        punch = true; 
        anim.SetTrigger ("Punch&HH");
    }
    //-----------------------
    //FUNCTION TO HURT PLAYER
    //----------------------
  public void Hurt() {
    anim.SetTrigger ("HurtTrigger");
    anim.ResetTrigger("Punch&HH");
    anim.ResetTrigger("Kick&HH");
  }
  //--------------------------------------
  //FUNCTION TO MOVE PLAYER WITH INPUT KEY 
  //--------------------------------------
  void MovePlayer (float playerSpeed) {
    if (!win && state != 1) {
      rb.velocity = new Vector3 (playerSpeed, rb.velocity.y, 0);
    }  
  }
  //--------------------------------------
  //FUNCTION TO FLIP CHARACTER WHEN IT TURNS
  //--------------------------------------
  void Flip () {   
    // The two rotations (253 and 87 degrees about y) are the left and right facings. facingRight
    // starts false, so the first right move always turns the model.
    if (speed < 0 && facingRight) {
      facingRight = !facingRight;
      transform.localRotation = Quaternion.Euler(0, 253, 0);
    }     
    if (speed > 0 && !facingRight) {
      facingRight = ! facingRight;
      transform.localRotation = Quaternion.Euler(0, 87, 0);
    }
  }
    
    //--------------------------------------
    //FUNCTION TO MOVE RIGHT WHEN BUTTON IS PRESSED
    //--------------------------------------
    public void MoveRight()
    {
        if (triggerAwake && !win)
        {
            speed = speedXKey;
            Flip();
            anim.SetInteger("State", 0);
        }
    }
    //--------------------------------------
    //FUNCTION TO MOVE LEFT WHEN BUTTON IS PRESSED
    //--------------------------------------
    public void MoveLeft()
    {
        if (triggerAwake && !win)
        {
            speed = -speedXKey;
            Flip();
            anim.SetInteger("State", 0);
        }
    }
    //--------------------------------------
    //FUNCTION TO STOP WHEN BUTTON IS PRESSED
    //--------------------------------------
    public void Stop()
    {
        speed = 0;
        anim.SetInteger("State", 10);
    }
    //--------------------------------------
    //FUNCTION TO STOP KICK WHEN BUTTON IS PRESSED
    //--------------------------------------
    public void StopKick()
    {
        kick = false;
    }
    //--------------------------------------
    //FUNCTION TO STOP PUNCH WHEN BUTTON IS PRESSED
    //--------------------------------------
    public void StopPunch()
    {
        punch = false;
    }
    //-----------------------------------------------------------
    //FUNCTION TO SWITCH BOX COLLIDERS AT THE BEGINNING OF BASS
    //-----------------------------------------------------------
    void SwitchBoxForKey()
    {
        vert.enabled = true;
        hori.enabled = false;
    }
    //--------------------------
    //FUNCTION TO SET FAIL FALSE
    //--------------------------
    void ResetFail() {
        fail = false;
    }
    //----------------------------------
    //FUNCTION TO SPAWN X CANCELLED BEAT
    //----------------------------------
    void FailEx() {
        tempBD = pendingBDs.Dequeue();
        // A beat counts as missed only if it still exists and neither kick trigger marked a
        // success. A beat already destroyed by a hit arrives here as null.
        if(tempBD!=null && !KickTriggerForSingles.vSuc && !KickTrigger.vSuc) {
            xPos = tempBD.transform.position;
            xPos.z = 0f;
            // The X is raised by beat type so it sits over the hit point. Hi-hats go highest,
            // bass-drum tags lowest, and anything else, such as Snare, in between.
            if (tempBD.gameObject.tag == "HiHat" || tempBD.gameObject.tag == "OpenHH") {
                xPos.y += 1.8f;
            }
            else if (tempBD.gameObject.tag=="BD1"||  tempBD.gameObject.tag == "BD2"|| tempBD.gameObject.tag == "BD3" || tempBD.gameObject.tag == "BD4" || tempBD.gameObject.tag == "BD5" || tempBD.gameObject.tag == "BD6")
            {
            xPos.y += 0.8f;
            }
            else {
            xPos.y += 1.2f;
            }
            GameObject newX = Instantiate(X, xPos, X.transform.rotation);
            newX.GetComponent<Animator>().SetTrigger("XVFadeOut");
            Destroy(tempBD);
            // fail stays true for 0.15 s so other scripts polling it can catch the miss across a
            // few frames.
            fail = true;
            Invoke("ResetFail", 0.15f);
            LivesManagerBass.LoseLives(1);
            die.Play();
            Hurt();
        }
    }
   
    //-------------------------------------------
    //FUNCTION TO UPDATE LEVELS COMPLETED AND COUNT UP THE SCORE WHEN PLAYER COMPLETES THE LEVEL
    //-------------------------------------------
    IEnumerator Win() {
        // This is set before the first wait so that repeated Awake contacts during the delay do
        // not start a second coroutine.
        endOfFor = true;
        yield return new WaitForSeconds (0.5f);
        nextCanvas.SetActive (true);
            speed = 0f;
            win = true;
        // Unlocking uses the next scene's build index as the PlayerPrefs key. From build index 3,
        // for example, key "4" is set to 1.
        int unlockLevel = SceneManager.GetActiveScene().buildIndex+1;
        Debug.Log(unlockLevel);        
        PlayerPrefs.SetInt(unlockLevel.ToString(), 1);   
        if (!exit)
        {
            yield return new WaitForSeconds(0.5f);
            // i is advanced inside the body, one point per 0.03 s. An Acumm of 50 adds 50 to
            // PlayerScore over about 1.5 s, and an Acumm of 0 adds nothing.
            for (i=0;i<PlayerPrefs.GetInt("Acumm");)
            {
                yield return new WaitForSeconds(0.03f);
                Debug.Log(PlayerPrefs.GetInt("PlayerScore"));
                add = PlayerPrefs.GetInt("PlayerScore")+1;
                PlayerPrefs.SetInt("PlayerScore", add);
                soundScore.Play(); 
                i++;
            }         
            // exit stops the count-up from running twice if Win() is started again.
            exit=true;
        }
    }
}
