/*
 * Scores hi-hat notes as they reach this trigger. On entry of a HiHat or OpenHH object it computes
 * a delay from the note's and the player's positions, raises KickTrigger.vSuc for 0.15 s, destroys
 * the note and starts PlayAfter. When the delay ends, PlayAfter restores that hit's values and
 * calls PlayHHFunction or PlayOpenHH. Each of these spawns a marker, credits CompletedScore and
 * plays its sound. No hit is scored while PlayerManagerFast.fail is true.
 */
using System.Collections;
using UnityEngine;

public class HiHatTrigger : MonoBehaviour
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
    private AudioSource HH;
    private AudioSource OpenHH;
    private Vector3 vPos;
    private Vector3 scaleForDouble;

    public GameObject V;
    public GameObject plusTen;

    void Start()
    {
        // GetComponentsInParent includes this object, and at least two AudioSources must be found:
        // the first serves the closed hat and the second the open one.
        AudioSource[] audios = GetComponentsInParent<AudioSource>();
        HH = audios[0];
        OpenHH = audios[1];
        KickTrigger.vSuc = false;
        offsetToCollider = 0.132f;
    }


    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "HiHat")
        {
            GameObject selectedHH = other.gameObject;
            HHX = selectedHH.transform.position.x;
            HHY = selectedHH.transform.position.y;
            BDImpact = HHX - .7f;

            // Example: a note at x 5, y -2.5 with the player at x 3 gives BDImpact 4.3, xGap 1.432
            // and yGap 0.16. The delay is then 1.432/3 + 0.16/3.4 ≈ 0.477 + 0.047 = 0.524 s.
            xGap = BDImpact - myPlayer.transform.position.x + offsetToCollider;
            yGap = 2.66f + HHY;

            timeGapX = xGap / 3f;
            timeGapY = yGap / 3.4f;
            timeGap = timeGapX + timeGapY;


            if (selectedHH != null && PlayerManagerFast.fail == false)
            {
                KickTrigger.vSuc = true;
                Invoke("VSucReset", 0.15f);

                // The marker spot is read from the note before it is destroyed: 3.1 above it, 0.5
                // to its left, on the z = 0 plane.
                vPos = selectedHH.transform.position;
                vPos.y += 3.1f;
                vPos.z = 0f;
                vPos.x -= .5f;

                Destroy(selectedHH);
                // Each hit keeps its own gap and mark position for its delayed call.
                StartCoroutine(PlayAfter(PlayHHFunction, timeGap, vPos));
            }
        }

        // Mirrors the HiHat branch, adds logging and ends in PlayOpenHH, which plays the second
        // AudioSource.
        if (other.gameObject.tag == "OpenHH")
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
                vPos.y += 3.1f;
                vPos.z = 0f;
                vPos.x -= .5f;


                Destroy(selectedHH);
                StartCoroutine(PlayAfter(PlayOpenHH, timeGap, vPos));
            }
        }

    }


    void VSucReset()
    {
        KickTrigger.vSuc = false;
    }

    void PlayHHFunction()
    {
        // A delay of 0.03 s or more earns the V marker and 10 points. Anything shorter, including
        // a negative delay, earns plusTen and 15 points.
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
        HH.Play();

        Debug.Log(Time.time);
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

        OpenHH.Play();

        Debug.Log(Time.time);
    }

    /// <summary>
    /// Waits out one hit's delay, then scores it with the gap and mark position it had on entry.
    /// </summary>
    IEnumerator PlayAfter(System.Action play, float gap, Vector3 position)
    {
        yield return new WaitForSeconds(gap);
        // These fields are shared by all pending hits, so they are rewritten just before play()
        // reads them; otherwise a later entry's values would be used.
        timeGap = gap;
        vPos = position;
        play();
    }
}
