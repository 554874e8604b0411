/*
 * Controls the player in a stage that enters key mode at the Awake trigger. From then on, arrow
 * keys or the MoveLeft, MoveRight and Stop buttons set horizontal velocity under gravity. Objects
 * tagged BD, Snare, HiHat or OpenHH are queued on trigger entry and judged 0.02 seconds later by
 * FailEx. FailEx costs a LivesManagerBass life unless a KickTrigger vSuc flag is set. When lives
 * reach zero, the death canvas is shown once; touching a coin starts Win, which unlocks the next
 * build index and counts "Acumm" into "PlayerScore".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Controller for the key scenes; Drums and Bass are static so other scripts can reach
/// this scene's music.
/// </summary>
public class PlayerManagerForKey : MonoBehaviour {

	public static int add;
	int i;
	
	public GameObject pauseMenu;
	Vector3 xPos;
	public GameObject X;
	GameObject tempBD;
	/// <summary>
	/// One entry per pending FailEx call; the oldest entry is judged first.
	/// </summary>
	Queue<GameObject> pendingBDs = new Queue<GameObject>();

	/// <summary>
	/// True for 0.15 seconds after each miss, cleared by ResetFail.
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

	bool exit;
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
	AudioSource soundScore;

	Vector3 desiredPosition;

	BoxCollider vert;
	BoxCollider hori;
	public static AudioSource Bass;
	public static AudioSource Drums;

	public GameObject nextCanvas;

	public static bool dead;
	// Use this for initialization
	void Start () {
		// Resets static flags, which survive scene loads. This includes the bass flag another
		// scene may have left set, which would otherwise block the attack branch in Update.
		AdPlacementBanner.fail = false;
		StopDead = false;
		PlayerPrefs.SetInt("Acumm", 0);
		endOfFor = false;
		i = 0;
		exit = false;
		MoveToBassSceneL1.bass = false;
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
		// Starting right-facing means the first Right press leaves the rotation alone, while the
		// first Left press turns the model to 253 degrees.
		facingRight = true;
		desiredPosition = transform.position;
		anim = GetComponent<Animator>();
		rb = GetComponent<Rigidbody>();
		state = 0;
		BoxCollider[] colliders = GetComponents<BoxCollider>();
		// Assumes at least two BoxColliders, horizontal first, and at least four AudioSources in
		// the order death, drums, bass, score tick.
		hori = colliders [0];
		vert = colliders [1];
		AudioSource[] audios = GetComponents<AudioSource>();
		die = audios [0];
		Drums = audios [1];
		Bass = audios [2];
		soundScore = audios [3];
		soundScore.volume = 0.3f;
	}
	
	// Update is called once per frame
	void Update () {
	Debug.Log (PlayerPrefs.GetInt("Acumm"));			
			// Pausing sets the time scale to 0, pauses both music sources and calls Pause on
			// Sphere through Sphere4.
			if (Input.GetKey (KeyCode.Escape) && !win && !dead) {
			Time.timeScale = 0;
			Drums.Pause ();
			Bass.Pause ();
			Sphere.Pause ();
			Sphere1.Pause ();
			Sphere2.Pause ();
			Sphere3.Pause ();
			Sphere4.Pause ();
			pauseMenu.SetActive (true);
		} else {
			state = anim.GetInteger ("State");
			// Runs once, when LivesManagerBass lives first reach zero: it stops the music, shows
			// the death canvas and notifies the ad scripts.
			if (LivesManagerBass.lives <= 0 && !StopDead) {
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
			
			// Awake sets MoveToKeySceneL1.key, so after that trigger this branch handles all
			// movement.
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
				// Before key mode, Down and Right set the kick and punch flags only while held; Up
				// only logs the position.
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
				if (Input.GetKeyDown (KeyCode.UpArrow)) {
					Debug.Log (transform.position.x);

					
				}
			}
		}
	}

	/// <summary>
	/// A Sword costs one life and 50 points. A coin adds a flat 100 to CompletedScore and starts
	/// Win, which sets win only after half a second.
	/// </summary>
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == "Sword" && state != 1) {
			LivesManagerBass.LoseLives (1);
			ScoreManager.LosePoints(50);
			anim.SetTrigger ("HurtTrigger");
			die.Play ();
		}
		if ((other.gameObject.name == "coin" || other.gameObject.name == "coin (1)") && state != 1) {
			CompletedScore.AddPoints (100);
			anim.SetInteger ("State", 7);
			speed = 0;
			StartCoroutine (Win ());

		}
	}

	/// <summary>
	/// Queued objects wait 0.02 seconds for a vSuc flag before FailEx judges them.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "BD1" || other.gameObject.tag == "BD2" || other.gameObject.tag == "BD3" || other.gameObject.tag == "BD4" || other.gameObject.tag == "BD5" || other.gameObject.tag == "BD6" || other.gameObject.tag == "Snare" || other.gameObject.tag == "HiHat" || other.gameObject.tag == "OpenHH") {
			tempBD = other.gameObject;
			pendingBDs.Enqueue(tempBD);
			Debug.Log (transform.position.x);
			Debug.Log (tempBD.transform.position.x);
			Invoke ("FailEx", 0.02f);
		}
		if (other.gameObject.name == "StartTrigger") {
			anim.SetInteger ("State", 20);
			start = true;
			fallPosX = transform.position.x;
			Debug.Log(fallPosX);
		}
		if (other.gameObject.tag == "Wall") {
			LivesManagerBass.LoseLives (1);
			die.Play ();
		}
		// Besides starting the music, this switches the controller into key mode and sets start.
		if (other.gameObject.tag == "Awake") {
			triggerAwake = true;
			Bass.Play ();
			Drums.Play ();
			anim.SetInteger ("State", 10);
			MoveToBassSceneL1.bass = false;
			MoveToKeySceneL1.key = true;
			start = true;
		}
	}

	public void Kick() {
		kick = true;
		anim.SetTrigger ("Kick&HH");
	}

	public void Punch() {
		punch = true;
		anim.SetTrigger ("Punch&HH");
	}

	public void Hurt() {
		anim.SetTrigger ("HurtTrigger");
		anim.ResetTrigger ("Punch&HH");
		anim.ResetTrigger ("Kick&HH");
	}
	/// <summary>
	/// Keeps vertical velocity so gravity still acts; ignored after a win or in death state 1.
	/// </summary>
	void MovePlayer(float playerSpeed) {
		if (!win && state != 1) {
			rb.velocity = new Vector3 (playerSpeed, rb.velocity.y, 0);
		}
	}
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
	/// Unless either vSuc flag is set, it marks the miss with a fading X, destroys the object and
	/// costs one life, but no points. HiHat and OpenHH raise the marker 1.8, BD tags 0.8, and
	/// others 1.2; a HiHat at y 2 gets its marker at y 3.8.
	/// </summary>
	void FailEx() {
		tempBD = pendingBDs.Dequeue();
		// Each call judges the note whose entry queued it.
		if (tempBD != null && !KickTriggerForSingles.vSuc && !KickTrigger.vSuc) {
			xPos = tempBD.transform.position;
			xPos.z = 0;
			if (tempBD.gameObject.tag == "HiHat" || tempBD.gameObject.tag == "OpenHH") {
				xPos.y = xPos.y + 1.8f;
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
			LivesManagerBass.LoseLives (1);
			die.Play ();
			Hurt ();
		}
	}

	/// <summary>
	/// Writes 1 under the next build index as a string key. Because exit is set before the second
	/// wait, any later Win run skips the count loop.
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
			exit = true;
			yield return new WaitForSeconds (0.5f);
			i = 0;
			// Adds one PlayerScore point per unit of Acumm, one every 0.03 seconds with a tick, so
			// an Acumm of 50 takes about 1.5 seconds.
			while (i < PlayerPrefs.GetInt("Acumm")) {
				yield return new WaitForSeconds (0.03f);
				Debug.Log (PlayerPrefs.GetInt ("PlayerScore"));
				add = PlayerPrefs.GetInt ("PlayerScore") + 1;
				PlayerPrefs.SetInt ("PlayerScore", add);
				soundScore.Play ();
				i++;
			}
		}

	}
}
