/*
 * Moves a projectile toward the player's position taken at Start. It is destroyed after 2 s, once
 * it is 5 units below the player's current y, or on touching a tile or the player, who takes 30
 * damage.
 */
using UnityEngine;

public class fireballFlyDrone : MonoBehaviour
{
    bool timerOn, fireGoPosNotNull;
    float timerValue = 2f;
    int speed = 2;
    Vector3 fireGoPos;

    /// <summary>
    /// Sets a new target; movement in Update begins only once a target has been set.
    /// </summary>
    public void FireGO(Vector3 firePos)
    {
        fireGoPos = firePos;
        fireGoPosNotNull = true;
    }

    void Start()
    {
        timerOn = true;
        FireGO(PlayerController.mainPlayer.transform.position);    
    }
    void Update()
    {
        

        if (timerOn)
        {
            if(timerValue > 0)
            {
                timerValue -= Time.deltaTime;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }

        if (fireGoPosNotNull)
        {
            if (fireGoPos.x < transform.position.x)
            {
                // A lerp by deltaTime*2 slows as the ball nears the target, so it can stop short
                // and wait there until the timer or a contact ends it.
                transform.position = Vector3.Lerp(transform.position, new Vector3(fireGoPos.x, fireGoPos.y, transform.position.z), Time.deltaTime * speed);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(fireGoPos.x, fireGoPos.y, transform.position.z), Time.deltaTime * speed);
            }

            if (transform.position.y < PlayerController.mainPlayer.transform.position.y - 5)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.tag == "Player")
        {
            PlayerController.mainPlayer.HitHealth(transform.position, 30);
            Destroy(this.gameObject);
        }

        if(col.transform.tag == "tile")
        {
            Destroy(this.gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.tag == "tile")
        {
            Destroy(this.gameObject);
        }
    }
}
