/*
 * Reacts to the player entering a loaded trigger according to its triggerCode. A start code shows
 * a message and removes the trigger so it fires once. A finish code releases both move buttons and
 * opens the end-level panel. Other codes are only logged.
 */
using UnityEngine;

public class workTrigger : MonoBehaviour 
{
	void OnTriggerEnter2D (Collider2D col) {
		if (col.transform.tag == "Player") {
			Debug.Log ("workTrigger _ EnterTriggerCode = " + GetComponent<Trigger>().triggerCode);
		
			if (GetComponent<Trigger>().triggerCode == "start") {
				MainGame.msg.ShowMessage ("Игра началась!");

				Destroy (this.gameObject);
			}
			if (GetComponent<Trigger>().triggerCode == "finish") {
				// Buttons offert
				PlayerController.mainPlayer.btn_GoLeft_Out ();
				PlayerController.mainPlayer.btn_GoRight_Out ();

				MainGame.game.EndLevelPanel.SetActive (true);

				// PLAYER DO NOT DIE in something cases
				PlayerController.mainPlayer.IgnoreLayers (0);

				MainGame.endLevelPanel.ShowEndLevel (1);
			}
		}
	}
}
