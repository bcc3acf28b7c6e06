/*
 * Activates level objects just ahead of the view. The trigger moves each frame to 12 units right
 * of MainGame.game, and every platform, saw, zombie, drone, bomb or turret it touches gets
 * switchOn set. Objects tagged platform or zombie must carry the matching component.
 */
using UnityEngine;

public class Switcher : MonoBehaviour 
{
	private void OnTriggerEnter2D (Collider2D col)
	{
		if (col.transform.tag == "platform")
			col.transform.GetComponent<Platform> ().switchOn = true;

		if (col.transform.GetComponent<SawLeftRight> () != null)
			col.transform.GetComponent<SawLeftRight> ().switchOn = true;

		if (col.transform.GetComponent<SawUpDown> () != null)
			col.transform.GetComponent<SawUpDown> ().switchOn = true;

		if (col.transform.tag == "zombie")
			col.transform.GetComponent<ZombieController> ().switchOn = true;

		if (col.transform.GetComponent<flyDronStartPos> () != null)
			col.transform.GetComponent<flyDronStartPos> ().switchOn = true;

		if (col.transform.GetComponent<bomb> () != null)
			col.transform.GetComponent<bomb> ().switchOn = true;
		if (col.transform.GetComponent<jBomb> () != null)
			col.transform.GetComponent<jBomb> ().switchOn = true;

		if (col.transform.GetComponent<Turret> () != null)
			col.transform.GetComponent<Turret> ().switchOn = true;
	}

	// Update
	void Update () 
	{
		// Only x follows; y and z stay where the scene placed the object.
		transform.position = new Vector3 (MainGame.game.transform.position.x + 12, transform.position.y, transform.position.z);
	}

}
