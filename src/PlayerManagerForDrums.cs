using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
//------------------------------------------------------------------------------------------
//THIS CLASS MANAGES THE CHARACTER ANIMATIONS AND SOUNDS ACCORDING TO WHAT THE PLAYER IS DOING
//------------------------------------------------------------------------------------------
public class PlayerManagerForDrums : MonoBehaviour {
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
    private AudioSource die, HHPlayback, SnarePlayback, soundScore;
    public float speedX, speedXKey, jumpSpeedY;
    private bool facingRight, kicking, punching, rolling, start, win;
    public static float fallPosX;
    private bool kickAndHH, punchAndHH, triggerOff, triggerOffPunch, exit, endOfFor, StopDead;
    public static bool triggerAwake, kick, punch, high;
    private float speed;
    int state;
    public GameObject mySecondCanvas;
    private AudioSource audioPlayK;
    private Vector3 desiredPosition;
    private BoxCollider vert, hori;
    public static AudioSource Bass, Drums;
    private AudioSource cheer;
    public GameObject nextCanvas;
    public static bool dead;

    // Use this for initialization
    void Start () {
        AdPlacementBanner.fail = false;
        StopDead = false;
        // The per-level tally is cleared here, so Win() counts up only this run's points into
        // PlayerScore.
        PlayerPrefs.SetInt("Acumm", 0);
        endOfFor = false;
        i = 0;
        exit = false;
        triggerOffPunch = false;
        triggerOff = false;
        // PlayLoopAtCompletion.playLoopAtCompletion is static and outlives the scene. It is
        // cleared here so a new run does not start straight into the win animation.
        PlayLoopAtCompletion.playLoopAtCompletion = false;
        fail = false;
        dead = false;
        win = false;
        kickAndHH = false;
        punchAndHH = false;
        start = false;
        triggerAwake = kick = punch = high = false;
        desiredPosition = transform.position;
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        state = 0; //THE PLAYER START STATE
        // The order of the BoxColliders matters. Index 0 is horizontal and index 1 is vertical,
        // and at least two are required.
        BoxCollider[] colliders = GetComponents<BoxCollider>();
        hori = colliders[0];
        vert = colliders[1];
        // Five AudioSources are expected, in order: hurt, drums, bass, score tick, cheer. Drums and
        // Bass are static, so other scripts reach the current level's tracks through this class.
        AudioSource[] audios = GetComponents<AudioSource>();
        die = audios[0];
        Drums = audios[1];
        Bass = audios[2];
        soundScore = audios[3];
        cheer = audios[4];
        soundScore.volume = 0.3f;
    }

    // Update is called once per frame
    void Update () {
        //On escape pauses the game
        if (Input.GetKey(KeyCode.Escape) && !win && !dead) {
            pauseMenu.SetActive (true);
            // Time.timeScale is zeroed and every drum source plus both tracks are paused, so the
            // beat and music stay in step when play resumes.
            Time.timeScale = 0f;
            PlayKick.Pause();
            PlayHH.Pause();
            PlaySnare.Pause();
            Drums.Pause();
            Bass.Pause();
        }
        else {
            //Checks if its time for the win animation
            if (PlayLoopAtCompletion.playLoopAtCompletion && !endOfFor) {
            anim.SetInteger ("State", 7);
            StartCoroutine (Win());
            }
            state = anim.GetInteger("State");   
            //For the moving to the right at the start     
            if (state != 1 && !start && !PlayLoopAtCompletion.playLoopAtCompletion) { 
                // The target runs ahead at 50 units per second while MoveTowards limits the body
                // to 3 per second, which sets the walk speed.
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
            if (MoveToBassSceneL1.bass) {
                rb.useGravity = false;
                vert.enabled = false;
                hori.enabled = true;
            }           

            //Switches the boxes depending on the player
            if (MoveToKeySceneL1.key) {
                rb.useGravity = true;
                // This is re-scheduled every frame while key is set. The repeated calls re-apply
                // the same state, so the swap lands one second after key is first seen.
                Invoke("SwitchBoxForKey", 1);
                state = anim.GetInteger("State");
                MovePlayer(speed);
                if (triggerAwake)
                {
                    //For moving to the right with the right key
                    if (Input.GetKeyDown(KeyCode.RightArrow) && !win)
                    {
                        speed = speedXKey;
                        Flip();
                        anim.SetInteger("State", 0);
                    }

                    //For decelerate with the right key
                    if (Input.GetKeyUp(KeyCode.RightArrow))
                    {
                        speed = 0;
                        anim.SetInteger("State", 10);
                    }
                    //For moving to the left with the left key
                    if (Input.GetKeyDown(KeyCode.LeftArrow) && !win)
                    {
                        speed = -speedXKey;
                        Flip();
                        anim.SetInteger("State", 0);
                    }
                    //For decreasng with the left key
                    if (Input.GetKeyUp(KeyCode.LeftArrow))
                    {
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
    //---------------------------------------------------
    //WHEN THE PLAYER COLLIDES WITH THE DRONE/WALL
    //---------------------------------------------------
    void OnCollisionEnter(Collision other) {
        if (other.gameObject.tag == "SP" && state != 1) {
            LivesManager.LoseLives (1);
            ScoreManager.LosePoints (50);
            anim.SetTrigger("HurtTrigger");
            die.Play();
        }

        //Win trigger
        if ((other.gameObject.name == "coin" || other.gameObject.name == "coin (1)") && state != 1) {
            // The bonus is 100 per remaining life, for example 2 lives gives 200. The next scene's
            // build index is stored as unlocked right away.
            ScoreManager.AddPoints (LivesManager.lives * 100);
            anim.SetInteger("State", 7);
            nextCanvas.SetActive (true);
            speed = 0f;
            win = true;
            int unlockLevel = SceneManager.GetActiveScene().buildIndex + 1;
            Debug.Log(unlockLevel);
            PlayerPrefs.SetInt(unlockLevel.ToString(), 1);
            cheer.Play();

        }
    }
    //--------------------------------------------------
    //WHEN THE PLAYER TRIGGERS THE DRONES/WALL
    //--------------------------------------------------
    void OnTriggerEnter (Collider other) {
        //METHOD TO MARK THE CORRECT AND INCORRECT BEATS, EXPLAINED BELOW
        if (other.gameObject.tag == "BassDrum"|| other.gameObject.tag == "BD1" || other.gameObject.tag == "BD2" || other.gameObject.tag == "BD3" || other.gameObject.tag == "BD4" || other.gameObject.tag == "BD5" || other.gameObject.tag == "BD6" || other.gameObject.tag == "Snare" || other.gameObject.tag == "HiHat" || other.gameObject.tag == "OpenHH") {
            tempBD = other.gameObject;
            pendingBDs.Enqueue(tempBD);
            Debug.Log(transform.position.x);
            Debug.Log(tempBD.transform.position.x);
            Invoke("FailEx",0.02f);
        }
            
        if (other.gameObject.name == "StartTrigger") {
            anim.SetInteger ("State", 20);
            start = true;
            fallPosX = transform.position.x;
            Debug.Log(fallPosX);
        }   

        //If the player triggers the wall the lives decreases by 1
        if (other.gameObject.tag == "Wall") {
            LivesManager.LoseLives (1);
        die.Play();
        }

        if (other.gameObject.tag == "Awake")
        {
            triggerAwake = true;
            // These are started unconditionally. Entering Awake again restarts both tracks from
            // their playback position handling in AudioSource.Play.
            Bass.Play();
            Drums.Play();
            anim.SetInteger("State", 10);
        }
  }
    //-------------------------------------------
    //FUNCTION TO ACTIVATE THE KICK VIA INPUT KEY
    //-------------------------------------------
    public void Kick () {
        // triggerOff blocks repeated kicks for 0.33 s. A press inside that window is ignored
        // entirely, not queued.
        if(!triggerOff) {
            triggerOff = true;
            anim.SetTrigger("Kick&HH");
            kick = true;
            Invoke("ResetTriggerOff", 0.33f);
        }
    }
    //----------------------------------------------
    //FUNCTION TO ACTIVATE THE PUNCH VIA INPUT KEY
    //----------------------------------------------
    public void Punch () {
        if(!triggerOffPunch) {
          triggerOffPunch = true;
          anim.SetTrigger ("Punch&HH");
          punch = true;
          Invoke("ResetTriggerOffPunch", 0.33f);
        }
    }
    //-----------------------
    //FUNCTION TO HURT PLAYER
    //----------------------
    public void Hurt () {
        anim.SetTrigger ("HurtTrigger");
        anim.ResetTrigger("Punch&HH");
        anim.ResetTrigger("Kick&HH");
    }
    //--------------------------------------
    //FUNCTION TO MOVE PLAYER WITH INPUT KEY 
    //--------------------------------------
    void MovePlayer(float playerSpeed) {
        if (!win && state != 1) {
            rb.velocity = new Vector3(playerSpeed, rb.velocity.y, 0);
        }  
    }
    //--------------------------------------
    //FUNCTION TO FLIP CHARACTER WHEN IT TURNS
    //--------------------------------------
    void Flip() {   
        // The two rotations (253 and 87 degrees) are the left and right facings. facingRight
        // starts false, so the first rightward move turns the model.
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
        // A miss is only registered when the beat still exists and neither kick trigger recorded a
        // success within the 0.02 s delay.
        if ( tempBD != null && !KickTriggerForSingles.vSuc && !KickTrigger.vSuc) {
            xPos = tempBD.transform.position;
            xPos.z = 0f; //IF FOR MOVING THE X UP IF THE BEAT IS HIGH
            // The X is raised by beat type: hi-hats go highest, bass drums lowest, and other beats
            // in between.
            if (tempBD.gameObject.tag == "HiHat" || tempBD.gameObject.tag == "OpenHH") {
                xPos.y += 1.8f;
            }
            else if (tempBD.gameObject.tag == "BD1" ||  tempBD.gameObject.tag == "BD2" || tempBD.gameObject.tag == "BD3" || tempBD.gameObject.tag == "BD4" || tempBD.gameObject.tag == "BD5" || tempBD.gameObject.tag == "BD6")
            {
            xPos.y += 0.8f;
            }
            else {
            xPos.y += 1.2f;
            }
            //INSTANTIATES AND FADES OUT THE X
            GameObject newX = Instantiate(X, xPos, X.transform.rotation);
            newX.GetComponent<Animator>().SetTrigger("XVFadeOut");
            Destroy(tempBD);
            fail = true;
            Invoke("ResetFail", 0.15f);
            // Lives are taken from LivesManagerBass, which is the counter the death check in
            // Update reads.
            LivesManagerBass.LoseLives(1);
            die.Play();
            Hurt();
        }
    }
    //FUNCTION TO SET TRIGGEROFF FALSE
    void ResetTriggerOff() {
        triggerOff = false;
        // The animator trigger is cleared too, so a kick queued but not yet consumed cannot play
        // after the lockout ends.
        anim.ResetTrigger("Kick&HH");
    }
    //FUNCTION TO SET TRIGGEROFFPUNCH FALSE
    void ResetTriggerOffPunch()
    {
        triggerOffPunch = false;
        anim.ResetTrigger("Punch&HH");
    }
    //------------------------------------------------
    //FUNCTION TO MARK WHEN LEVELS ARE COMPLETED AND WHEN PLAYER WINS
    //------------------------------------------------
    IEnumerator Win() {
        Debug.Log(PlayerPrefs.GetInt("Acumm"));
        // This is set before waiting, so the per-frame check in Update cannot start Win() again
        // during the delay.
        endOfFor = true;
        yield return new WaitForSeconds(0.5f);
        nextCanvas.SetActive (true);
        speed = 0f;
        win = true;
        // The next scene's build index is used as the unlock key, for example build index 2 sets
        // key "3" to 1.
        int unlockLevel = SceneManager.GetActiveScene().buildIndex + 1;
        Debug.Log(unlockLevel);
        PlayerPrefs.SetInt(unlockLevel.ToString(), 1);
        if (!exit)
        {
            yield return new WaitForSeconds(0.5f);
            // This adds one point per 0.03 s until Acumm is reached. An Acumm of 40 takes about
            // 1.2 s, and 0 adds nothing.
            for (i=0;i<PlayerPrefs.GetInt("Acumm");)
            {
                yield return new WaitForSeconds(0.03f);
                add = PlayerPrefs.GetInt("PlayerScore")+1;
                PlayerPrefs.SetInt("PlayerScore", add);
                soundScore.Play(); 
                i++;
            }
            exit=true;
        }
    }
}
