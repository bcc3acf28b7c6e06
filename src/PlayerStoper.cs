using UnityEngine;

/// <summary>
/// Sets the player's stopper flag while this trigger overlaps a tile or the camera's left blocker,
/// which halts horizontal movement.
/// </summary>
public class PlayerStoper : MonoBehaviour 
{
	private bool exited = true;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.transform.tag == "tile" || col.transform.tag == "blockCameraLeftCollider") 
		{
			MainGame.playerController.stopper = true;
			exited = false;
		}
	}


	void OnTriggerExit2D(Collider2D col)
	{
		// Leaving a "zombie" also clears the flag, though entering one never sets it.
		if (col.transform.tag == "tile" || col.transform.tag == "blockCameraLeftCollider" || col.transform.tag == "zombie") 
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
