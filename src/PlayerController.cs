/*
 * Drives a 2D platformer character from UI buttons and debug keys, which set flags for movement,
 * jumping and firing. Update turns those flags into motion, animation and running sound each
 * frame. Health, armor and hearts live in a Player object and are mirrored to the scrollbars and
 * heart text, while hearts and armor persist in PlayerPrefs. Death comes either from health
 * reaching zero in HitHealth or from falling below y -15, and both paths open the end-level panel
 * through MainGame. Awake publishes this instance in static fields that PlayerStoper and MainGame
 * code read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlayerController : MonoBehaviour 
{
	bool isDebug;

	public Player player = new Player(100);

	public AudioSource audioSource;
	public AudioClip cDamage;
	public AudioClip cJump;
	public AudioClip cRun;

	float speed = 700;         // The speed that the player will move at.
	float	groundRadius = 0.3f;  // Radius of the overlap circle to determine if grounded
	public bool facingRight = true;			//For determining which way the player is currently facing.


	public Scrollbar healthBar;
	public Scrollbar armorBar;
	public Text heartValue;

	/// <summary>
	/// btn_Jump_In, btn_Fire and btn_SetWeapon all read this static, so it has to be set before
	/// those buttons are used.
	/// </summary>
	public static Gun gun;

	public static PlayerController mainPlayer;
	public Animator animator;
	public Button btn_jump;

	public LayerMask whatIsGround; 
	public Transform groundCheck; 
	public bool grounded;
	/// <summary>
	/// goRight/goLeft are true while a direction button is held. outRight/outLeft are set on
	/// release and cleared by Update once the character is grounded and facing that way.
	/// </summary>
	public bool goRight;
	public bool outRight;
	public bool goLeft;
	public bool outLeft;
	/// <summary>
	/// Set by the jump callback; Update then resets the jump animation when the character lands.
	/// </summary>
	bool jumpIn;
	/// <summary>
	/// Blocks the run buttons after a hit or death; Update clears it once the character is grounded
	/// and not dead.
	/// </summary>
	bool freeze;

	public bool death;
	public bool jumped;

	float startJumpXPos;
	/// <summary>
	/// Seconds since the last jump, counted in FixedUpdate; a new jump needs more than 0.7.
	/// </summary>
	float jTime;

	/// <summary>
	/// Firing cooldown: btn_Fire sets fireTimer to 0.8, and Update counts it down before firing is
	/// allowed again.
	/// </summary>
	bool cantFire;
	float fireTimer;
	float fireTimerTime = 0.8f;

	/// <summary>
	/// Set 0.2 s after takeoff, so the landing check in Update is not met while grounded may still
	/// be true at the start of a jump.
	/// </summary>
	bool searchGround;

	/// <summary>
	/// Countdown for IgnoreLayers(1); FixedUpdate restores the layer collisions when it reaches 0.
	/// </summary>
	bool ignoreLayersTimer;
	float ignoreLayersTime = 2;


	/// <summary>
	/// Set by PlayerStoper; while true, Update skips horizontal movement but still flips the
	/// character.
	/// </summary>
	public bool stopper;


	public float hatcherPower = 30;
	public float pistolPower = 15;
	public float m4Power = 20;
	public float shotgunPower = 50;

	void Start()
	{

		if (PlayerPrefs.GetInt ("AudioSounds", 1) == 0) 
		{			
			transform.GetComponent<AudioListener>().enabled = false;
		}
		else
		{
			transform.GetComponent<AudioListener>().enabled = true;
		}

		// GetArmor loads the saved armor before UpdateHealthBar draws it.
		UpdateHeartBar ();
		GetArmor ();
		UpdateHealthBar ();
	}

	public void btn_SetWeapon()
	{
		if (!death) 
		{
			gun.SetWeapon ();
		}
	}

	public void btn_GoRight_In()
	{
		if (!freeze) 
		{
			// Pressing right cancels any held or releasing left movement first.
			if (goLeft || outLeft) 
			{
				goLeft = false;
				outLeft = false;
			}

			if (!facingRight) 
			{
				Flip ();
			}
			aRun ();

			audioSource.clip = cRun;
			audioSource.loop = true;
			audioSource.Play ();

			goRight = true;
		}
	}

	public void btn_GoRight_Out()
	{
		// Ignored while left is held, so releasing right after pressing left does not stop the
		// left run.
		if (!goLeft) 
		{
			aStopRun ();

			goRight = false;
			outRight = true;

			audioSource.loop = false;
			audioSource.Stop ();
		}
	}

	public void btn_GoLeft_In()
	{
		if (!freeze) 
		{
			if (goRight || outRight) 
			{
				goRight = false;
				outRight = false;
			}
			if (facingRight) 
			{
				Flip ();
			}
			aRun ();

			audioSource.clip = cRun;
			audioSource.loop = true;
			audioSource.Play ();

			goLeft = true;

		}
	}

	public void btn_GoLeft_Out()
	{
		if (!goRight) 
		{
			aStopRun ();

			goLeft = false;
			outLeft = true;

			audioSource.loop = false;
			audioSource.Stop ();

		}
	}

	public void btn_Jump_In()
	{
		print ("grounded: " + grounded);
		// Needs ground contact and more than 0.7 s since the last jump; the button stays disabled
		// until the callback below re-enables it.
		if (grounded && jTime > 0.7f) 
		{
			jTime = 0;
			btn_jump.interactable = false;
			if (!freeze && grounded) 
			{			

				// The jump sound is not played while a weapon clip is loaded, so a shot sound is
				// not cut off.
				if (audioSource.clip != gun.cHatchet & audioSource.clip != gun.cPistol & audioSource.clip != gun.cM4 & audioSource.clip != gun.cShotgun)
				{	
					audioSource.clip = cJump;
					audioSource.loop = false;
					audioSource.Play ();
				}

				aJumpIN ();

				transform.GetComponent<Rigidbody2D>().AddForce (new Vector2(0,55000));
				jumped = true;
				startJumpXPos = transform.position.x;




				// The callback sets jumpIn so Update can end the jump animation on landing, and
				// re-enables the button.
				vp_Timer.In (0.7f, () =>
					{
						jumpIn = true;

						if(!btn_jump.interactable)
						{
							btn_jump.interactable = true;
						}
					});

			}


		}
	}

	public void btn_Jump_Out()
	{

	}

	public void btn_Fire()
	{

		if (!cantFire && !death) 
		{
			gun.Fire ();
			// Starts the 0.8 s cooldown that Update counts down.
			fireTimer = fireTimerTime;
			cantFire = true;
		}
	}



	public void aRun()
	{
		animator.SetBool ("Idle", false);
		animator.SetBool ("Run", true);
	}

	public void aStopRun()
	{
		animator.SetBool ("Run", false);
		animator.SetBool ("Idle", true);
	}

	public void aJumpIN()
	{
		animator.SetBool ("JumpIN", true);
		vp_Timer.In (0.2f, () => 
			{
				searchGround = true;
			});
	}

	public void aDeath()
	{
		audioSource.clip = cDamage;
		audioSource.loop = false;
		audioSource.Play ();

		animator.SetTrigger ("Damage");
		animator.SetTrigger ("ToDeath");
		death = true;
		// Layer 18 stops colliding with layers 15–17 and 19–24. These are never re-enabled after
		// death, unlike in IgnoreLayers, so a pending restore from IgnoreLayers is dropped.
		ignoreLayersTimer = false;
		Physics2D.IgnoreLayerCollision (18, 15, true);
		Physics2D.IgnoreLayerCollision (18, 16, true);
		Physics2D.IgnoreLayerCollision (18, 17, true);
		Physics2D.IgnoreLayerCollision (18, 19, true);
		Physics2D.IgnoreLayerCollision (18, 20, true);
		Physics2D.IgnoreLayerCollision (18, 21, true);
		Physics2D.IgnoreLayerCollision (18, 22, true);
		Physics2D.IgnoreLayerCollision (18, 23, true);
		Physics2D.IgnoreLayerCollision (18, 24, true);
	}


	public void IgnoreLayers(int finish)
	{ 
		print ("Ignor layers enable");
		Physics2D.IgnoreLayerCollision (18, 15, true);
		Physics2D.IgnoreLayerCollision (18, 16, true);
		Physics2D.IgnoreLayerCollision (18, 17, true);
		Physics2D.IgnoreLayerCollision (18, 19, true);
		Physics2D.IgnoreLayerCollision (18, 20, true);
		Physics2D.IgnoreLayerCollision (18, 21, true);
		Physics2D.IgnoreLayerCollision (18, 22, true);
		Physics2D.IgnoreLayerCollision (18, 23, true);
		Physics2D.IgnoreLayerCollision (18, 24, true);

		// Only finish == 1 arms the 2-second timer in FixedUpdate that restores the collisions.
		// Any other value leaves them ignored and drops a pending restore.
		if (finish == 1) 
		{
			ignoreLayersTimer = true;
			ignoreLayersTime = 2;
		} 
		else
		{
			ignoreLayersTimer = false;
		}

	}



	public void DeathIfGoDown()
	{
		audioSource.clip = cDamage;
		audioSource.loop = false;
		audioSource.Play ();

		death = true;
		// The heart pref is lowered before UpdateHeartBar reads it. For example, 1 heart becomes
		// 0, so the end panel gets Lose at once, without the 1.5 s delay that HitHealth uses.
		player.Hit (2000);

		PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart", 5) - 1);

		aDeath ();
		int canUseHeart = UpdateHeartBar();

		MainGame.game.EndLevelPanel.SetActive (true);
		MainGame.endLevelPanel.ShowEndLevel (canUseHeart);

		freeze = true;
		UpdateHealthBar ();
		btn_GoLeft_Out ();
		btn_GoRight_Out ();
	}

	public void HitHealth(Vector3 posFrom, float value)
	{
		if (!death && !isDebug) 
		{
			animator.SetTrigger ("Damage");

			audioSource.clip = cDamage;
			audioSource.loop = false;
			audioSource.Play ();

			player.Hit (value);

			// Only a hit that leaves health at or below 0 costs a heart and ends the level; any
			// hit also stops running and freezes the run buttons until the character is grounded
			// again.
			if (player.GetHealth () <= 0) 
			{
				PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart", 5) - 1);

				aDeath ();
				death = true;

				StartCoroutine (showEndLevel ());
			}

			if (goRight) 
			{
				btn_GoRight_Out ();
			}
			if (goLeft) 
			{
				btn_GoLeft_Out ();
			}

			freeze = true;
			UpdateHealthBar ();
		}
	}

	IEnumerator showEndLevel()
	{
		yield return new WaitForSeconds (1.5f);

		MainGame.game.EndLevelPanel.SetActive (true);
		MainGame.endLevelPanel.ShowEndLevel (UpdateHeartBar());
	}

	public int UpdateHeartBar()
	{
		// At 0 hearts the pref is reset to 5 for the next run, the text shows 0 and Lose is
		// returned; otherwise the count is loaded into player and None is returned.
		if (PlayerPrefs.GetInt ("Heart", 5) <= 0) 
		{
			PlayerPrefs.SetInt ("Heart", 5);
			heartValue.text = "0";

			return (int)EndLevelPanel.typeOfEndLevel.Lose;
		}
		else 
		{
			player.SetHeart(PlayerPrefs.GetInt ("Heart", 5));
			heartValue.text = player.GetHeart().ToString();
		}

		return (int)EndLevelPanel.typeOfEndLevel.None;
	}

	public void UpdateHealthBar()
	{
		
		// Maps health 0–100 and armor 0–200 to bar sizes 0–1, matching the caps in Player; for
		// example, 40 health gives 0.4.
		healthBar.size = player.GetHealth () / 100;
		armorBar.size = player.GetArmor () / 200;
	}

	public void GetArmor()
	{		
		// Only a positive saved armor is restored; otherwise player keeps its current value.
		if (PlayerPrefs.GetFloat ("Armor", 0) > 0) 
		{
			player.SetArmor (PlayerPrefs.GetFloat ("Armor"));
		}
	}
		
	void Flip ()
	{
		if (!death) 
		{
			facingRight = !facingRight;

			Vector3 theScale = transform.localScale;

			// Mirroring by negating the x scale turns the sprite and its children around.
			theScale.x *= -1; 

			transform.localScale = theScale;
		}
		else
		{
			return;
		}
	}

	void FixedUpdate()
	{
		jTime += Time.deltaTime;

		// Counts down the 2 s set by IgnoreLayers(1), then re-enables every layer pair that
		// IgnoreLayers turned off.
		if (ignoreLayersTimer) 
		{
			if (ignoreLayersTime > 0)
			{
				ignoreLayersTime -= Time.deltaTime;
			}
			else
			{
				print ("Ignor layers disable");
				ignoreLayersTimer = false;
				ignoreLayersTime = 2;
				Physics2D.IgnoreLayerCollision (18, 15, false);
				Physics2D.IgnoreLayerCollision (18, 16, false);
				Physics2D.IgnoreLayerCollision (18, 17, false);
				Physics2D.IgnoreLayerCollision (18, 19, false);
				Physics2D.IgnoreLayerCollision (18, 20, false);
				Physics2D.IgnoreLayerCollision (18, 21, false);
				Physics2D.IgnoreLayerCollision (18, 22, false);
				Physics2D.IgnoreLayerCollision (18, 23, false);
				Physics2D.IgnoreLayerCollision (18, 24, false);
			}
		}

	}

	void Update()
	{
		
		// Landing after a jump resumes the run loop if a direction is held and ends the jump
		// animation.
		if (searchGround && grounded) 
		{			
          
			if (goRight || goLeft) 
			{
				audioSource.clip = cRun;
				audioSource.loop = true;
				audioSource.Play ();
			}

			searchGround = false;
			animator.SetBool ("JumpIN", false);
			jumped = false;
		}
		
		if (!death) 
		{
			// GetComponentInParent checks this object first, so this is the character's own
			// height; falling below -15 kills it.
			if (GetComponentInParent<Transform> ().position.y < -15) 
			{
				DeathIfGoDown ();
			}
		}

		if (goRight && !stopper) 
		{
			if(grounded)
			{
				if (facingRight) 
				{
					// Lerp toward x+5 with t = deltaTime moves 5·deltaTime units, about 0.1 at
					// 0.02 s, and eases z toward 1.5. When facing the wrong way, that frame only
					// flips.
					transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x + 5, transform.position.y, 1.5f), Time.deltaTime);
				} 
				else 
				{
					Flip ();
				}
			}
			else
			{
				if (facingRight) 
				{
					// While airborne, a sine of the real time adds a wobble to the horizontal
					// drift.
					transform.Translate (new Vector3 (Mathf.Sin (Time.realtimeSinceStartup) + 5, Mathf.Sin (Time.realtimeSinceStartup), 1.5f) * Time.deltaTime);
				} 
				else 
				{
					Flip ();
				}
			}
		}
		if (outRight)
		{
			if(grounded)
			{
				if (facingRight) 
				{
					outRight = false;
				} 
				else 
				{
					Flip ();
				}
			}
		}

		if (goLeft && !stopper) 
		{
			if(grounded)
			{
				if (!facingRight) 
				{
					transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x - 5, transform.position.y, 1.5f), Time.deltaTime);
				} 
				else 
				{
					Flip ();
				}
			}
			else
			{

				if (!facingRight) 
				{
					transform.Translate (new Vector3 (Mathf.Sin (-Time.realtimeSinceStartup) - 5, Mathf.Sin (Time.realtimeSinceStartup), 1.5f) * Time.deltaTime);
				} 
				else 
				{
					Flip ();
				}
			}
		}
		if (outLeft)
		{
			if(grounded)
			{
				if (!facingRight) 
				{
					outLeft = false;
				} 
				else 
				{
					Flip ();
				}
			}
		}

		if (jumpIn && grounded) 
		{	
			animator.SetBool ("JumpIN", false);
			if (goRight || goLeft) 
			{
				
				animator.SetBool ("Idle", false);
				animator.SetBool ("Run", true);
			}
			if (!goRight & !goLeft) 
			{
				animator.SetBool ("Run", false);
				animator.SetBool ("Idle", true);
			}
			jumpIn = false;
		}
			

		// grounded is recomputed after the checks above, so those checks use last frame's value.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround); 

		if (freeze == true && !death && grounded) 
		{
			freeze = false;
		}

		// Counts down the fire cooldown set in btn_Fire, then allows firing again.
		if (cantFire && fireTimer > 0) 
		{
			fireTimer -= Time.deltaTime;

			if (fireTimer <= 0) 
			{
				cantFire = false;
				fireTimer = fireTimerTime;
			}
		}

		//For DEBUG in Editor!!!!!
		#region Debug
		if (Input.GetKeyDown (KeyCode.A)) 
		{
			btn_GoLeft_In ();				
		} 

		if (Input.GetKeyUp (KeyCode.A)) 
		{		
			btn_GoLeft_Out ();
		} 

		if (Input.GetKeyDown (KeyCode.D)) 
		{		
			btn_GoRight_In ();
		} 

		if (Input.GetKeyUp (KeyCode.D)) 
		{
			btn_GoRight_Out ();
		} 

		if (Input.GetKeyDown (KeyCode.W)) 
		{		
			btn_Jump_In ();
		} 

		if (Input.GetKeyUp (KeyCode.W))
		{		
			btn_Jump_Out ();

		} 

		if (Input.GetKeyDown (KeyCode.RightControl))
		{		
			gun.Fire();
		} 
		#endregion
	}

	void Awake()
	{
		// Published here so other scripts can reach this controller through the two static fields.
		MainGame.playerController = this;
		PlayerController.mainPlayer = this;
	}

}
