using UnityEngine;
using UnityEngine.UI; // for button control
using System.Collections.Generic; // for lists, yes, again needed.
using System.Linq;

/// <summary>
/// Form for a new tileset; the name must not equal any entry in the project's tileset list.
/// </summary>
public class Tileset_CreatePanel : MonoBehaviour
{
	public InputField tilesetName;
	public InputField tilesetSource;
	public InputField tilesetTileWidth;
	public InputField tilesetTileHeight;
	
	private int tilesetAmountTilesOfWidth;
	private int tilesetAmountTilesOfHeight;

	private Texture2D tilesetTexture;

	void Awake() {
		MainEditor.tilesetCreatePanel = this;
	}

	public void btn_BrowseTileset() {
		WWW www = new WWW ("file:///" + tilesetSource.text);
		while (!www.isDone) { }
		tilesetTexture = www.texture;
		www.Dispose ();
	}

	public void btn_Create() {

		bool cantCreate = false;
		// if there is same NAME of tileset - show massesage,
		// if tileset not exist and this name is free - add new
		MainEditor.tilesets.All(name => {
			// Stored entries are "name/name.txt", as SaveTileset makes them.
			if(name == tilesetName.text + "/" + tilesetName.text + ".txt"){
				cantCreate = true;
			}
			return true; });

		if (!cantCreate) {
			// The image is cut into tiles of this size, so it must be a whole number above 0.
			int tileWidth, tileHeight;
			if (!int.TryParse (tilesetTileWidth.text, out tileWidth) || !int.TryParse (tilesetTileHeight.text, out tileHeight) || tileWidth <= 0 || tileHeight <= 0) {
				MainEditor.progressBar.ShowMessage ("Размер тайла должен быть целым числом больше 0!");
				return;
			}
			// Get resoturce way tileset
			tilesetAmountTilesOfWidth = tilesetTexture.width / tileWidth;
			tilesetAmountTilesOfHeight = tilesetTexture.height / tileHeight;

			// Made with new instead of AddComponent, so this Tileset has no GameObject; it only
			// carries the data to be saved.
			Tileset newTileset = new Tileset ();
			// save name
			newTileset.tilesetName = tilesetName.text;
			// save source
			newTileset.tilesetSource = tilesetSource.text;
			// save texture for instantiate
			newTileset.tilesetTexture = tilesetTexture;

			// save data -  x-tile counts, tile width, tile height
			newTileset.tilesetAmountTilesOfWidth = tilesetAmountTilesOfWidth.ToString ();
			newTileset.tilesetAmountTilesOfHeight = tilesetAmountTilesOfHeight.ToString ();
			newTileset.tilesetTileWidth = tilesetTileWidth.text;
			newTileset.tilesetTileHeight = tilesetTileHeight.text;

			// create new tileset and save data of it
			newTileset.SaveTileset ();

			// save this tileset in projects xml file
			MainEditor.tilesets.Add (newTileset.tilesetFileXMLSource);

			// Set before LoadTilesets so the reload selects it through LastTilesetName.
			MainEditor.currentTileset = newTileset;
			MainEditor.currentProject.LastTilesetName = newTileset.tilesetName;

			// instantiate tileset
			MainEditor.tilesetBar.LoadTilesets ();

			if (MainEditor.currentTileMap != null) {
				// The map stores the relative XML path, not the display name.
				MainEditor.currentTileMap.mapTilesetName = MainEditor.currentTileset.tilesetFileXMLSource;
			}
			btn_Cancel ();
		} 
				// add massage
				else {
				// Message: "A tileset with this name already exists!"
				MainEditor.progressBar.ShowMessage ("Тайлсет с таким названием уже существует!");
				}

	}
		
	public void btn_Cancel() {
		tilesetName.text = null;
		tilesetSource.text = null;
		tilesetTileWidth.text = null;
		tilesetTileHeight.text = null;
		gameObject.SetActive(false);
	}
}
