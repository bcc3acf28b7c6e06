/*
 * Holds one item's editor data (name, position, image source, map number, texture, type, subject
 * parameters) and its selection border.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	public string itemName;
	public string itemPosX;
	public string itemPosY;
	public string itemImgSource;
	public int itemNumOnMap;

	public Texture2D itemSprite;
	public MapItems.Types itemType;

	public GameObject selectedBorder;

	public ItemSubject itemSubject = new ItemSubject();

	/// <summary>
	/// Uses the whole texture with a centered pivot, and pixels per unit equal to its width, so the
	/// sprite is one unit wide.
	/// </summary>
	public Sprite GetSprite (Texture2D texture) {
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), texture.width);
	}
}
