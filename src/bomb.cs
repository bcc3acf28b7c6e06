/*
 * A timed bomb that works only while switchOn is set. Its bOn light blinks every 0.5 s. Once the
 * player has entered the trigger, a 0.7 s countdown runs twice before bBoom appears. One second
 * later it shows particles, sets Attack for bombAttacker, plays the sound, shakes the camera and
 * grows the attack collider, then destroys itself 0.3 s after that.
 */
using UnityEngine;

public class bomb : MonoBehaviour {
	// Switch
	public bool switchOn;
	#region Bomb settings:
	[Space(20), Header("Bomb settings:")]
	public GameObject bOn;
	public GameObject bBoom;
	public GameObject bParSys;
	public AudioClip audioClip;
	public CircleCollider2D bAttackCollider;
	#endregion
	
	[Space(20)]
	public bool Attack;
	
	// Timers
	private float pHereTimer = 0.7f;
	private bool pHereTimerOn = false;
	/// <summary>
	/// The number of extra 0.7 s rounds before the boom stage. With 1, the first expiry only drops
	/// it to 0 and restarts the timer, and the second expiry starts bBoom, about 1.4 s after
	/// contact.
	/// </summary>
	private int timerCount = 1;
	private float timerBON = 0.5f;
	private float timerBoom = 1f;
	private bool timerBoomOn = false;
	private float destroyTimer = 0.3f;
	private bool destroyTimerOn = false;
	
	private bool attackColliderSizePlus = false;

	void OnTriggerEnter2D(Collider2D col) {
		if(col.transform.tag == "Player") {
			// The flag is set even while switchOn is false; the countdown waits until Update sees
			// switchOn.
			pHereTimerOn = true;	
		}
	}
		
	void Update() {
		if(switchOn) {
			if(timerBON > 0) {
				timerBON -= Time.deltaTime;
			} else {
				bOn.SetActive(!bOn.gameObject.active);
				timerBON = 0.5f;
			}
			
			if(pHereTimerOn) {
				if(pHereTimer > 0) {
					pHereTimer -= Time.deltaTime;
				} else {
					if(timerCount > 0) {
						timerCount -= 1;
						pHereTimer = 0.7f;
					} else {
						bBoom.SetActive(true);
						timerBoomOn = true;
						pHereTimerOn = false;
					}
				}
			}
			
			if(timerBoomOn) {
				if(timerBoom > 0) {
					timerBoom -= Time.deltaTime;
				} else {
					bParSys.SetActive(true);
					attackColliderSizePlus = true;
					// bombAttacker reads this flag on its parent, so only trigger entries from
					// this frame on deal damage.
					Attack = true;
					destroyTimerOn = true;
					timerBoomOn = false;
					
					// Audio
					MainGame.game.effectsSource.loop = false;
					MainGame.game.effectsSource.playOnAwake = false;
					MainGame.game.effectsSource.clip = audioClip;
					MainGame.game.effectsSource.Play();
					
					
					MainGame.cameraShake.PlayShake();
				}
			}
			
			if(destroyTimerOn) {
				if(destroyTimer > 0) {
					destroyTimer -= Time.deltaTime;
				} else {
					Destroy(gameObject);
				}
			}
		
			if(attackColliderSizePlus) {
				// Grows by 0.5 per frame, not per second, until it first reaches 3.5 or more,
				// alongside the 0.3 s destroy countdown.
				if(bAttackCollider.radius < 3.5f) {
					bAttackCollider.radius += 0.5f;
				}
			}
		}
	}
}
