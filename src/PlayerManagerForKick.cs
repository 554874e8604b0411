/*
 * Controls the player in a kick level. Until the start flag or PlayLoopAtCompletion is set, the
 * player glides right on its own, and a touch or the down arrow fires a kick limited to one every
 * 0.33 seconds. Notes entering the trigger are queued and judged by FailEx 0.02 seconds later; a
 * miss costs a life and 20 points. Win starts once ScoreManager.result equals exactly 1, unlocks
 * the next scene and tallies the Acumm count into PlayerScore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class PlayerManagerForKick : MonoBehaviour
{
    private int  score;
    private int currentAcumm;
    private int i;
    public static int add;
    public GameObject pauseMenu;
    private Vector3 xPos;
    public GameObject X;
    private GameObject tempBD;
    /// <summary>
    /// Filled in OnTriggerEnter and drained one note per FailEx call, so notes are judged in
    /// arrival order.
    /// </summary>
    private Queue<GameObject> pendingBDs=new Queue<GameObject>();
    public static bool fail;
    private Animator anim;
    private Animator camAnim;
    private Rigidbody rb;
    private AudioSource die, HHPlayback, SnarePlayback, soundScore;
    public float speedX, speedXKey, jumpSpeedY;
    public static float fallPosX;
    /// <summary>
    /// triggerOff is shared by touch and keyboard kicks and cleared by ResetTriggerOff. endOfFor
    /// keeps Update from starting Win more than once.
    /// </summary>
    private bool facingRight, kicking, punching, rolling, start, win, kickAndHH, punchAndHH, triggerOff, exit, endOfFor, StopDead;
    public static bool triggerAwake, kick, punch, high;
    private float speed;
    private int state;
    public GameObject mySecondCanvas;
    private AudioSource audioPlayK;
    private Vector3 desiredPosition;
    private BoxCollider vert, hori;
    private AudioSource Bass, Drums;
    public GameObject nextCanvas;
    public static bool dead;
    float timer;

    private void Start()
    {
        AdPlacementBanner.fail=false;
        StopDead=false;
        PlayerPrefs.SetInt("Acumm",0);
        endOfFor=false;
        i=0;
        exit=false;
        triggerOff=false;
        dead=false;
        fail=false;
        win=false;
        kickAndHH=false;
        punchAndHH=false;
        start=false;
        triggerAwake=false;
        kick=false;
        punch=false;
        high=false;
        PlayerPrefs.SetInt("Acumm",0);
        desiredPosition=transform.position;
        anim=GetComponent<Animator>();
        rb=GetComponent<Rigidbody>();
        state=0;
        // Needs at least two BoxColliders and four AudioSources, bound by order; audio sources 0
        // to 3 are die, Drums, Bass and soundScore.
        BoxCollider[] colliders = GetComponents<BoxCollider>();
        hori=colliders[0];
        vert=colliders[1];

        AudioSource[] audios = GetComponents<AudioSource>();
        die=audios[0];
        Drums=audios[1];
        Bass=audios[2];
        soundScore=audios[3];
        soundScore.volume=.3f;
    }
    

    // Update is called once per frame
    private void Update()
    {
        Debug.Log(PlayerPrefs.GetInt("Acumm"));
        if(Input.touchCount>0)
        {
            // Only the Began phase of the first touch fires, and only while triggerOff is clear.
            // The 0.33 second delay then reopens kicking.
            if(Input.GetTouch(0).phase==TouchPhase.Began&&!triggerOff)
            {
                triggerOff=true;
                Kick();
                Invoke("ResetTriggerOff",.33f);
                
            }
        }
        // Only the menu is shown here; the audio is not paused. GetKey reapplies the pause on each
        // frame the key is held.
        if (Input.GetKey(KeyCode.Escape) && !win && !dead)
		{
			Time.timeScale=0.0f;
            pauseMenu.SetActive(true);
        }
        else{
            // Win sets endOfFor before its first yield, which StartCoroutine reaches
            // synchronously, so the coroutine is started at most once from here.
            if(ScoreManager.result==1f&&!endOfFor)
            {
                StartCoroutine(Win());
            }
            state=anim.GetInteger("State");
            if(state!=1&&!start&&!PlayLoopAtCompletion.playLoopAtCompletion)
            {
                // The target runs ahead at 50 units per second while MoveTowards caps the player
                // at 3, so the player moves right at a steady 3 units per second. At 60 frames per
                // second, the target gains about 0.83 units per frame and the player 0.05.
                desiredPosition +=Vector3.right * 50 * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, desiredPosition, 3 * Time.deltaTime);
            }
            if(PlayLoopAtCompletion.playLoopAtCompletion)
            {
                // Reapplied on every frame while the completion loop plays.
                anim.SetInteger("State",7);
            }
            if(LivesManager.lives<=0&&!StopDead)
            {
                
                speed=0f;
                anim.SetInteger("State",1);
                Drums.Stop();
                Bass.Stop();
                mySecondCanvas.SetActive(true);
                Debug.Log("Dead");
                dead=true;
                AdPlacement.AddDieTime();
                AdPlacementBanner.fail=true;
                StopDead=true;
            }
            // Uses the same rate limit as the touch path, shared through triggerOff.
            if(Input.GetKeyDown(KeyCode.DownArrow)&&!triggerOff)
            {
                triggerOff=true;
                Kick();
                Invoke("ResetTriggerOff",.33f);

            }
            if(Input.GetKeyUp(KeyCode.DownArrow))
            {
                StopKick();

            }
            if(Input.GetKeyDown(KeyCode.RightArrow))
            {
                Punch();
            }
            if(Input.GetKeyUp(KeyCode.RightArrow))
            {
                StopPunch();
            }
            if(Input.GetKeyDown(KeyCode.UpArrow))
            {
                Debug.Log(transform.position.x);
            }

        }
    }
    /// <summary>
    /// The vSuc flags are read only when FailEx runs, 0.02 seconds after the note enters.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
 
        if(other.gameObject.tag=="BD1"||other.gameObject.tag=="BD2"||other.gameObject.tag=="BD3"||other.gameObject.tag=="BD4"||other.gameObject.tag=="BD5"||other.gameObject.tag=="BD6"||other.gameObject.tag=="Snare"||other.gameObject.tag=="HiHat"||other.gameObject.tag=="OpenHH")
        {
            tempBD=other.gameObject;
            pendingBDs.Enqueue(tempBD);
            Debug.Log(transform.position.x);
            Debug.Log(tempBD.transform.position.x);
            Invoke("FailEx",.02f);
            
        }

    }
    public void Kick()
    {
        kick=true;
        anim.SetTrigger("KickTrigger");
    }
    public void Punch()
    {
        punch=true;
        anim.SetTrigger("Punch&HH");
    }
    public void Hurt()
    {
        anim.SetTrigger("HurtTrigger");
        anim.ResetTrigger("Punch&HH");
        anim.ResetTrigger("Kick&HH");
    }
    void MovePlayer(float playerSpeed)
    {
        if(!win&&state!=1)
            rb.velocity=new Vector3(playerSpeed,rb.velocity.y,0);
    }
    void Flip()
    {
        if(speed<0&&facingRight)
        {
            facingRight=!facingRight;
            transform.localRotation=Quaternion.Euler(0,253,0);
        }
        if(speed>0&&!facingRight){
            facingRight=!facingRight;
            transform.localRotation=Quaternion.Euler(0,87,0);

        }
    }
    public void MoveRight()
    {
        
        if(triggerAwake&&!win)
        {
            speed=speedXKey;
            Flip();
            anim.SetInteger("State",0);

        }
    }
    public void MoveLeft()
    {
        if(triggerAwake&&!win)
        {
            speed=-speedXKey;
            Flip();
            anim.SetInteger("State",0);
        }
    }
    public void Stop()
    {
        
            speed=0;
            anim.SetInteger("State",10);
    }
    public void StopKick()
    {
        kick=false;
    }
    public void StopPunch()
    {
        punch=false;
    }
    private void SwitchBoxForKey()
    {
        vert.enabled=true;
        hori.enabled=false;
    }
    void ResetFail()
    {
        fail=false;
    }
    /// <summary>
    /// Skips notes that are already destroyed, which compare equal to null in Unity, and every note
    /// while either vSuc is set. Markers for BD1 to BD6 sit 2.4 up and 0.8 right of the note, HiHat
    /// and OpenHH markers 1.8 up, and Snare markers 1.2 up; z is pinned to 0.
    /// </summary>
    void FailEx()
    {
        tempBD=pendingBDs.Dequeue();
        if(tempBD!=null&&!KickTriggerForSingles.vSuc&&!KickTrigger.vSuc)
        {
            xPos=tempBD.transform.position;
            xPos.z=0;
            
            if(tempBD.gameObject.tag=="HiHat"||tempBD.gameObject.tag=="OpenHH")
                xPos.y+=1.8f;
            else if(tempBD.gameObject.tag=="BD1"||tempBD.gameObject.tag=="BD2"||tempBD.gameObject.tag=="BD3"||tempBD.gameObject.tag=="BD4"||tempBD.gameObject.tag=="BD5"||tempBD.gameObject.tag=="BD6")
            {
                xPos.y+=2.4f;
                xPos.x+=.8f;
            }
            else
                xPos.y+=1.2f;
            GameObject newX=Instantiate(X,xPos,X.transform.rotation);
            newX.GetComponent<Animator>().SetTrigger("XVFadeOut");
            Destroy(tempBD);
            fail=true;
            Invoke("ResetFail",.15f);
            LivesManager.LoseLives(1);
            CompletedScore.LosePoints(20);
            die.Play();
            Hurt();
            
        }
        
    }
    void NextCanvas()
    {
        nextCanvas.SetActive(true);
    }
    /// <summary>
    /// Also clears a KickTrigger that was set but not consumed, so it cannot fire after the
    /// cooldown.
    /// </summary>
    void ResetTriggerOff()
    {
        triggerOff=false;
        anim.ResetTrigger("KickTrigger");
    }
    /// <summary>
    /// After 0.5 seconds this shows the next canvas, sets win and unlocks the next build index. The
    /// tally then adds one PlayerScore point every 0.03 seconds and re-reads Acumm on each pass.
    /// exit is set only after the loop ends.
    /// </summary>
    private IEnumerator Win()
    {
        endOfFor=true;
        yield return new WaitForSeconds(.5f);
        nextCanvas.SetActive(true);
        speed=0;
        win=true;
        int unlockLevel=SceneManager.GetActiveScene().buildIndex + 1;
        Debug.Log(unlockLevel);
        PlayerPrefs.SetInt(unlockLevel.ToString(),1);
        if(!exit)
        {
            yield return new WaitForSeconds(.5f);
            for(i=0;i<PlayerPrefs.GetInt("Acumm");i++)
            {
                yield return new WaitForSeconds(.03f);
                Debug.Log(PlayerPrefs.GetInt("PlayerScore"));
                add=PlayerPrefs.GetInt("PlayerScore") + 1;
                PlayerPrefs.SetInt("PlayerScore",add);
                soundScore.Play();

            }
            exit=true;
        }
    }
}
