/*
 * Moves a platform back and forth between startPos and endPos while switchOn is set and
 * PlayOnTouch is false. A PlayOnTouch platform stays still until the player first touches it. The
 * player is parented to the platform on contact so it rides along.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{

    [Space]
    [Header("Не трогать!")]
    public int speed = 50;
    public Vector3 startPos, endPos;
    public bool PlayOnTouch, switchOn;
    /// <summary>
    /// Starts heading to startPos; arriving within 1 unit of either end in both x and y sends it to
    /// the other end.
    /// </summary>
    bool goToStart = true;
    void Update()
    {
        if(switchOn && PlayOnTouch == false)
        {
            if (transform.position.x <= startPos.x + 1 && transform.position.x >= startPos.x - 1)
            {
                if (transform.position.y <= startPos.y + 1 && transform.position.y >= startPos.y - 1)
                {
                    goToStart = false;
                }
            }

            if (transform.position.x <= endPos.x + 1 && transform.position.x >= endPos.x - 1)
            {
                if (transform.position.y <= endPos.y + 1 && transform.position.y >= endPos.y - 1)
                {
                    goToStart = true;
                }
            }

            if (goToStart)
            {
                // The lerp factor is deltaTime/100*speed. With speed 50 at 60 fps it closes about
                // 0.8% of the gap per frame and slows near each end, which is why a 1-unit
                // tolerance is used to turn.
                transform.position = Vector3.Lerp(transform.position, startPos, Time.deltaTime / 100 * speed);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, endPos, Time.deltaTime / 100 * speed);
            }
        }
    }
    
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.tag == "Player")
        {
            if (PlayerController.mainPlayer.jumped)
            {
                PlayerController.mainPlayer.animator.SetBool("JumpIN", false);
            }

            collision.transform.SetParent(transform);
            if (PlayOnTouch)
            {
                PlayOnTouch = false;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            collision.transform.SetParent(transform);
            if (PlayOnTouch)
            {
                PlayOnTouch = false;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            // Leaving the trigger moves the player to the scene root, not back under any earlier
            // parent; ending a collision does not unparent it in this class.
            collision.transform.SetParent(null);
        }
    }
}
