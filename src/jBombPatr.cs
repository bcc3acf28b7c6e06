/*
 * The projectile launched by jBomb. StartPatr shows lll and turns on Update, which eases the
 * object upward toward y = 7. Once it is above 6, it hides lll and calls Boom. Boom plays the
 * sound, enables the attack collider and particles, and shakes the camera. The collider then grows
 * by 1 per frame up to 7 while a 1 s timer runs before the object is destroyed.
 */
using UnityEngine;

public class jBombPatr : MonoBehaviour {
	// Switch
	public bool switchOn;
	#region Jump Bomb Patron settings:
	[Space(20), Header("Jump Bomb Patron settings:")]
	public GameObject lll;
	public float speed;	
	public GameObject patrParSys;
	public CircleCollider2D attackCollider;
	public AudioClip audioClip;
	#endregion
	
	
	private bool goUp = true;
	private bool boomTimerOn = false;
	private float boomTimer = 0.3f;
	private bool destroyTimerOn = false;
	private float destroyTimer = 1f;
		
	public void StartPatr() {
		lll.SetActive(true);		
		switchOn = true;		
	}
	
	private void Boom() {
		// Audio
		MainGame.game.effectsSource.loop = false;
		MainGame.game.effectsSource.playOnAwake = false;
		MainGame.game.effectsSource.clip = audioClip;
		MainGame.game.effectsSource.Play();
		
		attackCollider.enabled = true;
		patrParSys.SetActive(true);
		destroyTimerOn = true;
		MainGame.cameraShake.PlayShake();
	}
	
	/// <summary>
	/// These hits do not depend on Boom having run: a Player takes 20 and a zombie takes 100 on any
	/// trigger entry.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		if(col.transform.tag == "Player") {
			col.transform.GetComponent<PlayerController>().HitHealth(transform.position, 20);
		}
		
		if(col.transform.tag == "zombie") {
			col.transform.GetComponent<ZombieController>().PlayDamage();
			col.transform.GetComponent<ZombieController>().DamageZombie(100);
		}
	}
		
	void Update() {
		if(switchOn) {
			if(goUp) {
				if(transform.position.y != 7) {
					// Lerp with factor deltaTime * speed covers a fraction of the remaining gap
					// each frame, so y approaches 7 without a fixed arrival time; the check
					// against 6 below ends the climb. Example: speed 2 at 60 fps covers about 3%
					// of the gap per frame.
					transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 7, transform.position.z), Time.deltaTime * speed);
				}
				
				if(transform.position.y > 6f) {
					if(lll.active) {
						lll.SetActive(false);
					}
					// Clearing goUp makes this Boom call run only once.
					goUp = false;
					Boom ();
				}
			} 
			
			if(boomTimerOn) {
				if(boomTimer > 0) {
					boomTimer -= Time.deltaTime;
				} else {
					boomTimerOn = false;
					Boom();
				}
			}
			
			if(destroyTimerOn) {
				// Grows by 1 per frame until it first reaches 7 or more, so the blast reach widens
				// over a few frames after Boom enables it.
				if(attackCollider.radius < 7) {
					attackCollider.radius += 1;
				}
				if(destroyTimer > 0) {
					destroyTimer -= Time.deltaTime;
				} else {
					Destroy(gameObject);
				}
			}
		}
	}
}
