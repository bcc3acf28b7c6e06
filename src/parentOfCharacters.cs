/*
 * Registers itself as MainGame.characters on Awake, exposing the character prefab.
 */
using UnityEngine;

public class parentOfCharacters : MonoBehaviour 
{
	public GameObject characterPrefab;

	void Awake () {
		MainGame.characters = this;
	}
}
