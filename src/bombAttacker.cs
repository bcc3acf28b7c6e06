/*
 * Deals bomb damage from a child trigger. Once the parent bomb's Attack is set, a Player entering
 * takes 20 and a zombie plays its damage reaction and takes 70.
 */
using UnityEngine;

public class bombAttacker : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D col) {		
		if(transform.GetComponentInParent<bomb>().Attack) {
			if (col.transform.tag == "Player") {
				col.transform.GetComponent<PlayerController>().HitHealth(transform.position, 20);
			}
			
			if(col.transform.tag == "zombie") {
				col.transform.GetComponent<ZombieController>().PlayDamage();
				col.transform.GetComponent<ZombieController>().DamageZombie(70);
			}
			
		}
	}
}
