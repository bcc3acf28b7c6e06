using UnityEngine;
using UnityEngine.UI; // for button control



/// <summary>
/// Edits an existing tileset's name and tile size, then saves it and rebuilds every tileset menu.
/// </summary>
public class Tileset_SettingsPanel : MonoBehaviour
{
	public Text tileset_Title;
	public InputField tileset_Name;
	public InputField tileset_Source;
	public InputField tileset_TileWidth;
	public InputField tileset_TileHeight;

	public Tileset tilesetSettings;

	void Awake() {
		MainEditor.tilesetSettingsPanel = this;
	}

	public void LoadTilesetValuesInTextFields(string Name, string Source, string TileWidth, string TileHeight) {
		tileset_Title.text = Name;
		tileset_Name.text = Name;
		tileset_Source.text = Source;
		tileset_TileWidth.text = TileWidth;
		tileset_TileHeight.text = TileHeight;
	}

	public void btn_SelectTileset() {
	}

	public void btn_Save() {

		// save changes like change properties of tileset
		try {
			// write info
			string oldXmlSource = tilesetSettings.tilesetFileXMLSource;
			tilesetSettings.tilesetName = tileset_Name.text;
			// Saved as typed; a bad value throws later in instantiateTileset's int.Parse, and the
			// catch below tells the user, leaving the panel open.
			tilesetSettings.tilesetTileWidth = tileset_TileWidth.text;
			tilesetSettings.tilesetTileHeight = tileset_TileHeight.text;

			// save changes about tileset
			tilesetSettings.SaveTileset ();
			// a new name saves under a new path, which the project's tileset list must follow
			MainEditor.tilesets [MainEditor.tilesets.IndexOf (oldXmlSource)] = tilesetSettings.tilesetFileXMLSource;

			// reload and save again other tilesets
			MainEditor.tilesetBar.LoadTilesets ();

			// Close panel
			gameObject.SetActive (false);

		}catch {
			MainEditor.progressBar.ShowMessage ("Не удалось сохранить настройки тайлсета!");
		}
	}

	public void btn_Cancel() {
		tileset_Title.text = null;
		tileset_Name.text = null;
		tileset_Source.text = null;
		tileset_TileWidth.text = null;
		tileset_TileHeight.text = null;
		gameObject.SetActive (false);
	}
}
