/*
 * Drives one zombie through patrolling, turning, chasing and dying. Nothing moves until switchOn
 * is set. While on and alive, the zombie walks left or right on ground, or faces and slides toward
 * the player when ZombieAttacker reports Attacking. ZombiePitchecker and ZombieStoper call
 * SetGoDirection to pause it, play the Arrh clip and reverse after 0.7 seconds. Hits arrive
 * through DamageZombie, and death destroys the object after 1.7 seconds.
 */
using UnityEngine;

public class ZombieController : MonoBehaviour 
{
	public bool switchOn = false;
	/// <summary>
	/// Set by LoadZombieLevelInfo and used by ZombieAttacker and ZombieStoper as damage per hit.
	/// </summary>
	[HideInInspector] public int zombiePower;
	private int zombieHealth;

	[Space(5)]
	[Header("Zombie Info:")]
	public int zombieLevel = 1;

	[Space(5)]
	[Header("Audio Clips:")]
	public AudioClip cArrh;
	public AudioClip cAttack;
	public AudioClip cDamage;

	[Space(5)]
	[Header("Zombie System:")]
	// system
	public GameObject particleSys;
	public AudioSource audioSource;
	public LayerMask whatIsGround;

	public Transform groundCheck;
	public Animator anim;
	public ZombieAttacker attacker;
	public ZombiePitchecker pitchecker;
	/// <summary>
	/// Set while the zombie's front touches a player or tile; it blocks patrol walking but not the
	/// attack chase.
	/// </summary>
	public bool stopper = false;


	// private
	private bool grounded = false;

	private float groundRadius = 0.2f;
	private int speed = 20;
	private bool goLeft = true;

	// zombie walking
	private bool goRight = false;
	private bool facingRight;

	private bool isDeath = false;
	private float deathTimer = 1.7f;
	private bool goDeathTimer = false;

	private float damageTimer = 0.7f;
	private bool goDamageTimer = false;

	private bool damage = false;

	// Damage
	public void DamageZombie (int hp)
	{
		if (!isDeath) {
			zombieHealth -= hp;
			particleSys.SetActive (true);
			
			// A level 1 zombie has 100 health: three 40-point hits leave 60, then 20, then -20,
			// and the third hit starts the death sequence.
			if (zombieHealth <= 0) {

				if (!damage) {
					anim.SetBool ("Damage", false);
					anim.SetBool ("Death", true);

					damage = true;
				}

				switchOn = false;

				// Restarting the damage timer lets Update hide the hit particles 0.7 seconds
				// later.
				goDamageTimer = false;
				damageTimer = 0.7f;
				goDamageTimer = true;

				isDeath = true;
				goDeathTimer = true;
				PlayerController.mainPlayer.IgnoreLayers (1);
			} else {
				// The Damage animation plays only when another hit landed within the last 0.7
				// seconds, while that hit's timer is still running.
				if (goDamageTimer)
					anim.SetTrigger ("Damage");

				goDamageTimer = false;
				damageTimer = 0.7f;
				goDamageTimer = true;
			}
		}
	}

	private float setDirT = 0.7f;
	private bool setDirTimer = false;
	// Set Direction
	public void SetGoDirection(bool fromStoper) {
		// A call from the pitchecker turns the zombie only when a fresh ground probe also fails; a
		// call from the stopper always turns it.
		if (!fromStoper) {
			if (!pitchecker.checkInTile ()) {
				switchOn = false;
				
				anim.SetBool ("Arrh", true);
				PlayArrh ();

				setDirT = 0.7f;
				setDirTimer = true;

			}
		} else {
			switchOn = false;
			
			anim.SetBool ("Arrh", true);
			PlayArrh ();
			
			setDirT = 0.7f;
			setDirTimer = true;
		}
	}

	// OfferDirectionSet
	private void SetGoDirectionOffer() {
		// Reached 0.7 seconds after SetGoDirection; swaps both direction flags and resumes
		// walking, unless the zombie died meanwhile.
		anim.SetBool ("Arrh", false);
		
		goRight = !goRight;
		goLeft = !goLeft;
		
		switchOn = !isDeath;
		
		if (stopper)
			stopper = false;	
	}

	// LoadZombieLevelInfo
	private void LoadZombieLevelInfo (int level) {
		attacker.SetColliderSizeForZombieLevel (level);

		// Levels outside 1 to 3 keep speed 20 and power 0 and leave health at 0, so the first hit
		// kills.
		if (level == 1) {
			speed = 20;
			zombieHealth = 100;
			zombiePower = 10;
		}
		if (level == 2) {
			speed = 25;
			zombieHealth = 160;
			zombiePower = 20;
		}
		if (level == 3) {
			speed = 30;
			zombieHealth = 300;
			zombiePower = 30;
		}
	}

	// START
	void Start ()
	{
		LoadZombieLevelInfo (zombieLevel);
	}

	// UPDATE
	void FixedUpdate ()
	{
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
	}

	void Update () 
	{
		if (goDeathTimer) {
			if (deathTimer > 0)
				deathTimer -= Time.deltaTime;
			else {
				goDeathTimer = false;
				deathTimer = 1.7f;

				damage = false;
				Destroy (this.gameObject);
			}
		}

		if (goDamageTimer) {
			if (damageTimer > 0)
				damageTimer -= Time.deltaTime;
			else {
				particleSys.SetActive (false);
				goDamageTimer = false;
				damageTimer = 0.7f;
			}
		}

		if (setDirTimer) {
			if (setDirT > 0)
				setDirT -= Time.deltaTime;
			else {
				setDirTimer = false;
				setDirT = 0.7f;
				SetGoDirectionOffer ();
			}
		}

		if (switchOn && !isDeath) {
			if (!attacker.Attacking) {
				if (goRight && !stopper && grounded) {
					if (facingRight) {
						// Lerping toward a point 5 units ahead with t = deltaTime/100*speed gives
						// a steady pace. At 60 fps and speed 20, t is about 0.0033, so the zombie
						// moves about 0.017 units per frame, roughly 1 unit per second; z is
						// pulled toward 1.5.
						transform.position = Vector3.Lerp (transform.position, 
						                                   new Vector3 (transform.position.x + 5,
						             transform.position.y,
						             1.5f), 
						                                   Time.deltaTime / 100 * speed);
					} else {
						// A zombie facing the wrong way spends this frame turning instead of
						// moving.
						Flip();
					}
				}
				if (goLeft && !stopper && grounded) {
					if (!facingRight) {
						transform.position = Vector3.Lerp (transform.position, 
						                                   new Vector3 (transform.position.x - 5,
						             transform.position.y,
						             1.5f), 
						                                   Time.deltaTime / 100 * speed);
					} else {
						Flip();
					}
				}
			} else {
				if (this.transform.position.x < PlayerController.mainPlayer.transform.position.x) {
					if (!facingRight) {
						Flip ();
						if (!facingRight)
							Flip ();
					}

					if (!attacker.Attacking)
						attacker.Attacking = true;
				} else if (this.transform.position.x > PlayerController.mainPlayer.transform.position.x) {
					if (facingRight) {
						Flip ();
						if (facingRight)
							Flip ();
					}
					
					if (!attacker.Attacking)
						attacker.Attacking = true;
				}

				// While attacking, x eases toward the player's x at the same speed-scaled rate.
				transform.position = Vector3.Lerp (transform.position, 
				                                   new Vector3 (PlayerController.mainPlayer.transform.position.x,
				             transform.position.y,
				             1.5f), 
				                                   Time.deltaTime / 100 * speed);
			}
		}

		// A zombie switched on again after dying, for instance by Switcher, is destroyed at once
		// without waiting for the death timer.
		if (switchOn && isDeath) {
			switchOn = false;

			Destroy (this.gameObject);
		}
	}

	// Flip
	private void Flip() {
		// Mirrors the sprite by negating x scale; facingRight must change only here to stay in
		// step with the scale.
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	// OnTiggerEnter
	private void OnTriggerEnter2D (Collider2D col) {
		if (col.transform.tag == "patron" && col.transform.name == "Hatchet") {
			// A hatchet hit counts only when the player stands strictly within 1.5 units on x.
			if (PlayerController.mainPlayer.transform.position.x - this.transform.position.x > -1.5) {
				if (PlayerController.mainPlayer.transform.position.x
					- this.transform.position.x < 1.5) {
					PlayDamage ();
					DamageZombie (
						int.Parse(PlayerController.mainPlayer.hatcherPower.ToString ())
					);
				}
			}
		}
	}

	// Sounds
	private void PlayArrh() {
		audioSource.clip = cArrh;
		audioSource.loop = false;
		
		audioSource.Play();
	}
	public void PlayDamage() {
		audioSource.clip = cDamage;
		audioSource.loop = false;
		
		audioSource.Play();
	}
	public void PlayAttack() {
		audioSource.clip = cAttack;
		audioSource.loop = true;
		
		audioSource.Play();
	}

}
