/*
 * A jump-bomb trap active while switchOn is set; jOn blinks every 0.3 s. After the player enters,
 * jBoom stays shown for 1 s. Then StartPatr shows jShot and starts the jBombPatr component on the
 * jBombPatr object. 0.15 s later jShot is hidden and switchOn is cleared, which halts all of
 * Update, the blinking included.
 */
using UnityEngine;

public class jBomb : MonoBehaviour {
	// Switch
	public bool switchOn;

	#region Jump bomb settings:
	[Space(20), Header("Jump bomb settings:")]
	public GameObject jOn;
	public GameObject jBoom;
	public GameObject jShot;
	public GameObject jBombPatr;
	#endregion
	
	// Timer
	private float jOnTimer = 0.3f;
	private bool jBoomTimerOn = false;
	private float jBoomTimer = 1f;
	private bool shotOff = false;
	private float shotOffTimer = 0.15f;
	

	void OnTriggerEnter2D(Collider2D col) {
		if(col.transform.tag == "Player") {
			jBoomTimerOn = true;
		}
	}
	
	void StartPatr() {
		jShot.SetActive(true);
		shotOff = true;
		
		jBombPatr.GetComponent<jBombPatr>().StartPatr();
	}
	
	void Update() {
		if(switchOn) {
			if(jOnTimer > 0) {
				jOnTimer -= Time.deltaTime;
			} else {
				jOn.SetActive(!jOn.active);
				jOnTimer = 0.3f;
			}
			
			if(jBoomTimerOn) {
				if(jBoomTimer > 0) {
					if(!jBoom.active) {
						jBoom.SetActive(true);
					}
					
					jBoomTimer -= Time.deltaTime;
				} else {
					jBoomTimerOn = false;
					StartPatr();
				}
			}
			
			if(shotOff) {
				if(shotOffTimer > 0) {
					shotOffTimer -= Time.deltaTime;
				} else {
					jShot.SetActive(false);
					switchOn = false;
				}
			}
		}
	}
}
