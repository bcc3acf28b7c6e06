/*
 * Moves a saw between startPos and endPos while switchOn is set, keeping a looping live sound
 * going. Touching the player plays the attack clip, deals 100 damage and pushes the player away
 * along x.
 */
using UnityEngine;

public class SawLeftRight : MonoBehaviour
{

    public Vector2 startPos, endPos;
    public bool switchOn;
    /// <summary>
    /// Starts false, so the saw first heads to endPos.
    /// </summary>
    bool toStart;
    [Space]
    [Header("Audio settings:")]
    public AudioSource audioSource;
    public AudioClip liveAudioClip, attackPlayerAudioClip;


    void Update()
    {
        if (switchOn == true)
        {
            // Once the one-shot attack clip ends, the source is idle and the live loop resumes
            // here.
            if (!audioSource.isPlaying)
            {
                audioSource.clip = liveAudioClip;
                audioSource.playOnAwake = false;
                audioSource.loop = true;
                audioSource.Play();
            }

            // Within 0.5 units of start, it heads toward end. Within 0.5 of end, it heads back.
            if (transform.position.x - startPos.x < 0.5f && transform.position.x - startPos.x > -0.5f)
            {
                toStart = false;
            }
            if (transform.position.x - endPos.x < 0.5f && transform.position.x - endPos.x > -0.5f)
            {
                toStart = true;
            }

            if (toStart == false)
            {
                // A lerp by deltaTime closes about 1/60 of the gap per frame at 60 fps. It moves y
                // toward the target as well, while z is kept.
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
        if(col.transform.tag == "Player")
        {
            // Switches clips only when the live clip is current, so touches during the attack clip
            // do not restart it.
            if(audioSource.clip == liveAudioClip)
            {
                audioSource.clip = attackPlayerAudioClip;
                audioSource.loop = false;
                audioSource.Play();
            }
            // Looks for the PlayerController in children and, if that throws, in parents.
            try
            {
                col.gameObject.GetComponentInChildren<PlayerController>().HitHealth(transform.position, 100);
            }
            catch
            {
                col.gameObject.GetComponentInParent<PlayerController>().HitHealth(transform.position, 100);
            }

            // A player left of the saw is pushed by (-20, 5), otherwise by (20, 5).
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
