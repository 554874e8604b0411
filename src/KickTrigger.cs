/*
 * Scores bass-drum notes as they reach this trigger. A BassDrum entry computes a delay from the
 * note's and the player's x, raises the static vSuc for 0.15 s, destroys the note and starts
 * PlayAfter. PlayAfter later runs PlayKick, which spawns a marker, credits CompletedScore and
 * plays the kick. A BD1 entry instead counts in BDcounter and replaces every BD1 object with a
 * VDone marker.
 */
using System.Collections;
using UnityEngine;

public class KickTrigger : MonoBehaviour
{
    public GameObject V;
    public GameObject VDone;
    public GameObject plusTen;
    public GameObject myPlayer;

    GameObject[] BD1;

    GameObject[] BD2;

    GameObject[] BD3;

    GameObject[] BD4;

    GameObject[] BD5;

    GameObject[] BD6;

    public static int BDcounter;

    private AudioSource kick;
    private Vector3 vPos;
    private Vector3 scaleForDouble;

    private float BDX;
    private float offsetToCollider;

    private float xGap;
    private float timeGap;

    private float BDImpact;

    /// <summary>
    /// Raised for 0.15 s after a scored hit. The hi-hat triggers set and clear this same flag, and
    /// each of their Starts resets it, as this one does.
    /// </summary>
    public static bool vSuc;

    string BDtag;

    // Start is called before the first frame update
    void Start()
    {
        kick = GetComponentInParent<AudioSource>();
        vSuc = false;
        offsetToCollider = 0f;
        BDcounter = 0;
    }


    void OnTriggerEnter(Collider other)
    {
        BDtag = other.gameObject.tag;

        if (other.gameObject.tag == "BassDrum")
        {
            GameObject selectedBD = other.gameObject;
            BDX = selectedBD.transform.position.x;
            BDImpact = BDX - .62f;

            xGap = BDImpact - myPlayer.transform.position.x + offsetToCollider;
            // The delay is horizontal only, with a zero offset: a note at x 6 and the player at x
            // 4 give xGap 5.38 - 4 = 1.38 and a delay of 0.46 s.
            timeGap = xGap / 3f;


            if (selectedBD != null && PlayerManagerFast.fail == false)
            {
                vSuc = true;

                Invoke("VSucReset", 0.15f);

                vPos = selectedBD.transform.position;
                vPos.y += 2.4f;
                vPos.z = 0f;


                Destroy(selectedBD);

                // Each hit keeps its own gap and mark position for its delayed call.
                StartCoroutine(PlayAfter(PlayKick, timeGap, vPos));



            }
        }

        if (other.gameObject.tag == "BD1")
        {
            BDcounter++;
            BD1 = GameObject.FindGameObjectsWithTag("BD1");
            foreach (GameObject selectedBD in BD1)
            {
                // Each marker sits at its note's own position, with no vertical lift.
                Instantiate(VDone, selectedBD.transform.position, VDone.transform.rotation);
                Destroy(selectedBD);
            }
        }




    }


    void VSucReset()
    {
        vSuc = false;
    }



    void PlayKick()
    {
        // A delay of 0.03 s or more gives V and 10 points; less gives plusTen and 15.
        if (timeGap >= 0.03f)
        {
            GameObject VClone = Instantiate(V, vPos, V.transform.rotation);
            Animator animV = VClone.GetComponent<Animator>();
            animV.SetTrigger("XVFadeOut");
            CompletedScore.AddPoints(10);
        }
        else
        {
            GameObject VClone = Instantiate(plusTen, vPos, V.transform.rotation);
            Animator animV = VClone.GetComponent<Animator>();
            animV.SetTrigger("XVFadeOut");
            CompletedScore.AddPoints(15);
        }
        kick.Play();

    }

    /// <summary>
    /// Waits out one hit's delay, then scores it with the gap and mark position it had on entry.
    /// </summary>
    IEnumerator PlayAfter(System.Action play, float gap, Vector3 position)
    {
        yield return new WaitForSeconds(gap);
        timeGap = gap;
        vPos = position;
        play();
    }
}
