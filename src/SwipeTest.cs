/*
 * Steers the player with the arrow keys while MoveToBassSceneL1.bass is true and
 * MoveToKeySceneL1.key is false. Update keeps a target position, lowers it over time and eases the
 * transform toward it, while TurnLeft and TurnRight shift the target sideways by 2 units within
 * bounds read from PlayerManager.fallPosX.
 */
using UnityEngine;

public class SwipeTest : MonoBehaviour
{
    public Transform player;
    private Vector3 desiredPosition;
    private Camera cam;
    private Vector3 mousePos;
    private bool facingRight;
    private Animator anim;
    private int state;

    void Start()
    {
        facingRight = true;
        anim = player.GetComponent<Animator>();
    }

    void Update()
    {
        if (MoveToKeySceneL1.key == false)
        {
            if (MoveToBassSceneL1.bass == false)
            {
                // While bass is off the target follows the live position, so movement starts from
                // where the player stands.
                desiredPosition = player.transform.position;
            }
            else
            {
                state = anim.GetInteger("State");

                if (state != 1)
                {
                    if (PlayerManager.triggerAwake != true)
                    {
                        // The target sinks 5.9 units per second unless State is 1 or triggerAwake
                        // is true.
                        desiredPosition += Vector3.down * 5.9f * Time.deltaTime;
                    }
                }
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    TurnLeft();
                }
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    TurnRight();
                }
                // The step is capped at 50 units per second; at 60 fps that is about 0.83 per
                // frame, so a 2-unit shift takes about three frames.
                player.transform.position = Vector3.MoveTowards(player.transform.position, desiredPosition, 50 * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// The bound tests the current position, not the target: with fallPosX 0, a left press from x 0
    /// aims at -2, and at x -2 a further left fails because -2 &gt; -1 is false.
    /// </summary>
    public void TurnLeft()
    {
        //Keeps the player within the path//

        if (player.position.x > PlayerManager.fallPosX - 1)
        {
            if (facingRight == true)
            {
                facingRight = !facingRight;
                player.transform.localRotation = Quaternion.Euler(0, 253, 0);

            }
            desiredPosition += Vector3.left * 2.0f;
        }
    }

    public void TurnRight()
    {
        //Keeps the player within the path//

        Debug.Log(PlayerManager.fallPosX);

        if (player.position.x < PlayerManager.fallPosX + 1)
        {
            if (facingRight == false)
            {
                facingRight = !facingRight;
                player.transform.localRotation = Quaternion.Euler(0, 87, 0);

            }
            desiredPosition += Vector3.right * 2.0f;
        }
    }
}
