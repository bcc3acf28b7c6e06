/*
 * Holds one tile's data. SELECT_Active briefly highlights the tile by adding a child sprite at its
 * center, using the cursor's selection sprite tinted red and scaled 3x. vp_Timer destroys that
 * sprite after three seconds.
 */
using UnityEngine;

public class Tile : MonoBehaviour {

	public int TileNum;
	public Sprite TileImg;
	public Vector3 TilePosition;
	public GameObject selectBorder;
	public string propSlipperiness;
	public int colliderType;

	public void SELECT_Active(){
		GameObject selected = new GameObject();
		selected.transform.SetParent (this.transform);
		selected.transform.localPosition = new Vector3 (0f, 0f, 0f);
		selected.AddComponent<SpriteRenderer> ();
		selected.GetComponent<SpriteRenderer> ().sprite = MainEditor.mainCursor.selectedCreatedCurrentTiles;
		selected.GetComponent<SpriteRenderer> ().color = Color.red;
		selected.transform.localScale = new Vector3 (3f, 3f, 3f);

		vp_Timer.In(3f, delegate(){
			Destroy(selected);
		});
	}
}
