/*
 * Runs a zombie's melee state. When the player enters the trigger, the attack animation and
 * looping attack sound start. Once per second Update checks whether the player is more than 5
 * units away horizontally or 1 vertically, and if so ends the attack and releases the stopper.
 * Separately, while Attack is set, the player is hit for zombiePower every 1.5 seconds.
 */
using UnityEngine;

public class ZombieAttacker : MonoBehaviour 
{
	public ZombieController main;

	public bool Attacking = false;

	public bool Attack = false;

	private bool tryExit = false;
	private float timer = 1.5f;
	private float exitTimer = 1.0f;


	// SetColliderSizeForZombieLevel
	public void SetColliderSizeForZombieLevel (int level) {
		if (level == 1) {
			this.GetComponent<BoxCollider2D>().size = new Vector2(10f, 0.3f);
		} else if (level == 2) {
			this.GetComponent<BoxCollider2D>().size = new Vector2(15f, 0.3f);
		} else if (level == 3) {
			this.GetComponent<BoxCollider2D>().size = new Vector2(20f, 0.3f);
		}
	}

	// OnTiggerEnter
	private void OnTriggerEnter2D (Collider2D col)
	{
		if (col.transform.tag == "Player") {
			main.anim.SetBool ("Attack", true);
			main.PlayAttack ();
			Attacking = true;

			tryExit = true;
		}
	}

	// OnTiggerExit
	private void OnTriggerExit2D (Collider2D col)
	{
		if (col.transform.tag == "Player") {
		}
	}

	// Update
	void Update () 
	{
		if (tryExit) {
			if (exitTimer > 0)
				exitTimer -= Time.deltaTime;
			else {
				// Reset before the range tests, so a player still in range is rechecked one second
				// later.
				exitTimer = 1.0f;
				if (PlayerController.mainPlayer.transform.position.x > this.transform.position.x + 5f
					|| 
				    PlayerController.mainPlayer.transform.position.x < this.transform.position.x - 5f
				) {
					main.anim.SetBool ("Attack", false);
					Attacking = false;
					
					if (main.stopper)
						main.stopper = false;

					main.audioSource.loop = false;

					tryExit = false;
					exitTimer = 1.0f;
				} else if (
					PlayerController.mainPlayer.transform.position.y > this.transform.position.y + 1f
					||
					PlayerController.mainPlayer.transform.position.y < this.transform.position.y - 1f
				) {
					main.anim.SetBool ("Attack", false);
					Attacking = false;
					
					if (main.stopper)
						main.stopper = false;
					
					main.audioSource.loop = false;
					
					tryExit = false;
					exitTimer = 1.0f;
				}
			}
		}



		if (Attack) {
			timer -= Time.deltaTime;
			if (timer <= 0) {
				timer = 1.5f;
				PlayerController.mainPlayer.HitHealth (main.transform.position, main.zombiePower);
			}
		} else {
			// Rearming while Attack is off means the first hit after Attack turns on comes a full
			// 1.5 seconds later.
			if (timer != 1.5f)
				timer = 1.5f;
		}
	}

}
