/*
 * Scores numbered hi-hat notes (HH1 to HH6, OpenHH1, OpenHH2) as they reach this trigger. Each
 * entry computes a delay from the note and player positions, raises KickTrigger.vSuc for 0.15 s,
 * destroys the note and starts PlayAfter. PlayAfter later credits CompletedScore through
 * PlayHHFunction or PlayOpenHH. The entry then counts in BDcounter and clears every object with
 * the same tag, leaving a VDone or VDoneOpenHH marker at each.
 */
using System.Collections;
using UnityEngine;

public class HiHatTriggerForSingles : MonoBehaviour
{
    private float HHX;
    private float HHY;

    private float offsetToCollider;

    private float xGap;
    private float yGap;
    private float timeGap;

    private float timeGapX;
    private float timeGapY;

    private float BDImpact;

    public GameObject myPlayer;
    public GameObject VDone;
    public GameObject VDoneOpenHH;
    private AudioSource HH;
    private AudioSource OpenHH;
    private Vector3 vPos;
    private Vector3 scaleForDouble;
    private Vector3 vCompPos;

    public GameObject V;
    public GameObject plusTen;

    public static int BDcounter;

    GameObject[] BD;
    string BDtag;
    string BDname;

    void Start()
    {
        AudioSource[] audios = GetComponentsInParent<AudioSource>();
        HH = audios[0];
        OpenHH = audios[1];
        KickTrigger.vSuc = false;
        offsetToCollider = 0.132f;
        // BDcounter is static and shared by all instances; every Start resets it to 0, and each
        // matching entry adds one whether or not the hit was scored.
        BDcounter = 0;
    }


    void OnTriggerEnter(Collider other)
    {

        // Kept for the group sweep below, and recorded on every entry whether or not the tag
        // matches.
        BDtag = other.gameObject.tag;



        if (other.gameObject.tag == "HH1" || other.gameObject.tag == "HH2" || other.gameObject.tag == "HH3" || other.gameObject.tag == "HH4" || other.gameObject.tag == "HH5" || other.gameObject.tag == "HH6")
        {
            GameObject selectedHH = other.gameObject;
            HHX = selectedHH.transform.position.x;
            HHY = selectedHH.transform.position.y;
            BDImpact = HHX - .7f;

            xGap = BDImpact - myPlayer.transform.position.x + offsetToCollider;
            yGap = 2.66f + HHY;

            timeGapX = xGap / 3f;
            timeGapY = yGap / 3.4f;
            // Example: a note at x 4, y -2 with the player at x 2 gives xGap 1.432 and yGap 0.66.
            // The delay is then about 0.477 + 0.194 = 0.671 s.
            timeGap = timeGapX + timeGapY;


            if (selectedHH != null && PlayerManagerFast.fail == false)
            {
                KickTrigger.vSuc = true;

                Invoke("VSucReset", 0.15f);

                vPos = selectedHH.transform.position;
                // The marker sits 2.3 above the note and keeps the note's own x and z.
                vPos.y += 2.3f;

                Destroy(selectedHH);

                StartCoroutine(PlayAfter(PlayHHFunction, timeGap, vPos));



            }

            BDcounter++;

            // Destroy takes effect later in the frame, so the note just destroyed can still be
            // found here and gets a marker too. The rest of its tag group is removed at once,
            // without scoring.
            BD = GameObject.FindGameObjectsWithTag(BDtag);
            foreach (GameObject selectedBD in BD)
            {
                
                if (selectedBD != null) 
                {
                    vCompPos = selectedBD.transform.position;
                    // Completion markers sit 0.8 above each removed object.
                    vCompPos.y += 0.8f;
                    Instantiate(VDone, vCompPos, VDone.transform.rotation);
                    Destroy(selectedBD);
                }
                

            }
        }

        // Mirrors the closed hi-hat branch for OpenHH1 and OpenHH2, with VDoneOpenHH as the group
        // marker.
        if (other.gameObject.tag == "OpenHH1" || other.gameObject.tag == "OpenHH2")
        {
            GameObject selectedHH = other.gameObject;
            HHX = selectedHH.transform.position.x;
            HHY = selectedHH.transform.position.y;
            BDImpact = HHX - .7f;

            xGap = BDImpact - myPlayer.transform.position.x + offsetToCollider;
            yGap = 2.66f + HHY;

            timeGapX = xGap / 3f;
            timeGapY = yGap / 3.4f;
            timeGap = timeGapX + timeGapY;

            Debug.Log(xGap);
            Debug.Log(yGap);
            Debug.Log(timeGap);

            if (selectedHH != null && PlayerManagerFast.fail == false)
            {
                KickTrigger.vSuc = true;
                Invoke("VSucReset", 0.15f);

                vPos = selectedHH.transform.position;
                vPos.y += 2.3f;



                Destroy(selectedHH);
                StartCoroutine(PlayAfter(PlayOpenHH, timeGap, vPos));
            }

            BDcounter++;

            BD = GameObject.FindGameObjectsWithTag(BDtag);
            foreach (GameObject selectedBD in BD)
            {
                if (selectedBD != null)
                {

                    vCompPos = selectedBD.transform.position;
                    vCompPos.y += 0.8f;
                    Instantiate(VDoneOpenHH, vCompPos, VDone.transform.rotation);
                    Destroy(selectedBD);
                }


            }
        }


    }


    void VSucReset()
    {
        KickTrigger.vSuc = false;
    }

    void PlayHHFunction()
    {
        // At 0.03 s or more it gives the V marker and 10 points. Below that, including a negative
        // delay, it gives plusTen and 15.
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

    }

    void PlayOpenHH()
    {
        if (timeGap >= .03f)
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

    }

    /// <summary>
    /// Waits out one hit's delay, then scores it with the gap and mark position it had on entry.
    /// </summary>
    IEnumerator PlayAfter(System.Action play, float gap, Vector3 position)
    {
        yield return new WaitForSeconds(gap);
        // Rewrites the shared fields from this hit's captured copies just before play() reads
        // them, so overlapping hits each score with their own delay and position.
        timeGap = gap;
        vPos = position;
        play();
    }
}
