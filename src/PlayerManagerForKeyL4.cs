/*
 * Controls the player in a level that begins in a combat mode and switches to arrow-key movement.
 * Update pauses on Escape, runs a one-time death sequence when lives reach zero, and otherwise
 * reads the arrows. Until MoveToKeySceneL1.key is set, down and right raise the static kick and
 * punch flags; after that, arrows set a speed that MovePlayer applies. Notes entering the trigger
 * are judged by FailEx shortly after, and touching a coin starts Win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class PlayerManagerForKeyL4 : MonoBehaviour
{
    public static int add;
    private int i;
    public GameObject pauseMenu;
    private Vector3 xPos;
    public GameObject X;
    private GameObject tempBD;
    /// <summary>
    /// Each Enqueue in OnTriggerEnter is paired with one delayed FailEx that dequeues, so notes are
    /// judged in the order they arrived.
    /// </summary>
    private Queue<GameObject> pendingBDs=new Queue<GameObject>();
    public static bool fail;
    private Animator anim;
    private Animator camAnim;
    private Rigidbody rb;
    private AudioSource die, HHPlayback, SnarePlayback;
    public float speedX, speedXKey, jumpSpeedY;
    public static float fallPosX;
    private bool facingRight, kicking, punching, rolling, start, win, kickAndHH, punchAndHH, exit, endOfFor, StopDead;
    public static bool triggerAwake, kick, punch, high;
    private float speed;
    private int state;
    public GameObject mySecondCanvas;
    private AudioSource audioPlayK;
    private AudioSource soundScore;
    private Vector3 desiredPosition;
    private BoxCollider vert, hori;
    public static AudioSource Bass, Drums;
    public GameObject nextCanvas;
    public static bool dead;

    private void Start()
    {
        AdPlacementBanner.fail=false;
        StopDead=false;
        PlayerPrefs.SetInt("Acumm",0);
        endOfFor=false;
        i=0;
        exit=false;
        MoveToBassSceneL1.bass=false;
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
        facingRight=true;
        desiredPosition=transform.position;
        anim=GetComponent<Animator>();
        rb=GetComponent<Rigidbody>();
        state=0;
        // Components are bound by order: collider 0 is the horizontal box and collider 1 the
        // vertical one, and audio sources 0 to 3 are die, Drums, Bass and soundScore. Fewer
        // components throw IndexOutOfRangeException.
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
        // GetKey is true on every frame the key is held, so the pause is reapplied on each of
        // those frames. Update keeps running at timeScale 0.
        if (Input.GetKey(KeyCode.Escape) && !win && !dead)
		{
			Time.timeScale=0f;
            Drums.Pause();
            Bass.Pause();
            Sphere.Pause();
            Sphere1.Pause();
            Sphere2.Pause();
            Sphere3.Pause();
            Sphere4.Pause();
            pauseMenu.SetActive(true);
		}
        else{
            // Cached for OnCollisionEnter and MovePlayer, which treat state 1, the value set on
            // death below, as dead.
            state=anim.GetInteger("State");
            
            // StopDead limits this block to the first frame with no lives, so the ad death count
            // rises only once.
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
            if(MoveToKeySceneL1.key)
            {
                rb.useGravity=true;
                // This is scheduled again on every key-mode frame, and each call fires one second
                // later. Every repeat sets the same enabled flags, so the vertical box ends up on
                // and the horizontal box off.
                Invoke("SwitchBoxForKey",1);
                state=anim.GetInteger("State");
                // Uses the speed set on earlier frames, so a key press takes effect on the next
                // frame.
                MovePlayer(speed);
               
                // Arrow input is read only after the Awake trigger has been entered.
                if(triggerAwake)
                {
                    if(Input.GetKeyDown(KeyCode.RightArrow)&&!win)
                    {
                        speed=speedXKey;
                        Flip();
                        anim.SetInteger("State",0);
                    }
                    // Releases are not gated by win, so letting go of an arrow always sets speed
                    // to zero.
                    if(Input.GetKeyUp(KeyCode.RightArrow))
                    {
                        speed=0;
                        anim.SetInteger("State",10);
                    }
                    if(Input.GetKeyDown(KeyCode.LeftArrow)&&!win)
                    {
                        speed=-speedXKey;
                        Flip();
                        anim.SetInteger("State",0);
                        
                    }
                    if(Input.GetKeyUp(KeyCode.LeftArrow))
                    {
                        speed=0;
                        anim.SetInteger("State",10);
                    }
                }
            }
            else
            {
                if(!MoveToBassSceneL1.bass&&state!=1)
                {
                    if(Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        Kick();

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
        }
    }
    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag=="Sword"&&state!=1)
        {
            LivesManager.LoseLives(1);
            ScoreManager.LosePoints(50);
            anim.SetTrigger("HurtTrigger");
            die.Play();
        }
        // Only objects named exactly coin or coin (1) count. Each contact starts another Win
        // coroutine, and the exit flag in Win lets only the first one run the score tally.
        if((other.gameObject.name=="coin"||other.gameObject.name=="coin (1)")&&state!=1)
        {
            CompletedScore.AddPoints(100);
            anim.SetInteger("State",7);
            speed=0;
            StartCoroutine(Win());
            
        }
        
    }
    /// <summary>
    /// Notes are not judged at once: FailEx runs 0.02 seconds later, and only then are the two kick
    /// triggers' vSuc flags read.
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
        if(other.gameObject.name=="StartTrigger")
        {
            anim.SetInteger("State",20);
            start=true;

            fallPosX=transform.position.x;
            Debug.Log(fallPosX);
        }
        
        if(other.gameObject.tag=="Wall")
        {
            LivesManager.LoseLives(1);
            die.Play();
        }
        // Starts the music and sets MoveToKeySceneL1.key, which moves Update into its movement
        // branch on the next frame. triggerAwake lets arrow input through.
        if(other.gameObject.tag=="Awake")
        {
            triggerAwake=true;
            Bass.Play();
            Drums.Play();
            anim.SetInteger("State",10);
            MoveToBassSceneL1.bass=false;
            MoveToKeySceneL1.key=true;
            start=true;
        }
    }
    public void Kick()
    {
        kick=true;
        anim.SetTrigger("Kick&HH");
        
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
    /// <summary>
    /// Only x is driven. y keeps the physics velocity so gravity still acts, and z is pinned to 0.
    /// </summary>
    void MovePlayer(float playerSpeed)
    {
        if(!win&&state!=1)
            rb.velocity=new Vector3(playerSpeed,rb.velocity.y,0);
    }
    /// <summary>
    /// Rotates only when the sign of speed disagrees with facingRight; zero speed keeps the current
    /// facing. A speed of -speedXKey while facing right sets yaw 253, and a later positive speed
    /// sets yaw 87.
    /// </summary>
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
    /// A note that is already destroyed compares equal to null in Unity and is skipped. Every note
    /// is also skipped while either vSuc is set. Otherwise the X marker is placed at the note with
    /// z set to 0. It is raised 1.8 for HiHat or OpenHH, 0.8 for the BD1 to BD6 tags, and 1.2 for
    /// Snare, the only other tag that is queued.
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
                xPos.y+=.8f;
            else
                xPos.y+=1.2f;
            GameObject newX=Instantiate(X,xPos,X.transform.rotation);
            newX.GetComponent<Animator>().SetTrigger("XVFadeOut");
            Destroy(tempBD);
            fail=true;
            Invoke("ResetFail",.15f);
            LivesManager.LoseLives(1);
            die.Play();
            Hurt();
            
        }
        
    }
    /// <summary>
    /// Sets endOfFor before its first wait. After 0.5 seconds it shows the next canvas and sets
    /// win, which stops MovePlayer and pausing. It then unlocks the next build index under a key
    /// equal to that index as text.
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
        // exit is set before the wait, so any Win that reaches this check later skips the tally.
        // Each pass re-reads Acumm and adds one point every 0.03 seconds; with Acumm at 10,
        // PlayerScore rises by 10 over about 0.3 seconds.
        if(!exit)
        {
            exit=true;
            yield return new WaitForSeconds(.5f);
            for(i=0;i<PlayerPrefs.GetInt("Acumm");i++)
            {
                yield return new WaitForSeconds(.03f);
                Debug.Log(PlayerPrefs.GetInt("PlayerScore"));
                add=PlayerPrefs.GetInt("PlayerScore") + 1;
                PlayerPrefs.SetInt("PlayerScore",add);
                soundScore.Play();

            }
        }
    }
}
