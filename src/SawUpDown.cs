/*
 * Moves a saw between startPos and endPos while switchOn is set, turning by its y position, with a
 * looping live sound. On touching the player it plays the attack clip, deals 100 damage and pushes
 * the player sideways.
 */
using UnityEngine;

public class SawUpDown : MonoBehaviour
{

    public Vector2 startPos, endPos;
    public bool switchOn;
    bool toStart;
    [Space]
    [Header("Audio settings:")]
    public AudioSource audioSource;
    public AudioClip liveAudioClip, attackPlayerAudioClip;

    void Update()
    {
        if (switchOn == true)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.clip = liveAudioClip;
                audioSource.playOnAwake = false;
                audioSource.loop = true;
                audioSource.Play();
            }

            // Within 0.5 units of start in y it heads to end, and within 0.5 of end it heads back;
            // x is not checked.
            if (transform.position.y - startPos.y < 0.5f && transform.position.y - startPos.y > -0.5f)
            {
                toStart = false;
            }
            if (transform.position.y - endPos.y < 0.5f && transform.position.y - endPos.y > -0.5f)
            {
                toStart = true;
            }

            if (toStart == false)
            {
                // Both x and y move toward the target; with the same x at both ends, only y
                // changes.
                transform.position = Vector3.Lerp(transform.position, new Vector3(endPos.x, endPos.y, transform.position.z), Time.deltaTime);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(startPos.x, startPos.y, transform.position.z), Time.deltaTime);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.tag == "Player")
        {
            if (audioSource.clip == liveAudioClip)
            {
                audioSource.clip = attackPlayerAudioClip;
                audioSource.loop = false;
                audioSource.Play();
            }
            // PlayerController is looked for in children first, then in parents if that throws.
            try
            {
                col.gameObject.GetComponentInChildren<PlayerController>().HitHealth(transform.position, 100);
            }
            catch
            {
                col.gameObject.GetComponentInParent<PlayerController>().HitHealth(transform.position, 100);
            }
            // The push is horizontal, set by which side of the saw the player is on, with a small
            // upward part, even though the saw moves vertically.
            if (col.transform.position.x < transform.position.x)
            {
                col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-20, 5));
            }
            else
            {
                col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(20, 5));
            }
        }
    }
}
