/*
 * Scores numbered bass-drum notes (BD1 to BD6) as they reach this trigger. It computes a delay
 * from x positions, raises this class's own vSuc for 0.15 s, destroys the note and starts
 * PlayAfter, which then credits CompletedScore through PlayKick. Each entry also counts in
 * BDcounter and clears the rest of that tag's group, leaving VDone markers 0.8 above them.
 */
using System.Collections;
using UnityEngine;

public class KickTriggerForSingles : MonoBehaviour
{
    public GameObject V;
    public GameObject VDone;
    public GameObject plusTen;
    public GameObject myPlayer;

    GameObject[] BD;

    public static int BDcounter;

    private AudioSource kick;
    private Vector3 vPos;
    private Vector3 scaleForDouble;
    private Vector3 vCompPos;

    private float BDX;
    private float offsetToCollider;

    private float xGap;
    private float timeGap;

    private float BDImpact;

    public static bool vSuc;

    string BDtag;
    string BDname;

    // Start is called before the first frame update
    void Start()
    {
        // Clears the saved Acumm value at scene start; CompletedScore.AddPoints rewrites that key
        // from its own static total on the next hit.
        PlayerPrefs.SetInt("Acumm", 0);
        kick = GetComponentInParent<AudioSource>();
        vSuc = false;
        offsetToCollider = 0f;
        BDcounter = 0;
    }


    void OnTriggerEnter(Collider other)
    {
        BDtag = other.gameObject.tag;

        if (other.gameObject.tag == "BD1" || other.gameObject.tag == "BD2" || other.gameObject.tag == "BD3" || other.gameObject.tag == "BD4" || other.gameObject.tag == "BD5" || other.gameObject.tag == "BD6")
        {


            GameObject selectedBD = other.gameObject;
            BDX = selectedBD.transform.position.x;
            BDImpact = BDX - .62f;

            xGap = BDImpact - myPlayer.transform.position.x + offsetToCollider;
            // A note at x 5.5 with the player at x 3.5 gives xGap 1.38 and a delay of 0.46 s,
            // since offsetToCollider is 0 here.
            timeGap = xGap / 3f;

            if (selectedBD != null && PlayerManagerFast.fail == false)
            {
                vSuc = true;

                Invoke("VSucReset", 0.15f);

                vPos = selectedBD.transform.position;
                vPos.y += 2.2f;


                Destroy(selectedBD);

                StartCoroutine(PlayAfter(PlayKick, timeGap, vPos));
            }

            // Counted even when PlayerManagerFast.fail blocked scoring. The sweep below may also
            // meet the note just destroyed, since Destroy completes later in the frame.
            BDcounter++;

            BD = GameObject.FindGameObjectsWithTag(BDtag);
            foreach (GameObject sameTagBD in BD)
            {
 
                if (sameTagBD != null)
                {
                    vCompPos = sameTagBD.transform.position;
                    vCompPos.y += 0.8f;
                    Instantiate(VDone, vCompPos, VDone.transform.rotation);
                    Destroy(sameTagBD);
                }

            }

        }




    }


    void VSucReset()
    {
        vSuc = false;
    }



    void PlayKick()
    {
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

    /// <summary>
    /// Waits out one hit's delay, then scores it with the gap and mark position it had on entry.
    /// </summary>
    IEnumerator PlayAfter(System.Action play, float gap, Vector3 position)
    {
        yield return new WaitForSeconds(gap);
        // Restores this hit's delay and position into the shared fields, so PlayKick scores with
        // them even if another note entered in the meantime.
        timeGap = gap;
        vPos = position;
        play();
    }
}
