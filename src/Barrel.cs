/*
 * Explodes the barrel when an object tagged "patron" enters its trigger. StartBoom shows the
 * particles, plays the sound and shakes the camera. Update then grows the attacker collider for
 * 0.75 seconds and destroys the barrel. While boom is set, the trigger callbacks damage the player
 * and zombies inside the collider.
 */
using UnityEngine;

public class Barrel : MonoBehaviour {
	public GameObject particleSystem;
	public CircleCollider2D attacker;
	private bool boom = false;
	/// <summary>
	/// Counts down only after StartBoom sets timerOn; once it reaches zero, the object is
	/// destroyed.
	/// </summary>
	private float timerTime = 0.75f; 
	private bool timerOn = false;
	
	private int tempAttackCount = 0; 
	
	#region Audio settings:
	[Space(20),Header("Audio settings:")]
	public AudioSource audioSource;
	public AudioClip boomAudio;
	#endregion
	
	public void StartBoom() {
		boom = true;
		particleSystem.SetActive(true);	
		timerOn= true;
		
		// Audio
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		audioSource.clip = boomAudio;
		audioSource.Play();
		
		MainGame.cameraShake.PlayShake();
	}
	
	void OnTriggerEnter2D(Collider2D col) { 
		if(col.transform.tag == "patron" && !boom) {
			StartBoom ();
		}
		
		if (col.transform.tag == "Player" && boom) {
			PlayerController.mainPlayer.HitHealth(transform.position, 10);
		}
		
		if(col.transform.tag == "zombie" && boom) {
			col.transform.GetComponent<ZombieController>().PlayDamage();
			col.transform.GetComponent<ZombieController>().DamageZombie(70);
		}
	}
	
	void OnTriggerStay2D(Collider2D col) {
		if(col.transform.tag == "Player" && boom) {
			// tempAttackCount limits this 50-point hit to once per barrel, while OnTriggerEnter2D
			// still applies its 10-point hit on every new entry.
			if (tempAttackCount == 0) {
				PlayerController.mainPlayer.HitHealth(transform.position, 50);
				tempAttackCount++;
			}			
		}
	}
	
	void Update() {
		if(timerOn) {
			if(timerTime > 0) {
				timerTime -= Time.deltaTime;				
				// The radius grows by 0.5 per frame rather than per second, so how far it spreads
				// depends on frame count; it stops at the first value of 5 or more.
				if(attacker.radius < 5) {
					attacker.radius += 0.5f;
				}
			} else {
				timerOn = false;
				attacker.radius = 0.5f;
				Destroy(gameObject);
			}
		} 
	}
}
