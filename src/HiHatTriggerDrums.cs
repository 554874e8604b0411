/*
 * Scores hi-hat notes on the same timing as the other hi-hat triggers but credits ScoreManager. A
 * HiHat or OpenHH entry gets a delay from the note and player positions, raises KickTrigger.vSuc
 * for 0.15 s, loses its note and starts PlayAfter. PlayAfter later restores that hit's delay and
 * marker spot and runs PlayHHFunction or PlayOpenHH, which spawn a marker, add points and play a
 * sound. Nothing is scored while PlayerManagerFast.fail is true.
 */
using System.Collections;
using UnityEngine;

public class HiHatTriggerDrums : MonoBehaviour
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
        // Needs two AudioSources found on this object or its parents: index 0 is the closed hat
        // and index 1 the open hat.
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

            // Example: a note at x 7, y -1.5 with the player at x 5 gives xGap 6.3 - 5 + 0.132 =
            // 1.432 and yGap 1.16. The delay is then about 0.477 + 0.341 = 0.818 s.
            xGap = BDImpact - myPlayer.transform.position.x + offsetToCollider;
            yGap = 2.66f + HHY;

            timeGapX = xGap / 3f;
            timeGapY = yGap / 3.4f;
            timeGap = timeGapX + timeGapY;


            if (selectedHH != null && PlayerManagerFast.fail == false)
            {
                KickTrigger.vSuc = true;
                Invoke("VSucReset", 0.15f);

                // The marker position is copied before the note is destroyed: 3.1 up, 0.5 left,
                // flattened to z = 0.
                vPos = selectedHH.transform.position;
                vPos.y += 3.1f;
                vPos.z = 0f;
                vPos.x -= .5f;

                Destroy(selectedHH);
                // Each hit keeps its own gap and mark position for its delayed call.
                StartCoroutine(PlayAfter(PlayHHFunction, timeGap, vPos));
            }
        }

        // Same path as the HiHat branch, with the gaps logged, ending in PlayOpenHH.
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
        // At 0.03 s or more it spawns V and adds 10 points. Below that, a negative delay included,
        // it spawns plusTen and adds 15.
        if (timeGap >= 0.03f)
        {
            GameObject VClone = Instantiate(V, vPos, V.transform.rotation);
            Animator animV = VClone.GetComponent<Animator>();
            animV.SetTrigger("XVFadeOut");
            ScoreManager.AddPoints(10);
        }
        else
        {
            GameObject VClone = Instantiate(plusTen, vPos, V.transform.rotation);
            Animator animV = VClone.GetComponent<Animator>();
            animV.SetTrigger("XVFadeOut");
            ScoreManager.AddPoints(15);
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
            ScoreManager.AddPoints(10);
        }
        else
        {
            GameObject VClone = Instantiate(plusTen, vPos, V.transform.rotation);
            Animator animV = VClone.GetComponent<Animator>();
            animV.SetTrigger("XVFadeOut");
            ScoreManager.AddPoints(15);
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
        // Overlapping hits share timeGap and vPos, so each coroutine writes back its own captured
        // copies right before play() uses them.
        timeGap = gap;
        vPos = position;
        play();
    }
}
