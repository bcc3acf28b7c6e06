/*
 * Drives a flying enemy once switchOn is set: it hovers for a 1.5 s pause, rises to maxYPos, then
 * swings between points 6 units left and right of the x where the rise ended, pausing and firing
 * at each turn. Update reads shared flags in a fixed order each frame: the damage-particle timer,
 * then turning to face the player, then either the pause countdown or the rise and swing.
 * OnTriggerEnter2D lowers health by the player's current gun and sets death. After that, Update
 * only runs the fall until the object is destroyed.
 */
using UnityEngine;

public class FlyDrone : MonoBehaviour
{
    /// <summary>
    /// Update does nothing until this is true; flyDronStartPos sets it on the drone it spawns.
    /// </summary>
    public bool switchOn;
    public GameObject fireball;
    public GameObject damageParticleSystem;

    [Space]
    [Header("Drone audio settings:")]
    public AudioSource audioSource;
    public AudioClip damageAudioClip, fireAudioClip, startBoomAudioClip;
    [Space]
    [Header("Drone Rig settings:")]
    public Animator anim;
    [Space]
    [Header("Drone settings:")]
    public float health = 400;
    /// <summary>
    /// takeoffXPos is recorded when the rise ends; it is the centre of the left-right swing and the
    /// x the drone drifts toward when it falls.
    /// </summary>
    private float  maxYPos = 6.5f, takeoffSpeed = 5, flyingSpeed = 0.7f, pauseValue = 1.5f, damageParticleTimer = 0.7f, takeoffXPos;
    /// <summary>
    /// pauseOn starts true, so the drone first waits out pauseValue before rising.
    /// </summary>
    private bool takeoff, leftPos, pauseOn = true, facingRight, death, damageParticleTimerOn;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.tag == "patron")
        {

            anim.SetTrigger("Damage");
            damageParticleSystem.SetActive(true);
            damageParticleTimerOn = true;
            audioSource.loop = false;
            audioSource.playOnAwake = false;
            audioSource.clip = damageAudioClip;
            audioSource.Play();

            // Damage comes from the power of the gun the player holds at the moment of the hit;
            // any other gun type leaves health unchanged. With health 400 and a power of 150, hits
            // take it to 250, 100 and -50, and the third sets death.
            switch (PlayerController.gun.currentGun)
            {
                case GunType.Hatchet:
                    health -= PlayerController.mainPlayer.hatcherPower;
                    break;
                case GunType.Pistol:
                    health -= PlayerController.mainPlayer.pistolPower;
                    break;
                case GunType.M4:
                    health -= PlayerController.mainPlayer.m4Power;
                    break;
                case GunType.Shotgun:
                    health -= PlayerController.mainPlayer.shotgunPower;
                    break;
                default:
                    break;
            }

            if (health <= 0)
            {
                death = true;
            }


        }
    }

    void Fire()
    {
        // Fires only while the player's x is below the drone's x plus 5, so a player more than 5
        // units to the right is not shot at.
        if (PlayerController.mainPlayer.transform.position.x < transform.position.x + 5)
        {
            anim.SetTrigger("Attack");
            audioSource.loop = false;
            audioSource.playOnAwake = false;
            audioSource.clip = fireAudioClip;
            audioSource.Play();


            Instantiate(fireball, new Vector3(transform.position.x, transform.position.y - 1.5f, transform.position.z), Quaternion.identity);

 
        }
    }
    
    void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        // Negating the x scale mirrors the sprite and its children; facingRight records which way
        // it now faces.
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    void Update()
    {
        if (switchOn)
        {
            if (!death)
            {

                if (damageParticleTimerOn)
                {
                    if (damageParticleTimer > 0)
                    {
                        damageParticleTimer -= Time.deltaTime;
                    }
                    else
                    {
                        damageParticleTimerOn = false;
                        damageParticleSystem.SetActive(false);
                        damageParticleTimer = 0.7f;
                    }
                }

                // Checked each frame, so the drone turns as soon as the player crosses its x, with
                // at most one flip per frame.
                if (facingRight == false && PlayerController.mainPlayer.transform.position.x > transform.position.x)
                {
                    Flip();
                }
                else if (facingRight == true && PlayerController.mainPlayer.transform.position.x < transform.position.x)
                {
                    Flip();
                }
                if (pauseOn)
                {

                    // pauseValue is reset to 1.5 when it runs out, so the next pause, started by a
                    // turn, lasts as long.
                    if (pauseValue > 0)
                    {
                        pauseValue -= Time.deltaTime;
                    }
                    else
                    {
                        pauseOn = false;
                        pauseValue = 1.5f;
                    }

                }
                else
                {

                    // The rise lerps y toward maxYPos by deltaTime*5 of the remaining gap each
                    // frame, about 8% at 60 fps, so y nears 6.5 without landing on it exactly; the
                    // check below is what ends the rise.
                    if (transform.position.y != maxYPos && takeoff == false)
                    {

                        // Starts the clip only when nothing is playing, so it is not restarted on
                        // every frame of the rise.
                        if (!audioSource.isPlaying)
                        {
                            audioSource.loop = false;
                            audioSource.playOnAwake = false;
                            audioSource.clip = startBoomAudioClip;
                            audioSource.Play();
                        }
                        transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, maxYPos, transform.position.z), Time.deltaTime * takeoffSpeed);
                        
                        // Once y passes 6.0 the rise is over; takeoff stays true afterwards, so
                        // this block does not run again.
                        if(transform.position.y > maxYPos - 0.5f)
                        {
                            anim.SetTrigger("startTakeoffing");
                            takeoff = true;
                            takeoffXPos = transform.position.x;
                            anim.SetTrigger("flying");
                        }
                    }
                    if (takeoff)
                    {
                        
                        if (leftPos == false)
                        {
                            // Each leg lerps x toward a point 6 units from centre at deltaTime*0.7
                            // of the gap, which slows near the end, so the turn happens at 5 units
                            // instead. With a centre of 10, the leftward leg ends once x drops
                            // below 5; the drone then fires, pauses 1.5 s and heads for 16.
                            if (transform.position.x != takeoffXPos - 6)
                            {
                                transform.position = Vector3.Lerp(transform.position, new Vector3(takeoffXPos - 6, transform.position.y, transform.position.z), Time.deltaTime * flyingSpeed);
                                if (transform.position.x < takeoffXPos - 5)
                                {
                                    leftPos = true;
                                    pauseOn = true;
                                    Fire();
                                }
                            }
                        }
                        else
                        {
                            if (transform.position.x != takeoffXPos + 6)
                            {
                                transform.position = Vector3.Lerp(transform.position, new Vector3(takeoffXPos + 6, transform.position.y, transform.position.z), Time.deltaTime * flyingSpeed);
                                if (transform.position.x > takeoffXPos + 5)
                                {
                                    leftPos = false;
                                    pauseOn = true;
                                    Fire();
                                }
                            }
                        }

                    }

                }
            }
            else
            {
                //death!
                transform.position = Vector3.Lerp(transform.position, new Vector3(takeoffXPos, transform.position.y - 25f, transform.position.z), Time.deltaTime/2);
                // The fall target stays 25 below the current y and the lerp factor is deltaTime/2,
                // so y drops about 12.5 units per second while x drifts toward takeoffXPos; below
                // y -15 the drone is destroyed.
                if (transform.position.y < -15f) {
                    Destroy(this.gameObject);
                }
            }
        }

    }
}
