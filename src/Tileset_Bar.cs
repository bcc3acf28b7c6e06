using UnityEngine;
using System.Collections.Generic; // for lists
using UnityEngine.UI; // for button control
using UnityEngine.EventSystems;
using System.IO; // for working with directory, files
using System.Linq;

/// <summary>
/// Builds the tileset buttons and their tile menus, and switches which lists, tool panels and
/// cursor layers are active for each editing mode.
/// </summary>
public class Tileset_Bar : MonoBehaviour
{	
	public GameObject btnPrefab; // префаб для тайлсета
	public GameObject tilesetButtonPrefab;
	// Tileset's tool's menu.
	public GameObject panelCreateTileset; // панель для создания тайлсета 
	public GameObject panelSettingsTileset;
	// Tools
	public GameObject tileToolsPanel;
	public GameObject itemToolsPanel;
	public GameObject characterToolsPanel;
	public GameObject triggerToolsPanel;

	public GameObject backgroundsListBar;
	public GameObject tilesListBar;
	public GameObject itemsListBar;
	public GameObject charactersListBar;
	public GameObject triggersListBar;// different scrollbars
	public GameObject selectedBackgroundsList;
	public GameObject selectedTilesList;
	public GameObject selectedItemsList;
	public GameObject selectedCharacterList;
	public GameObject selectedTriggersList;
	public GameObject TilesListPrefab;
	public GameObject parentForTilesList; // here we set two scrollbar panel in one prefab
	public GameObject parentForTilesetsList; // here we set tTileset names
	public List<GameObject> parentOfTiles; // different tiles menus for different tilesets
	public List<GameObject> tilesetsList;
	public Text propSlipperinessText;
	public Image ColliderTypeImage;

	private Vector3 tileMapScale;
	private GameObject lastTset;

	void Awake() {
		MainEditor.tilesetBar = this;
	}

	// Button functions
	public void btn_BackgorundsList(){
		SetViewLayer (MainEditor.Layers.Background);
	}
	public void btn_TilesList(){
		SetViewLayer (MainEditor.Layers.Tile);
	}
	public void btn_ItemsList(){
		SetViewLayer (MainEditor.Layers.Item);
	}
	public void btn_CharactersList(){
		SetViewLayer (MainEditor.Layers.Character);
	}
	public void btn_TriggersList(){
		SetViewLayer (MainEditor.Layers.Trigger);
	}

	// Main function for loading tilesets for project
	// and create tile buttons to tile list
	public void LoadTilesets(){
		// Switching to tile mode first makes the tile lists visible before any buttons are built
		// under them.
		MainEditor.tilesetBar.btn_TilesList ();

		if (MainEditor.tilesets.Count > 0) {
			// before loading new tiles set - destroy old tile sets first
			if(tilesetsList.Count > 0) {
				// All() is used only to visit every element; the lambda returns true so the walk
				// never stops early.
				tilesetsList.All(tset => {Destroy(tset);return true;});	
				tilesetsList.Clear();
				parentOfTiles.All(tilesParent => {Destroy(tilesParent);return true;});
				parentOfTiles.Clear();
			}

			foreach(string tileset in MainEditor.tilesets)
			{
				// Instantiate tile set button
				GameObject TilesetButtonPanel = Instantiate (tilesetButtonPrefab);
				TilesetButtonPanel.transform.parent = parentForTilesetsList.transform;	
				TilesetButtonPanel.transform.localScale = new Vector3(1f,1f,1f);
				// Only z is pushed out; x and y keep what the layout gave them.
				TilesetButtonPanel.transform.localPosition = new Vector3 (TilesetButtonPanel.transform.localPosition.x, TilesetButtonPanel.transform.localPosition.y, 10000f);
				
				// The Tileset is added at runtime to each button, so every button owns its own
				// loaded tileset data.
				TilesetButtonPanel.AddComponent<Tileset>();
				
				// Get Information About Tileset
				TilesetButtonPanel.GetComponent<Tileset>().OpenTilesetFromXml(MainEditor.currentProject.TilesetsURL + "/" + tileset);

				// set textname to buttonTileset
				TilesetButtonPanel.GetComponent<TilesetButton>().Name.text = TilesetButtonPanel.GetComponent<Tileset>().tilesetName;
				// set name of tileset button
				TilesetButtonPanel.name = TilesetButtonPanel.GetComponent<Tileset>().tilesetName;

				// Add Tileset button to list
				tilesetsList.Add (TilesetButtonPanel);

				////// INITIALIZE TILE MENUS BY LIST OF TILESETS
				// set tiles tileset button on tilesetScrollbar
				
				GameObject ScrollbarMenu = Instantiate(TilesListPrefab);
				// The tile menu is named after the tileset so instantiateTileset and DeleteTileset
				// can find it by name; two tilesets with one name would both match.
				ScrollbarMenu.name = TilesetButtonPanel.GetComponent<Tileset>().tilesetName;
				ScrollbarMenu.transform.parent = parentForTilesList.transform;
				ScrollbarMenu.transform.localScale = new Vector3(1f,1f,1f);
				ScrollbarMenu.GetComponent<RectTransform>().sizeDelta = new Vector2(273f, ScrollbarMenu.GetComponent<RectTransform>().sizeDelta.y);
				ScrollbarMenu.GetComponent<RectTransform>().localPosition = new Vector3(3f,0f,0f);
				parentOfTiles.Add(ScrollbarMenu); // for scrollbar - valid childs
				// parent tile panel - in tileset

				TilesetButtonPanel.GetComponent<TilesetButton>().parentForTileButtons = ScrollbarMenu;

				instantiateTileset(TilesetButtonPanel.GetComponent<Tileset>());

				// Reopens the tileset last used in the project; with no match none is selected.
				if(MainEditor.currentProject.LastTilesetName == TilesetButtonPanel.GetComponent<Tileset>().tilesetName){
					// activate last using tileset for user
					lastTset = TilesetButtonPanel;
					lastTset.GetComponent<TilesetButton>().btn_Click();
				}
			}
		}
	}

	public void HideTilesLists(){
		if (parentOfTiles.Count > 0) {
			parentOfTiles.All(parentTiles => { parentTiles.SetActive(false); return true; });
		}
	}

	/// Instantiate tileset from compiled data. in instantiate we can rewrite editor tileset
	public void instantiateTileset (Tileset tileset)
	{
		string TilesetName = tileset.tilesetName;
		Texture2D tilesetTexture =  tileset.tilesetTexture;

		// int.Parse throws on empty or non-numeric text, and a zero size then fails with division
		// by zero below.
		int tileWidth = int.Parse(tileset.tilesetTileWidth);
		int tileHeight = int.Parse(tileset.tilesetTileHeight);

		int tilesetAmountTilesOfWidth = int.Parse(tileset.tilesetAmountTilesOfWidth);
		int tilesetAmountTilesOfHeight = int.Parse(tileset.tilesetAmountTilesOfHeight);
		// if error with saveing data about tiles amout width and height
		tilesetAmountTilesOfWidth = tilesetTexture.width / tileWidth;
		tilesetAmountTilesOfHeight = tilesetTexture.height / tileHeight;

		int tileNum = 0; // номер тайла
		
		// if our tiles in tileset are EXIST. false - if not exists tiles in tileset.
		bool tilesNotFound = true;
		// A tileset with no saved tiles is treated as new: tiles are created here and saved at the
		// end.
		if (tileset.tiles.Count > 0) {
			tilesNotFound = false;
		}
		
		// CUT THE PICTURE AND FORMING THE TILESET
		for (int x = 0; x < tilesetAmountTilesOfWidth; x++) {
			// Tiles are numbered column by column from the bottom-left of the texture (Rect y
			// counts upward), so x=1,y=0 in a 4x2 grid is tile 2; saved TileNum values depend on
			// this order.
			for (int y = 0; y < tilesetAmountTilesOfHeight; y++) {
				// A cell past the saved tiles (a smaller tile size) is new as well.
				tilesNotFound = tileNum >= tileset.tiles.Count;
				// clipping our tiles from full tileset
				Sprite tempSprite = Sprite.Create (tilesetTexture, new Rect (x * tileWidth, y * tileHeight, tileWidth, tileHeight),
					new Vector2 (0.5f, 0.5f), tileWidth);

				// instantiate current tile
				// create tile in all tile list
				Tile tempTile = new Tile ();
				tempTile.TileImg = tempSprite;
				tempTile.TileNum = tileNum;

				if (tilesNotFound) {
					// if tiles NOT EXist - create tiles
					tileset.tiles.Add (tempTile); // tempTile - now in list . all tiles keep number and sprite
				} else {
					// if YES - Alive tiles - init this tiles
					/* Get info about alive tiles */
					tempTile.colliderType = tileset.tiles[tileNum].colliderType;
					// Saved tiles are looked up by position, so the saved list must be in TileNum
					// order and at least as long as the grid, or the index throws.
					tempTile.propSlipperiness = tileset.tiles[tileNum].propSlipperiness;

				}

				// Every loaded tileset adds its tiles here, so reloading adds them again.
				MainEditor.tilesetTypesTilesLoaded.Add(tempTile);

				// create button and add listener for new sprite loaded - each tile from tileset

				// set new object on screen. and set attribute Tile.cs
				GameObject newButton = Instantiate (btnPrefab, Vector3.zero, Quaternion.identity);
				newButton.GetComponent<Image> ().sprite = tempSprite;
				newButton.GetComponent<Tile> ().TileImg = tempSprite;
				newButton.GetComponent<Tile> ().TileNum = tileNum;

				// New tiles keep the button prefab's default Tile values instead of saved ones.
				if (!tilesNotFound) {
					// if tiles alive - init them wiith values
					newButton.GetComponent<Tile>().colliderType = tempTile.colliderType;
					newButton.GetComponent<Tile>().propSlipperiness = tempTile.propSlipperiness;
				}

				// set parent позицию для нового созданного тайла в окне менюшки
				parentOfTiles.All(parentTiles => 
				{	if(parentTiles.name == TilesetName)
					{newButton.transform.parent = parentTiles.transform;}; return true;});

				newButton.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				tileset.sprites.Add (tempSprite);
				// add listener to button
				newButton.GetComponent<Button> ().onClick.AddListener (() => {
					// The lambda captures this button, so each click selects its own Tile as the
					// brush.
					MainEditor.mainCursor.SelectBrush (newButton.GetComponent<Tile> ());
				});

				// Incremented in the inner loop, giving one running number over the whole grid.
				tileNum++;
			}
		}

		// if file NOT EXIST - save this file
		if (tilesNotFound)
			tileset.SaveTileset ();

	}

	// 2 main panels for manage tileset randering
	public void btn_CreateTileset(){
		// if project exist...
		if (MainEditor.currentProject != null) {
			HidePanels ();
			panelCreateTileset.SetActive (true);
		} else {
			// show massage that project not exist
		}
	}
	////////// SETTINGS PANEL
	// BUTTONS
	public GameObject TileSettingsPanel; // settings panel
	/// <summary>
	/// Scene objects assigned in the inspector, set up alongside the tile settings panel.
	/// </summary>
	public GameObject blockMapPanelItemParamsPanel;
	public GameObject blockMapPanelItemSubjectPanel;
	public GameObject selectedTilesetButton;

	public void btn_TileSettings_Click() {
		if (MainEditor.currentProject != null) {
			if (MainEditor.currentTileset != null) {
				if (MainEditor.toolCurrentBrush.currentBrush != null) {
					TileSettingsPanel.SetActive(true);
					// The text reads "Tile settings #" followed by the brush's tile number.
					MainEditor.tileSettingsPanel.TileNum.text = "Настройки тайла #" + MainEditor.toolCurrentBrush.currentBrush.TileNum;  // setting number of tile for settings
				}else {// show massage that you need to chose tile for brush first
				}
			}else { // show massage that need to load tileset for your project
			}
		}else{
			// show massage that is need to load project first
		}
	}

	public void btn_AcceptSettingsForCreatedTiles_Click() {
		if (MainEditor.toolCurrentBrush.currentBrush != null) {
		}
	}

	//--- END SETTINGS PANEL

	public void HidePanels() {
		panelCreateTileset.SetActive (false);
		panelSettingsTileset.SetActive (false);
	}

	// maybe we need change view besides using tileset for project or not	
	public void SetViewLayer (MainEditor.Layers newViewLayer) {
		if (newViewLayer == MainEditor.Layers.Background) {
			// The cursor layer is a bit mask of Unity layers: 1 << 9 picks layer 9 alone.
			MainEditor.mainCursor.currentLayer = 1 << 9; // background layer number
			selectedBackgroundsList.SetActive (true);
			selectedTilesList.SetActive (false);
			selectedItemsList.SetActive (false);
			selectedCharacterList.SetActive (false);
			selectedTriggersList.SetActive(false);
			backgroundsListBar.SetActive (true);
			itemsListBar.SetActive (false);
			charactersListBar.SetActive (false);
			tilesListBar.SetActive (false);
			triggersListBar.SetActive(false);
			tileToolsPanel.SetActive (false);
			itemToolsPanel.SetActive (false);
			characterToolsPanel.SetActive (false);
			triggerToolsPanel.SetActive (false);
			MainEditor.mainCursor.parentItems.gameObject.SetActive(false);
			MainEditor.mainCursor.parentCharacters.gameObject.SetActive(false);
			MainEditor.mainCursor.parentTriggers.gameObject.SetActive(false);
			MainEditor.CurrentLayer = MainEditor.Layers.Background;

			// first - vremenno hiden tile map;
			if(MainEditor.currentTileMap != null && MainEditor.currentTileMap.transform.localScale != new Vector3(0f, 0f, 0f)) {

				// The tile map is hidden by scaling it to zero; its scale is kept so the other
				// modes can restore it, and a second entry keeps the scale kept by the first.
				tileMapScale = MainEditor.currentTileMap.transform.localScale;
				MainEditor.currentTileMap.transform.localScale  = new Vector3(0f, 0f,0f);
			}
			// Backgrounds are loaded only on first entry, while the list is still empty.
			if (MainEditor.backgroundsBar.backgroundList.Count == 0) {

				MainEditor.backgroundsBar.LoadBackgroundsList();
			}

		} else if (newViewLayer == MainEditor.Layers.Tile) {
			MainEditor.mainCursor.currentLayer = 1 << 10; // tile layer number
			selectedBackgroundsList.SetActive (false);
			selectedTilesList.SetActive (true);
			selectedItemsList.SetActive (false);
			selectedCharacterList.SetActive (false);
			selectedTriggersList.SetActive(false);
			backgroundsListBar.SetActive (false);
			itemsListBar.SetActive (false);
			charactersListBar.SetActive (false);
			tilesListBar.SetActive (true);
			triggersListBar.SetActive(false);
			tileToolsPanel.SetActive (true);
			itemToolsPanel.SetActive (false);
			characterToolsPanel.SetActive (false);
			triggerToolsPanel.SetActive (false);

			MainEditor.mainCursor.parentItems.gameObject.SetActive(true);
			MainEditor.mainCursor.parentCharacters.gameObject.SetActive(true);
			MainEditor.mainCursor.parentTriggers.gameObject.SetActive(true);

			MainEditor.toolToolsPanel.btn_Hand_Click();
			// second - rasvremenno show tile Map Again
			if(MainEditor.currentTileMap != null && MainEditor.currentTileMap.transform.localScale == new Vector3(0f,0f,0f)){
				MainEditor.currentTileMap.transform.localScale = tileMapScale;
			}
			MainEditor.CurrentLayer = MainEditor.Layers.Tile;
		} else if (newViewLayer == MainEditor.Layers.Item) {
			// Several layers at once: bits 11, 12 and 14 give a mask of 2048 + 4096 + 16384 =
			// 22528.
			MainEditor.mainCursor.currentLayer = (1 << 11) | (1 << 12) | (1 << 14); // items - tile + object(item)
			selectedBackgroundsList.SetActive (false);
			selectedTilesList.SetActive (false);
			selectedItemsList.SetActive (true);
			selectedCharacterList.SetActive (false);
			selectedTriggersList.SetActive(false);
			backgroundsListBar.SetActive (false);
			itemsListBar.SetActive (true);
			charactersListBar.SetActive (false);
			tilesListBar.SetActive (false);
			triggersListBar.SetActive(false);
			tileToolsPanel.SetActive (false);
			itemToolsPanel.SetActive (true);
			characterToolsPanel.SetActive (false);
			triggerToolsPanel.SetActive (false);

			MainEditor.mainCursor.parentItems.gameObject.SetActive(true);
			MainEditor.mainCursor.parentCharacters.gameObject.SetActive(true);
			MainEditor.mainCursor.parentTriggers.gameObject.SetActive(true);

			MainEditor.toolItemsToolsPanel.btn_Hand_Click();

			// second - rasvremenno show tile Map Again
			if(MainEditor.currentTileMap != null && MainEditor.currentTileMap.transform.localScale == new Vector3(0f,0f,0f)){
				MainEditor.currentTileMap.transform.localScale = tileMapScale;
			}
			// The hand tool is selected again after the map is restored.
			MainEditor.toolItemsToolsPanel.btn_Hand_Click();
			MainEditor.CurrentLayer = MainEditor.Layers.Item;

		} else if (newViewLayer == MainEditor.Layers.Character) {
			//mode on
			MainEditor.mainCursor.currentLayer = (1 << 13) | (1 << 15) | (1 << 16); // items + character - differend ui and cursos
			selectedBackgroundsList.SetActive (false);
			selectedTilesList.SetActive (false);
			selectedItemsList.SetActive (false);
			selectedCharacterList.SetActive (true);
			selectedTriggersList.SetActive(false);
			backgroundsListBar.SetActive (false);
			itemsListBar.SetActive (false);
			charactersListBar.SetActive (true);
			tilesListBar.SetActive (false);
			triggersListBar.SetActive(false);
			tileToolsPanel.SetActive (false);
			itemToolsPanel.SetActive (false);
			characterToolsPanel.SetActive (true);
			triggerToolsPanel.SetActive (false);

			MainEditor.mainCursor.parentItems.gameObject.SetActive(true);
			MainEditor.mainCursor.parentCharacters.gameObject.SetActive(true);
			MainEditor.mainCursor.parentTriggers.gameObject.SetActive(true);

			MainEditor.characterToolsPanel.btn_Hand();

			if(MainEditor.currentTileMap != null && MainEditor.currentTileMap.transform.localScale == new Vector3(0f,0f,0f)){
				MainEditor.currentTileMap.transform.localScale = tileMapScale;
			}
			MainEditor.CurrentLayer = MainEditor.Layers.Character;
		} else if (newViewLayer == MainEditor.Layers.Trigger) {
			//mode on
			MainEditor.mainCursor.currentLayer = (1 << 15) | (1 << 16) | (1 << 17); // items + character - differend ui and cursos
			selectedBackgroundsList.SetActive (false);
			selectedTilesList.SetActive (false);
			selectedItemsList.SetActive (false);
			selectedCharacterList.SetActive (false);
			selectedTriggersList.SetActive(true);
			backgroundsListBar.SetActive (false);
			itemsListBar.SetActive (false);
			charactersListBar.SetActive (false);
			tilesListBar.SetActive (false);
			triggersListBar.SetActive(true);
			tileToolsPanel.SetActive (false);
			itemToolsPanel.SetActive (false);
			characterToolsPanel.SetActive (false);
			triggerToolsPanel.SetActive (true);

			MainEditor.mainCursor.parentItems.gameObject.SetActive(true);
			MainEditor.mainCursor.parentCharacters.gameObject.SetActive(true);
			MainEditor.mainCursor.parentTriggers.gameObject.SetActive(true);

			MainEditor.toolTriggersToolsPanel.btn_Hand();
			if(MainEditor.currentTileMap != null && MainEditor.currentTileMap.transform.localScale == new Vector3(0f,0f,0f)){
				MainEditor.currentTileMap.transform.localScale = tileMapScale;
			}
			MainEditor.CurrentLayer = MainEditor.Layers.Trigger;
		}
	}

}
