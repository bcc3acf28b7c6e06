/*
 * Handles the zombie's front contacts. Touching a living player deals one immediate hit, halts
 * patrol and starts ZombieAttacker's repeating hits. Touching a tile halts the zombie and forces a
 * turn. Leaving either contact clears the halt.
 */
using UnityEngine;

public class ZombieStoper : MonoBehaviour 
{
	public ZombieController main;

	void OnTriggerEnter2D (Collider2D col) {
		if (col.transform.tag == "Player" & !PlayerController.mainPlayer.death) {
			PlayerController.mainPlayer.HitHealth (main.transform.position, main.zombiePower);

			main.stopper = true;

			main.attacker.Attack = true;
		}
		if (col.transform.tag == "tile") {
			main.stopper = true;
			
			main.SetGoDirection (true);
		}
	}
	void OnTriggerStay2D (Collider2D col) {
		if (col.transform.tag == "Player" && !main.attacker.Attacking) {
			main.attacker.Attacking = true;
		}
	}
	void OnTriggerExit2D (Collider2D col) {
		if (col.transform.tag == "Player") {
			main.attacker.Attack = false;
			main.stopper = false;
		}
		if (col.transform.tag == "tile") {
			main.stopper = false;
		}
	}
}
