/*
 * Scores snare hits. When a Snare-tagged note enters, it estimates how long the player needs to
 * reach the note and destroys the note. It then raises KickTrigger.vSuc for 0.15 s so the player's
 * miss check lets the note pass. After that delay, a coroutine shows a mark, adds points and plays
 * the snare.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SnareTrigger : MonoBehaviour {

    public GameObject myPlayer;
    float BDX;
    float offsetToCollider;
    float xGap;
    float timeGap;
    float BDImpact;
    AudioSource snare;
    Vector3 vPos;
    public GameObject V;
    public GameObject plusTen;

    // Use this for initialization
    void Start () {
        snare = GetComponentInParent<AudioSource>();
        KickTrigger.vSuc = false;
        offsetToCollider = 0;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Snare")
        {

            GameObject BD = other.gameObject;
            BDX = BD.transform.position.x;

            // The impact point is 0.66 left of the note's centre, xGap is the player's distance to
            // it, and timeGap is the travel time at the auto-run's 3 units/s. A note at x=12 with
            // the player at 10 gives xGap 1.34 and timeGap about 0.45 s.
            BDImpact = BDX - .66f;
            xGap = BDImpact - myPlayer.transform.position.x + offsetToCollider;

            //If path length is 10 and target speed is 10 units/second, path duration is 1 second 
            timeGap = xGap / 3;
            Debug.Log(xGap);
            Debug.Log(timeGap);
            
            // No hit is recorded while PlayerManagerFast.fail is raised right after a miss.
            if (BD != null && PlayerManagerFast.fail == false)
            {
                KickTrigger.vSuc = true;
                Invoke("VSucReset", 0.15f);
                vPos = BD.transform.position;
                vPos.y += 2.4f;
                vPos.z = 0f;
                Destroy(BD);
                // Gap and position go in as arguments because the shared fields are overwritten by
                // the next note's entry before this delay ends.
                StartCoroutine(PlayAfter(PlaySnare, timeGap, vPos));

            }

        }
    }

    private void VSucReset()
    {
        KickTrigger.vSuc = false;
    }

    private void PlaySnare()
    {
        // Gaps of 0.03 s or more earn a V and 10 points. Smaller ones, including negative gaps
        // when the player is already past the impact point, earn the plus-ten mark and 15 points.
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

        snare.Play();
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
