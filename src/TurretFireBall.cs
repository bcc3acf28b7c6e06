/*
 * Destroys the ball 0.8 s after it starts. It deals 2 damage to the main player on each collision
 * with, or trigger entry into, an object tagged Player; a hit does not destroy it.
 */
using UnityEngine;

public class TurretFireBall : MonoBehaviour
{
    bool startDestroyTimer;
    float destroyTimer = 0.8f;

    void Start()
    {
        startDestroyTimer = true;
    }
   
    void Update()
    {
        if (startDestroyTimer)
        {
            if (destroyTimer > 0)
            {
                destroyTimer -= Time.deltaTime;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.transform.tag == "Player")
        {
            PlayerController.mainPlayer.HitHealth(transform.position, 2);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.tag == "Player")
        {
            PlayerController.mainPlayer.HitHealth(transform.position, 2);
        }
    }
}
