/*
 * Keeps the camera at its starting offset from the player but scrolls only rightward, easing there
 * at 2.5 times deltaTime, and stops following after the player dies. Start also enables the
 * player's AudioListener only when the Sound preference is 1, its default.
 */
using UnityEngine;

public class newcam : MonoBehaviour 
{
	public GameObject player;
	private Vector3 offset;

	// required for moving right camera
	private Vector3 xCameraPos;
	// required for moving right camera

	float speed=2.5f;

	// Required for moving only right camera
	private Vector3 prevPlayerPos = Vector3.zero;
	// Required for moving only right camera

	void Start()
	{
		offset = transform.position - player.transform.position;

		if (PlayerPrefs.GetInt ("Sound", 1) == 1)
			player.GetComponent<AudioListener> ().enabled = true;
		else
			player.GetComponent<AudioListener> ().enabled = false;

		xCameraPos = gameObject.transform.position;
	}

	void Update()
	{
		if (!PlayerController.mainPlayer.death) {
			// A zero prevPlayerPos marks the first frame; after that, frames where the player has
			// not moved further right are ignored.
			if (prevPlayerPos.x < player.transform.position.x || prevPlayerPos == Vector3.zero) {
				prevPlayerPos = player.transform.position;

				if (player.transform.position.x + offset.x > xCameraPos.x) {
				
					xCameraPos = gameObject.transform.position;

					transform.position = Vector3.Lerp (transform.position, new Vector3 (player.transform.position.x + offset.x,
				                                  transform.position.y, transform.position.z), Time.deltaTime*speed);
				}
			}
		}
	}
}
