/*
 * Button for one tileset in the tileset bar. A click makes its Tileset current, shows only its
 * tile list in the shared scroll view and records its name as the project's last tileset. It also
 * re-skins every placed tile with this tileset's sprite at the tile's index. The other handlers
 * open the settings panel filled from the Tileset, or delete the tileset.
 */
using UnityEngine;
using UnityEngine.UI;

public class TilesetButton : MonoBehaviour {

    public Text Name;
    public GameObject selectedBg;
    public GameObject parentForTileButtons;


    public void btn_Click()
    {
        if (MainEditor.tilesetBar.selectedTilesetButton != null)
        {
            MainEditor.tilesetBar.selectedTilesetButton.GetComponent<TilesetButton>().Unselect();
        }

        MainEditor.tilesetBar.selectedTilesetButton = this.gameObject;
        MainEditor.currentTileset = this.GetComponent<Tileset>();
       
        // ======================================================
        MainEditor.tilesetBar.HideTilesLists();
        // All lists are hidden before this one is shown, and the scroll view's content is pointed
        // at it so scrolling moves this list.
        parentForTileButtons.SetActive(true);
        MainEditor.tilesetBar.parentForTilesList.GetComponent<ScrollRect>().content = parentForTileButtons.GetComponent<RectTransform>();
        selectedBg.SetActive(true);

        // =============== Last Project Tileset ==============
        MainEditor.currentProject.LastTilesetName = MainEditor.currentTileset.tilesetName;

        // =============== Update Sprites ==============
        if (MainEditor.tilesCreated.Count > 0)
        {
            MainEditor.tilesCreated.ForEach((GameObject tileObj) => {
                // Tiles with a negative TileNum are skipped. The rest take the sprite at the same
                // index, so a tileset with a different layout gives those tiles different images.
                if (tileObj.GetComponent<Tile>().TileNum >= 0)
                {
                    tileObj.GetComponent<Tile>().TileImg = this.GetComponent<Tileset>().sprites[tileObj.GetComponent<Tile>().TileNum];
                    tileObj.GetComponent<SpriteRenderer>().sprite = this.GetComponent<Tileset>().sprites[tileObj.GetComponent<Tile>().TileNum];
                }               
            });
        }
    }

    public void btn_TilesetSettings()
    {
        string tilesetName = this.GetComponent<Tileset>().tilesetName;
        string tilesetSource = this.GetComponent<Tileset>().tilesetSource;
        string tilesetTileWidth = this.GetComponent<Tileset>().tilesetTileWidth;
        string tilesetTileHeight = this.GetComponent<Tileset>().tilesetTileHeight;


        // The panel is activated before its fields are filled, and tilesetSettings tells it which
        // Tileset to edit.
        MainEditor.tilesetBar.panelSettingsTileset.SetActive(true);
        MainEditor.tilesetSettingsPanel.LoadTilesetValuesInTextFields(tilesetName, tilesetSource, tilesetTileWidth, tilesetTileHeight);
        MainEditor.tilesetSettingsPanel.tilesetSettings = this.GetComponent<Tileset>();
    }

    public void btn_TilesetDelete()
    {
        // The tileset's XML source is read after DeleteTileset runs, to remove its entry from
        // MainEditor.tilesets.
        this.GetComponent<Tileset>().DeleteTileset();
        MainEditor.tilesets.Remove(this.GetComponent<Tileset>().tilesetFileXMLSource);
    }




    // =================================================
    public void Select()
    {
        selectedBg.SetActive(true);
    }
    public void Unselect()
    {
        selectedBg.SetActive(false);
    }
}
