/*
 * Holds the editor's shared state in static fields. These are the open project, the current
 * tileset, map, item, character and trigger sets, lists of created scene objects, and references
 * to UI components. ProgressBar, Project_Bar and the level-size panel each assign themselves here
 * in Awake, so other classes reach them through these fields. Fields stay null until their owner
 * registers or a project is created or opened.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainEditor{
	public enum Layers{
		Background,
		Tile,
		Item,
		Character,
		Trigger
	}
	public static Layers CurrentLayer = Layers.Tile;

	/// <summary>
	/// Null until a project is created or opened; ProgressBar, Project_Bar and Project read it only
	/// after checking for null.
	/// </summary>
	public static Project currentProject;
	public static Tileset currentTileset;
	public static TileMap currentTileMap;
	/// <summary>
	/// Starts as an empty Itemset; Project_CreatePanel.ClearProject sets it to null, and btn_Create
	/// assigns a fresh one once a project is built.
	/// </summary>
	public static Itemset currentItemset = new Itemset();
	public static List<Tile> tilesetTypesTilesLoaded = new List<Tile>();
	public static List<GameObject> itemsCreated = new List<GameObject>();
	/// <summary>
	/// Tileset paths for the project: Project.SaveProject writes each one as a Tileset element, and
	/// OpenProject clears and refills the list from the project file.
	/// </summary>
	public static List<string> tilesets = new List<string>();
	public static List<GameObject> tilesCreated = new List<GameObject>();
	public static List<GameObject> charactersCreated = new List<GameObject>();
	public static List<GameObject> triggersCreated = new List<GameObject>();
	public static Characterset currentCharacterset;
	public static Triggerset currentTriggerset;

	public static Tileset_CreatePanel tilesetCreatePanel;
	public static Tileset_Bar tilesetBar;
	public static Tileset_SettingsPanel tilesetSettingsPanel;
	public static Tool_CurrentBrush toolCurrentBrush;
	public static Tool_ToolsPanel toolToolsPanel;
	public static Tool_ItemsToolsPanel toolItemsToolsPanel;
	public static CameraController cameraController;
	public static Camera mainCamera;
	public static MainCursor mainCursor;
	public static TileMap_CreatePanel mapCreatePanel;
	public static Itemset_Bar itemBar;
	public static Item_CreatePanel itemCreatePanel;
	public static Tool_CurrentItem toolCurrentItem;
	public static Project_Bar projectBar;
	public static ProgressBar progressBar;
	public static LevelManager levelManager;
	public static TileSettingsPanel tileSettingsPanel;
	public static Backgrounds_Bar backgroundsBar;
	public static Item_ParamsPanel itemParamsPanel;
	public static Item_SubjectPanel itemSubjectPanel;
	public static Characterset_Bar characterBar;
	public static Character_CreatePanel characterCreatePanel;
	public static Tool_CharacterToolsPanel characterToolsPanel;
	public static Trigger_CreatePanel triggerCreatePanel;
	public static Triggerset_Bar triggersetBar;
	public static Tool_TriggersToolsPanel toolTriggersToolsPanel;
	public static FakeTileSettings fakeTileSettings;
	public static TIleMap_SetLevelSizePanel mapSetLevelSizePanel;
}
