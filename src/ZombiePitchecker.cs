/*
 * Probes for ground under its point every 0.5 seconds. When none is found, it asks the controller
 * to turn and waits 1.8 seconds, longer than the 0.7-second turn, before probing again.
 */
using UnityEngine;

public class ZombiePitchecker : MonoBehaviour 
{
	public ZombieController main;
	public bool inTile = true;
	
	// CON
	public bool checkInTile () {
		return Physics2D.OverlapCircle (transform.position, 0.1f, main.whatIsGround);
	}

	// upd
	private float timer = 0.5f;

	void Update () 
	{
		if (timer > 0) {
			timer -= Time.deltaTime;
		} else {
			inTile = Physics2D.OverlapCircle (transform.position, 0.1f, main.whatIsGround);

			if (inTile) {
				timer = 0.5f;
			} else {
				timer = 1.8f;
					
				main.SetGoDirection (false);
			}
		}
	}
}
