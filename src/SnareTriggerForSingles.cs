/*
 * Uses the same timing and scoring as the snare hit trigger, but for BD1–BD7 notes and without a
 * sound. On entry, it destroys the note, counts one toward BDcounter, and clears every object
 * sharing that tag, leaving a done-mark at each. BDcounter is static and feeds ScoreManager's
 * completion bar, so both this Start and the score managers zero it.
 */
using System.Collections;
using UnityEngine;

public class SnareTriggerForSingles : MonoBehaviour {

    public GameObject myPlayer;
    float BDX;
    float offsetToCollider;
    float xGap;
    float timeGap;
    float BDImpact;
    AudioSource snare;
    Vector3 vPos;
    Vector3 vCompPos;
    Vector3 scaleForDouble;
    public GameObject V;
    public GameObject plusTen;
    public GameObject VDone;

    GameObject[] BD;
    /// <summary>
    /// Rises by one per note group entered, since the rest of the group is destroyed on entry.
    /// </summary>
    public static int BDcounter;

    string BDtag;
    string BDname;

    // Use this for initialization
    void Start () {
        snare = GetComponentInParent<AudioSource>();
        KickTrigger.vSuc = false;
        offsetToCollider = 0;
        BDcounter = 0;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Saved before the tag check so the group sweep below searches for the entering note's own
        // tag.
        BDtag = other.gameObject.tag;
        if (other.gameObject.tag == "BD1" || other.gameObject.tag == "BD2" || other.gameObject.tag == "BD3" || other.gameObject.tag == "BD4" || other.gameObject.tag == "BD5" || other.gameObject.tag == "BD6" || other.gameObject.tag == "BD7")
        {

            GameObject hitBD = other.gameObject;
            BDX = hitBD.transform.position.x;

            // A note at x=8.5 with the player at 7 gives xGap 0.84 and timeGap 0.28 s.
            BDImpact = BDX - .66f;
            xGap = BDImpact - myPlayer.transform.position.x + offsetToCollider;

            //If path length is 10 and target speed is 10 units/second, path duration is 1 second 
            timeGap = xGap / 3;
            Debug.Log(xGap);
            Debug.Log(timeGap);

            // When PlayerManagerFast.fail is raised, no points are scored, but BDcounter still
            // rises and the group is still cleared.
            if (hitBD != null && PlayerManagerFast.fail == false)
            {
                KickTrigger.vSuc = true;
                Invoke("VSucReset", 0.15f);
                vPos = hitBD.transform.position;
                // Unlike the snare trigger, z is not reset, so the mark keeps the note's depth.
                vPos.y += 2.3f;
                
                Destroy(hitBD);
                StartCoroutine(PlayAfter(PlaySnare, timeGap, vPos));

            }
            BDcounter++;
            // Every remaining object with the tag, such as the rest of a BD3 group, is replaced by
            // a VDone mark 0.8 above it. Destroy takes effect at the end of the frame, so the
            // entering note is found here as well.
            BD = GameObject.FindGameObjectsWithTag(BDtag);
            foreach (GameObject b in BD)
            {
                if (b != null)
                {
                    vCompPos = b.transform.position;
                    vCompPos.y += .8f;
                    Instantiate(VDone, vCompPos, VDone.transform.rotation);
                    Destroy(b);
                }
            }

        }
    }

    private void VSucReset()
    {
        KickTrigger.vSuc = false;
    }

    private void PlaySnare()
    {
        // Same 0.03 s split as the snare trigger: at or above it, a V and 10 points; below it, the
        // plus-ten mark and 15 points.
        if (timeGap >= 0.03f)
        {
            GameObject vObject = Instantiate(V, vPos, V.transform.rotation);
            vObject.GetComponent<Animator>().SetTrigger("XVFadeOut");
            CompletedScore.AddPoints(10);
        }
        else
        {
            GameObject plusPoints = Instantiate(plusTen, vPos, V.transform.rotation);
            plusPoints.GetComponent<Animator>().SetTrigger("XVFadeOut");
            CompletedScore.AddPoints(15);
        }

        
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
