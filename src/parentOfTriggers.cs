/*
 * Builds invisible trigger colliders from template Trigger entries. Awake registers this object as
 * MainGame.triggers. LoadTriggersOnMap then creates one child per entry in tList, copies its
 * fields, attaches workTrigger, places it at posX, posY and records it in
 * MainGame.game.createdTriggers.
 */
using UnityEngine;

using System.Collections.Generic;

public class parentOfTriggers : MonoBehaviour 
{
	public List<Trigger> tList = new List<Trigger>();

	public void LoadTriggersOnMap () {
		tList.ForEach(delegate(Trigger obj) {
			GameObject tempTriggerObj = new GameObject ();
			tempTriggerObj.AddComponent<Trigger> ();
			tempTriggerObj.GetComponent<Trigger>().Name = obj.Name;

			tempTriggerObj.GetComponent<Trigger>().posX = obj.posX;
			tempTriggerObj.GetComponent<Trigger>().posY = obj.posY;
			
			tempTriggerObj.GetComponent<Trigger>().spriteSource = obj.spriteSource;
			tempTriggerObj.GetComponent<Trigger>().texture = obj.texture;
			
			tempTriggerObj.GetComponent<Trigger>().triggerCode = obj.triggerCode;

			tempTriggerObj.transform.name = obj.Name;

			tempTriggerObj.AddComponent<SpriteRenderer> ();
			// Pixels per unit equals texture width, so the sprite is always 1 unit wide; a 64x32
			// texture gives 1 by 0.5 units.
			tempTriggerObj.GetComponent<SpriteRenderer> ().sprite = Sprite.Create (obj.texture, 
			                                                                       new Rect (0,0,obj.texture.width,obj.texture.height),
			                                                                       new Vector2 (0.5f, 0.5f),
			                                                                       obj.texture.width);

			// Added while the SpriteRenderer exists so the box takes the sprite's size; the
			// renderer is then removed so the trigger is never drawn.
			tempTriggerObj.AddComponent<BoxCollider2D>();
			tempTriggerObj.GetComponent<BoxCollider2D>().isTrigger = true;
			tempTriggerObj.AddComponent<workTrigger>();
			Destroy (tempTriggerObj.GetComponent<SpriteRenderer>());

			tempTriggerObj.transform.position = new Vector3 (obj.posX, obj.posY, 0);
			tempTriggerObj.transform.parent = this.transform;
			
			MainGame.game.createdTriggers.Add (tempTriggerObj.gameObject);
		});
	}

	// Awake
	void Awake () {
		MainGame.triggers = this;
	}
}
