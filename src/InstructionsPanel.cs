/*
 * Closes the instructions panel: btn_OK plays a click through MainGame's shared effects source,
 * hides the panel and sets Time.timeScale back to 1.
 */
using UnityEngine;

public class InstructionsPanel : MonoBehaviour {
	public AudioClip buttonClickAudio;

	void Awake() {
		MainGame.instructions = this;
	}
	
	public void btn_OK() {
		MainGame.game.effectsSource.loop = false;
		MainGame.game.effectsSource.playOnAwake = false;
		MainGame.game.effectsSource.clip = buttonClickAudio;
		MainGame.game.effectsSource.Play ();
		
		gameObject.SetActive(false);
		Time.timeScale = 1f;
	}
}
