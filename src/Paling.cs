/*
 * Deals 500 damage, from this object's position, to any colliding object tagged Player.
 */
using UnityEngine;

public class Paling : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.transform.tag == "Player")
        {
            col.transform.GetComponent<PlayerController>().HitHealth(transform.position, 500);
        }
    }
}
