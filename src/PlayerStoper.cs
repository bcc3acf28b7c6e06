using UnityEngine;

/// <summary>
/// Sets the player's stopper flag while this trigger overlaps a tile or the camera's left blocker,
/// which halts horizontal movement.
/// </summary>
public class PlayerStoper : MonoBehaviour 
{
	private bool exited = true;
	// Tiles and blockers overlapped now; the flag is cleared only when none is left.
	private int overlapped;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.transform.tag == "tile" || col.transform.tag == "blockCameraLeftCollider") 
		{
			MainGame.playerController.stopper = true;
			exited = false;
			overlapped++;
		}
	}


	void OnTriggerExit2D(Collider2D col)
	{
		if (col.transform.tag == "tile" || col.transform.tag == "blockCameraLeftCollider") overlapped--;
		// Leaving a "zombie" also clears the flag, though entering one never sets it; neither
		// clears it while a tile or blocker is still overlapped.
		if ((col.transform.tag == "tile" || col.transform.tag == "blockCameraLeftCollider" || col.transform.tag == "zombie") && overlapped <= 0) 
		{
			MainGame.playerController.stopper = false;
			exited = true;
		}
	}

	void Update()
	{
		// Any held direction re-applies the block while overlapping. Releasing both directions
		// clears it, so the player can turn away and move again.
		if (PlayerController.mainPlayer.goLeft || PlayerController.mainPlayer.goRight)
		{
			if (!exited) 
			{
				MainGame.playerController.stopper = true;
			}
		}
		if (!PlayerController.mainPlayer.goLeft & !PlayerController.mainPlayer.goRight)
		{
			MainGame.playerController.stopper = false;
		}

	}
}
