/*
 * Controls the player in a stage whose hit objects carry hi-hat, open hi-hat and snare tags. Each
 * frame it reads touch and arrow keys, pushes the character forward, and sets Animator states and
 * triggers. When a tagged object enters the trigger, it is queued and judged 0.02 seconds later by
 * FailEx. FailEx costs a life and marks the miss unless a KickTrigger vSuc flag is set. When
 * LivesManager lives reach zero, the death canvas is shown once. When ScoreManager.result reaches
 * 1, Win unlocks the next build index and counts the stored "Acumm" tally into "PlayerScore".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class PlayerManagerForHH : MonoBehaviour {

	public static int add;
	int i;
	
	public GameObject pauseMenu;
	Vector3 xPos;
	public GameObject X;
	GameObject tempBD;
	/// <summary>
	/// Holds each tagged object from OnTriggerEnter until its delayed FailEx call dequeues it. One
	/// Invoke is scheduled per Enqueue, so the queue and the pending calls stay in step and the
	/// oldest entry is judged first.
	/// </summary>
	Queue<GameObject> pendingBDs = new Queue<GameObject>();

	/// <summary>
	/// Set true for 0.15 seconds after each miss in FailEx, then cleared by ResetFail; static so
	/// other scripts can read it.
	/// </summary>
	public static bool  fail;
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
	bool kicking;
	bool punching;
	bool rolling;
	bool start;
	bool win;

	bool kickAndHH;
	bool punchAndHH;

	/// <summary>
	/// Blocks further High calls from touch or the Up arrow until ResetTriggerOff runs, 0.3 or 0.33
	/// seconds later.
	/// </summary>
	bool triggerOff;

	bool exit;
	/// <summary>
	/// Keeps Update from starting the Win coroutine again on later frames once ScoreManager.result
	/// is 1.
	/// </summary>
	bool endOfFor;
	/// <summary>
	/// Limits the death branch in Update to the first frame on which lives reach zero.
	/// </summary>
	bool StopDead;

	public static bool triggerAwake;

	public static bool kick;
	public static bool punch;
	public static bool high;

	float speed;
	int state;

	public GameObject mySecondCanvas;

	AudioSource audioPlayK;

	Vector3 desiredPosition;

	BoxCollider vert;
	BoxCollider hori;
	AudioSource Bass;
	AudioSource Drums;
	AudioSource soundScore;

	public GameObject nextCanvas;

	public static bool dead;


	// Use this for initialization
	void Start () {
		// Static fields keep their values across scene loads, so each one is reset here before
		// play starts.
		AdPlacementBanner.fail = false;
		StopDead = false;
		// Zeroes the tally that Win later counts into PlayerScore.
		PlayerPrefs.SetInt("Acumm", 0);
		endOfFor = false;
		i = 0;
		exit = false;
		triggerOff = false;
		dead = false;
		fail = false;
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
		// Depends on component order: the first BoxCollider is taken as horizontal and the second
		// as vertical. With fewer than two, indexing throws here.
		hori = colliders [0];
		vert = colliders [1];
		// Expects at least four AudioSources, in the order death sound, drums, bass, score tick.
		AudioSource[] audios = GetComponents<AudioSource>();
		die = audios [0];
		Drums = audios [1];
		Bass = audios [2];
		soundScore = audios [3];
		soundScore.volume = 0.3f;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0)
		{
			// Only the Began phase of the first touch counts, so a held finger fires High once;
			// triggerOff then locks it out for 0.3 seconds.
			if (Input.GetTouch(0).phase == TouchPhase.Began  && !triggerOff)
			{
				triggerOff = true;
				High();
				Invoke ("ResetTriggerOff", 0.3f);
			}
		}
		// Holding Escape pauses by setting Time.timeScale to 0. Invoke delays and WaitForSeconds
		// in this class stall until the time scale is restored.
		if (Input.GetKey (KeyCode.Escape) && !win && !dead) {
			Time.timeScale = 0;
			PlayHH.Pause ();
			pauseMenu.SetActive (true);
		} else {
			if (ScoreManager.result == 1 && !endOfFor) {
				StartCoroutine (Win ());
			}
			state = anim.GetInteger ("State");
			// The target runs ahead at 50 units per second while the character chases it at 3, so
			// its speed stays capped at 3. At 60 fps the target gains about 0.83 and the player
			// about 0.05 per frame. This stops in death state 1, after StartTrigger, or while the
			// completion loop plays.
			if (state != 1 && !start && !PlayLoopAtCompletion.playLoopAtCompletion) {
				desiredPosition += Vector3.right * 50* Time.deltaTime;
				transform.position = Vector3.MoveTowards (transform.position, desiredPosition, 3 *  Time.deltaTime );
			}

			if (PlayLoopAtCompletion.playLoopAtCompletion) {
				anim.SetInteger("State", 7);
			}
			if (LivesManager.lives <= 0 && !StopDead) {
				speed = 0;
				anim.SetInteger ("State", 1);
				Drums.Stop ();
				Bass.Stop ();
				mySecondCanvas.SetActive (true);
				Debug.Log ("Dead");
				dead = true;
				AdPlacement.AddDieTime ();
				AdPlacementBanner.fail = true;
				StopDead = true;
			}
			

			if (MoveToBassSceneL1.bass) {
				rb.useGravity = false;
				vert.enabled = false;
				hori.enabled = true;
			}
			// In key mode, gravity returns and SwitchBoxForKey swaps to the vertical collider
			// after one second. The arrows only steer once the Awake trigger has set triggerAwake.
			if (MoveToKeySceneL1.key) {
				rb.useGravity = true;
				Invoke ("SwitchBoxForKey",1f);
				state = anim.GetInteger ("State");
				MovePlayer (speed);
				if (triggerAwake) {
					if (Input.GetKeyDown (KeyCode.RightArrow) && !win) {
						speed = speedXKey;
						Flip ();
						anim.SetInteger ("State", 0);
					}
					if (Input.GetKeyUp (KeyCode.RightArrow)) {
						speed = 0;
						anim.SetInteger ("State", 10);
					}
					if (Input.GetKeyDown (KeyCode.LeftArrow) && !win) {
						speed = -speedXKey;
						Flip ();
						anim.SetInteger ("State", 0);
					}
					if (Input.GetKeyUp (KeyCode.LeftArrow)) {
						speed = 0;
						anim.SetInteger ("State", 10);
					}
				}			

			} else if (!MoveToBassSceneL1.bass && state != 1) {
				// Outside bass and key modes, Down kicks, Right punches and Up jumps high. The
				// kick and punch flags stay true only while their key is held.
				if (Input.GetKeyDown (KeyCode.DownArrow)) {
					Kick ();
				}
				if (Input.GetKeyUp (KeyCode.DownArrow)) {
					StopKick ();
				}
				if (Input.GetKeyDown (KeyCode.RightArrow)) {
					Punch ();
				}
				if (Input.GetKeyUp (KeyCode.RightArrow)) {
					StopPunch ();
				}
				if (Input.GetKeyDown (KeyCode.UpArrow) && !triggerOff) {
					triggerOff = true;
					High ();
					Invoke ("ResetTriggerOff", 0.33f);
				}
			}
		}
	}

	/// <summary>
	/// Nothing here applies in death state 1. An SP-tagged object costs one life and 50 points. A
	/// coin adds 100 points per remaining life (3 lives give 300) and ends the stage directly,
	/// without the Win coroutine.
	/// </summary>
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == "SP" && state != 1) {
			LivesManager.LoseLives (1);
			ScoreManager.LosePoints(50);
			anim.SetTrigger ("HurtTrigger");
			die.Play ();
		}
		if ((other.gameObject.name == "coin" || other.gameObject.name == "coin (1)") && state != 1) {
			ScoreManager.AddPoints (LivesManager.lives * 100);
			anim.SetInteger ("State", 7);
			nextCanvas.SetActive (true);
			speed = 0;
			win = true;
		}
	}

	/// <summary>
	/// Tagged objects are not judged at once: each is queued and judged 0.02 seconds later by
	/// FailEx, leaving that window for another script to set its vSuc flag.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "HH1" || other.gameObject.tag == "HH2" || other.gameObject.tag == "HH3" || other.gameObject.tag == "HH4" || other.gameObject.tag == "HH5" || other.gameObject.tag == "HH6" || other.gameObject.tag == "Snare" || other.gameObject.tag == "HiHat" || other.gameObject.tag == "OpenHH" || other.gameObject.tag == "OpenHH1" || other.gameObject.tag == "OpenHH2" ) {
			tempBD = other.gameObject;
			pendingBDs.Enqueue(tempBD);
			Debug.Log (transform.position.x);
			Debug.Log (tempBD.transform.position.x);
			Invoke ("FailEx", 0.02f);
		}
		// Records fallPosX and, through start, halts the automatic forward movement in Update.
		if (other.gameObject.name == "StartTrigger") {
			anim.SetInteger ("State", 20);
			start = true;
			fallPosX = transform.position.x;
			Debug.Log(fallPosX);
		}
		if (other.gameObject.tag == "Wall") {
			LivesManager.LoseLives (1);
			die.Play ();
		}
		// Enables arrow steering in key mode and starts the drums and bass.
		if (other.gameObject.tag == "Awake") {
			triggerAwake = true;
			Bass.Play ();
			Drums.Play ();
			anim.SetInteger ("State", 10);
		}
	}

	public void Kick() {
		kick = true;
		anim.SetTrigger ("KickTrigger");
	}

	public void High() {
		high = true;
		anim.SetTrigger ("HighTrigger");
	}

	public void Punch() {
		punch = true;
		anim.SetTrigger ("Punch&HH");
	}

	/// <summary>
	/// Clears attack triggers that have not yet been consumed, so they do not fire after the hurt
	/// animation.
	/// </summary>
	public void Hurt() {
		anim.SetTrigger ("HurtTrigger");
		anim.ResetTrigger ("Punch&HH");
		anim.ResetTrigger ("Kick&HH");
	}
	/// <summary>
	/// Sets only the horizontal velocity and keeps the current vertical velocity, so gravity still
	/// acts; it does nothing after a win or in death state 1.
	/// </summary>
	void MovePlayer(float playerSpeed) {
		if (!win && state != 1) {
			rb.velocity = new Vector3 (playerSpeed, rb.velocity.y, 0);
		}
	}
	/// <summary>
	/// Turns the model only when the sign of speed disagrees with facingRight; a speed of zero
	/// leaves the rotation unchanged.
	/// </summary>
	void Flip () {
		if (speed < 0 && facingRight) {
			facingRight = !facingRight;
			transform.localRotation = Quaternion.Euler(0f, 253f, 0f);

		}
		if (speed > 0 && !facingRight) {
			facingRight = !facingRight;
			transform.localRotation = Quaternion.Euler(0f, 87f, 0f);

		}
	}

	/// <summary>
	/// Button counterparts of the arrow handling in Update, active only after Awake and before a
	/// win.
	/// </summary>
	public void MoveRight () {
		if (triggerAwake && !win) {
			speed = speedXKey;
			Flip();
			anim.SetInteger ("State", 0);
		}
	}

	public void MoveLeft () {
		if (triggerAwake && !win) {
			speed = -speedXKey;
			Flip ();
			anim.SetInteger ("State", 0);
		}
		
	}

	public void Stop () {
		speed = 0;
		anim.SetInteger ("State", 10);
	}

	public void StopKick() {
		kick = false;
	}

	public void StopPunch () {
		punch = false;
	}

	void SwitchBoxForKey() {
		vert.enabled = true;
		hori.enabled = false;
	}

	void ResetFail() {
		fail = false;
	}

	/// <summary>
	/// Runs once per queued object. Unless either vSuc flag is set, it spawns a fading X above the
	/// object, destroys it, and costs one life and 20 CompletedScore points. Hi-hat tags raise the
	/// marker 2.4 and shift it 0.8 right, BD tags raise it 0.8, and others 1.2. For example, a
	/// Snare at (10, 1, 5) gets its marker at (10, 2.2, 0).
	/// </summary>
	void FailEx() {
		tempBD = pendingBDs.Dequeue();
		// Each call judges the note whose entry queued it.
		if (tempBD != null && !KickTriggerForSingles.vSuc && !KickTrigger.vSuc) {
			xPos = tempBD.transform.position;
			xPos.z = 0;
			if (tempBD.gameObject.tag == "HiHat" || tempBD.gameObject.tag == "OpenHH" || tempBD.gameObject.tag == "HH1" || tempBD.gameObject.tag == "HH2" || tempBD.gameObject.tag == "HH3" || tempBD.gameObject.tag == "HH4" || tempBD.gameObject.tag == "HH5" || tempBD.gameObject.tag == "HH6" || tempBD.gameObject.tag == "OpenHH1" || tempBD.gameObject.tag == "OpenHH2" || tempBD.gameObject.tag == "OpenHH3" ) {
				xPos.y = xPos.y + 2.4f;
				xPos.x = xPos.x + 0.8f;
			} else if (tempBD.gameObject.tag == "BD1" || tempBD.gameObject.tag == "BD2" || tempBD.gameObject.tag == "BD3" || tempBD.gameObject.tag == "BD4" || tempBD.gameObject.tag == "BD5" || tempBD.gameObject.tag == "BD6") {
				xPos.y = xPos.y + 0.8f;
			} else {
				xPos.y = xPos.y + 1.2f;
			}
			GameObject newX = Instantiate (X, xPos, X.transform.rotation);
			newX.GetComponent<Animator> ().SetTrigger ("XVFadeOut");
			Destroy (tempBD);
			fail = true;
			Invoke ("ResetFail", 0.15f);
			LivesManager.LoseLives (1);
			CompletedScore.LosePoints(20);
			die.Play ();
			Hurt ();
			}
		}

	/// <summary>
	/// Also clears HighTrigger, so a press the Animator did not consume does not fire later.
	/// </summary>
	void ResetTriggerOff () {
		triggerOff = false;
		anim.ResetTrigger ("HighTrigger");
	}

	/// <summary>
	/// After half a second, shows the next canvas, stops the player and writes 1 under the next
	/// build index as a string key; index 4 writes key "5". If exit is unset, it then waits another
	/// half second and adds 1 to PlayerScore per unit of Acumm.
	/// </summary>
	IEnumerator Win () {
		endOfFor = true;
		yield return new WaitForSeconds (0.5f);
		nextCanvas.SetActive (true);
		speed = 0;
		win = true;
		int unlockLevel = SceneManager.GetActiveScene (). buildIndex + 1;
		Debug.Log(unlockLevel);
		PlayerPrefs.SetInt (unlockLevel.ToString (), 1);
		if (!exit) {
			yield return new WaitForSeconds (0.5f);
			i = 0;
			// Acumm is reread on each pass and each step waits 0.03 seconds, so an Acumm of 100
			// takes about 3 seconds of ticks.
			while (i < PlayerPrefs.GetInt("Acumm")) {
				yield return new WaitForSeconds (0.03f);

				Debug.Log (PlayerPrefs.GetInt ("PlayerScore"));
				add = PlayerPrefs.GetInt ("PlayerScore") + 1;
				PlayerPrefs.SetInt ("PlayerScore", add);
				soundScore.Play ();
				i++;
			}
			exit = true;
		}
	}
}
