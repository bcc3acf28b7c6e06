/*
 * Lets the user pick one of four sprites for the background tiles of the open map. Each button
 * handler checks that a map is open and has tiles, hides all four selection markers through
 * UnSelectAll, gives the chosen sprite to every created tile whose TileNum is -1, then shows the
 * matching marker. If no map is open, a message goes to the progress bar instead. Awake registers
 * the instance as MainEditor.fakeTileSettings so other code can reach it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FakeTileSettings : MonoBehaviour {

	public GameObject selectedStandart, selectedBlack, selectedGrey, selectedWhite;

	public Sprite standart, black, grey, white;

	public void btn_selectStandart () {
		// With no map or no tiles, nothing is repainted and the marker stays where it was.
		if(MainEditor.currentTileMap != null && MainEditor.tilesCreated.Count > 0) {
			UnSelectAll ();
			MainEditor.tilesCreated.ForEach (delegate(GameObject tile) {
				// Only tiles numbered -1 take the background sprite; tiles with any other number
				// keep their own.
				if(tile.GetComponent<Tile>().TileNum == -1) {
					tile.GetComponent<SpriteRenderer>().sprite = this.standart;
				}
			});
			selectedStandart.SetActive (true);
		}else {
			MainEditor.progressBar.ShowMessage("Откройте уровень (карту) чтобы настроить фоновый тайл.");
		}
	}
	public void btn_selectBlack () {
		if(MainEditor.currentTileMap != null && MainEditor.tilesCreated.Count > 0) {
			UnSelectAll ();
			MainEditor.tilesCreated.ForEach (delegate(GameObject tile) {
				if(tile.GetComponent<Tile>().TileNum == -1) {
					tile.GetComponent<SpriteRenderer>().sprite = this.black;
				}
			});
			selectedBlack.SetActive (true);
		}else {
			MainEditor.progressBar.ShowMessage("Откройте уровень (карту) чтобы настроить фоновый тайл.");
		}
	}
	public void btn_selectGrey () {
		if(MainEditor.currentTileMap != null && MainEditor.tilesCreated.Count > 0) {
			UnSelectAll ();
			MainEditor.tilesCreated.ForEach (delegate(GameObject tile) {
				if(tile.GetComponent<Tile>().TileNum == -1) {
					tile.GetComponent<SpriteRenderer>().sprite = this.grey;
				}
			});
			selectedGrey.SetActive (true);
		}else {
			MainEditor.progressBar.ShowMessage("Откройте уровень (карту) чтобы настроить фоновый тайл.");
		}
	}
	public void btn_selectWhite () {
		if(MainEditor.currentTileMap != null && MainEditor.tilesCreated.Count > 0) {
			UnSelectAll ();
			MainEditor.tilesCreated.ForEach (delegate(GameObject tile) {
				if(tile.GetComponent<Tile>().TileNum == -1) {
					tile.GetComponent<SpriteRenderer>().sprite = this.white;
				}
			});
			selectedWhite.SetActive (true);
		}else {
			MainEditor.progressBar.ShowMessage("Откройте уровень (карту) чтобы настроить фоновый тайл.");
		}
	}

	/// <summary>
	/// Moves the marker back to the standart button without repainting any tile.
	/// </summary>
	public void Reset () {
		UnSelectAll();
		selectedStandart.SetActive(true);
	}

	private void UnSelectAll () {
		selectedStandart.SetActive (false);
		selectedBlack.SetActive (false);
		selectedGrey.SetActive (false);
		selectedWhite.SetActive (false);
	}

	private void Awake () {
		MainEditor.fakeTileSettings = this;
	}

}
