/*
 * Runs the turret as flags and countdowns checked in Update while switchOn is true: startPause,
 * then a single start trigger, then a loop between a pause (pauseTimer) and a firing phase
 * (pPauseTimer). OnTriggerEnter2D shares these flags: a hit restarts the pause at 0.7 s and shows
 * the particle object. The killing hit clears switchOn, which freezes Update and makes later hits
 * ignored.
 */
using UnityEngine;

/// <summary>
/// Stationary turret that waits 2 s after activation, plays its start animation, then fires
/// leftward shots in bursts, one shot as each firing phase starts. Hits interrupt it briefly.
/// </summary>
public class Turret : MonoBehaviour
{
    public bool switchOn;

    [Space]
    [Header("Turret settings:")]
    public GameObject fireball;
    public GameObject particleSys;
    public Animator anim;

    [Space]
    [Header("Audio settings:")]
    public AudioSource audioSource;
    public AudioClip startTakeoffTurretAudio, damageTurretAudio, deathTurretAudio, fireTurretAudio;

    /// <summary>
    /// isOn marks a hit taken in the current pause; triggerAttackIsOn marks that this firing phase
    /// has already fired.
    /// </summary>
    bool started, pPauseOn, triggerAttackIsOn, particleOffer,isOn;
        

    /// <summary>
    /// pauseTimer starts at 1 for the first pause; later pauses are 2 s, set during each firing
    /// phase.
    /// </summary>
    float health = 200f,
          startPauseTimer = 2f, pauseTimer = 1f, pPauseTimer = 0.5f, particleOfferTimer = 0.5f;

    bool startPause = true, pauseOn = true;


    bool Attack()
    {

        audioSource.loop = false;
        audioSource.playOnAwake = false;
        audioSource.clip = fireTurretAudio;
        audioSource.Play();

        // The prefab needs a Rigidbody2D. The shot appears 1.5 units left and 0.8 up and is pushed
        // left with a force of 800.
        GameObject fire = Instantiate(fireball, new Vector3(transform.position.x - 1.5f, transform.position.y + 0.8f, transform.position.z), Quaternion.identity);
        fire.GetComponent<Rigidbody2D>().AddForce(new Vector2(-800, 0));

        return true;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.transform.tag == "patron" && switchOn == true) {
            // While health is above zero, a hit applies damage only if no hit is already being
            // handled (isOn). The pause cycle clears isOn. The hit that brings health to zero or
            // below kills the turret.
            if(health > 0) {
                if (!isOn){
                    pauseOn = true;
                    // Restarting the pause at 0.7 s changes when the next shot comes: a hit 0.3 s
                    // into a 2 s pause makes the turret fire 0.7 s later instead of 1.7 s.
                    pauseTimer = 0.7f;
                    particleSys.SetActive(true);
                    particleOffer = true;
                    audioSource.loop = false;
                    audioSource.playOnAwake = false;
                    audioSource.clip = damageTurretAudio;
                    audioSource.Play();

                    // Any gun other than Hatchet, Pistol or M4 deals shotgunPower.
                    switch (PlayerController.gun.currentGun) {
                        case GunType.Hatchet:
                            health -= PlayerController.mainPlayer.hatcherPower;
                            break;
                        case GunType.Pistol:
                            health -= PlayerController.mainPlayer.pistolPower;
                            break;
                        case GunType.M4:
                            health -= PlayerController.mainPlayer.m4Power;
                            break;
                        default:
                            health -= PlayerController.mainPlayer.shotgunPower;
                            break;
                    }

                    anim.SetTrigger("Damage");
                    isOn = true;
                }
            }
            if(health <= 0) {
                audioSource.loop = false;
                audioSource.playOnAwake = false;
                audioSource.clip = deathTurretAudio;
                audioSource.Play();

                anim.SetBool("ToDeath", true);
                anim.SetTrigger("Damage");
                // Clearing switchOn stops Update and makes the check above ignore later hits.
                switchOn = false;
            }
        }
    }

    void Update()
    {
        if (switchOn == true)
        {
            #region turretParticle
            // Hides the particle object 0.5 s after a hit and resets the timer for the next one.
            if (particleOffer)
            {
                if(particleOfferTimer > 0)
                {
                    particleOfferTimer -= Time.deltaTime;
                }
                else
                {
                    particleSys.SetActive(false);
                    particleOffer = false;
                    particleOfferTimer = 0.5f;
                }
            }
            #endregion
            #region startPause
            if (startPause)
            {
                if (startPauseTimer >0)
                {
                    startPauseTimer -= Time.deltaTime;
                }
                else
                {
                    startPause = false;
                }
            }
            else
            {
                #endregion
                #region Começar a Atacar Animação
                if(started == false)
                {
                    anim.SetTrigger("Start");
                    if (audioSource.clip != startTakeoffTurretAudio)
                    {
                        audioSource.loop = false;
                        audioSource.playOnAwake = false;
                        audioSource.clip = startTakeoffTurretAudio;
                        audioSource.Play();
                    }
                    started = true;
                }
                #endregion
                #region pause Управление
                if(pauseOn == true)
                {
                    if (pauseTimer > 0)
                    {
                        pauseTimer -= Time.deltaTime;
                    }
                    else
                    {
                        // Ending a pause allows damage again and hands over to the firing phase.
                        if (isOn)
                        {
                           isOn = false; 
                        }
                        pauseOn = false;
                        pPauseOn = true;
                    }
                }
                else
                {
                    // One ball is fired with the attack animation as the firing phase starts, so the
                    // number of shots does not depend on the frame rate.
                    if (!triggerAttackIsOn)
                    {
                        triggerAttackIsOn = true;
                        anim.SetTrigger("Attack");
                        Attack();
                    }
                    
                    // Set on every frame of the firing phase, so the next pause is 2 s unless a
                    // hit sets it to 0.7.
                    pauseTimer = 2f;
                    if (pPauseOn)
                    {
                        if(pPauseTimer > 0)
                        {
                            pPauseTimer -= Time.deltaTime;
                        }
                        else
                        {
                            // After 0.5 s the turret goes back to pausing and can fire again in
                            // the next phase. From switch-on, the first shot comes after about 3 s
                            // (2 s start plus 1 s pause), then one about every 2.5 s when there
                            // are no hits.
                            pPauseOn = false;
                            pPauseTimer = 0.5f;
                            pauseOn = true;
                            triggerAttackIsOn = false;
                        }
                    }
                }
                #endregion
            }   
        }
    }
}
