/*
 * Drives the level editor end to end. Each Fact starts the Editor scene through Fixture and works
 * it with the Editing helpers, which press panel buttons, fill fields, hold keys, move the mouse
 * and step frames. It then checks the static state on MainEditor, the scene objects and the files
 * written under the project folder. No test shares fields with another, and each begins with
 * Fixture.Start or Editing.Setup. Where a test writes == null or != null instead of Assert.Null,
 * the reason is that a destroyed object is still a C# reference but compares equal to null under
 * the engine's overloaded operator.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level editor's jobs (E1-E20), each through the Editor scene as the start builds it.</summary>
public class EditorTests
{
	[Fact]
	public void E1_CreateProjectMakesItsFoldersAndEmptyFieldsMakeNone()
	{
		// An empty name, and then an empty folder, are each expected to leave no current project;
		// only the third call, with both filled in, creates one.
		string dir = Fixture.Start("Editor");
		Editing.CreateProject(dir, "");
		Assert.Null(MainEditor.currentProject);
		Editing.CreateProject("", "Demo");
		Assert.Null(MainEditor.currentProject);
		Editing.CreateProject(dir, "Demo");
		// The project folder must hold exactly these six subfolders. They are compared in sorted
		// order, so the order in which the file system lists them does not matter.
		Assert.Equal(new[] { "CHARACTERSETS", "GROUNDS", "ITEMSET", "LEVELS", "TILESETS", "TRIGGERSET" },
			Directory.GetDirectories(Editing.Project(dir)).Select(Path.GetFileName).OrderBy(n => n));
		// The closed panel may still be referenced after Destroy, so only the overloaded != can
		// report it gone; Assert.Null would see a live reference.
		Assert.False(Fixture.Named("Project_CreatePanel", 0) != null);
	}

	[Fact]
	public void E2_CreateTilesetCutsOneTileButtonPerCellColumnByColumn()
	{
		string dir = Fixture.Start("Editor");
		Editing.CreateProject(dir, "Demo");
		// Cutting a 32 x 32 image into 16 px tiles gives 2 tiles across and 2 down. That makes
		// four tile buttons, numbered 0 to 3, and a width count of 2 in the tileset file.
		Editing.CreateTileset(dir, "Tiles", 32, 32, 16);
		Assert.True(File.Exists(Path.Combine(Editing.Project(dir), "TILESETS/Tiles/tileset.png")));
		Assert.Contains("tilesetAmountTilesOfWidth=\"2\"", File.ReadAllText(Path.Combine(Editing.Project(dir), "TILESETS/Tiles/Tiles.txt")));
		Assert.Equal("Tiles", Fixture.Find<TilesetButton>().name);
		var buttons = Fixture.Find<Tileset_Bar>().parentOfTiles[0].transform.Cast<Transform>().Select(t => t.GetComponent<Tile>()).ToList();
		Assert.Equal(new[] { 0, 1, 2, 3 }, buttons.Select(t => t.TileNum));
		// Numbering runs through each column first. Tile 1 is the second cell of column 0, at rect
		// (0, 16); tile 2 is the first cell of column 1, at (16, 0).
		Assert.Equal(new Rect(0, 16, 16, 16), buttons[1].TileImg.rect);
		Assert.Equal(new Rect(16, 0, 16, 16), buttons[2].TileImg.rect);
		Assert.Equal("Tiles", MainEditor.currentTileset.tilesetName);
		// The tileset created second is expected to become the selected one, so only its button
		// shows the selected background.
		Editing.CreateTileset(dir, "Rocks", 48, 32, 16);
		var bar = Fixture.Find<Tileset_Bar>();
		Assert.Equal((false, true), (bar.tilesetsList[0].GetComponent<TilesetButton>().selectedBg.activeSelf, bar.tilesetsList[1].GetComponent<TilesetButton>().selectedBg.activeSelf));
		// Reusing the name Tiles is refused with the name-taken message. The list of tileset paths
		// keeps its two entries in the order they were created.
		Editing.CreateTileset(dir, "Tiles", 48, 32, 16);
		Assert.Equal("Тайлсет с таким названием уже существует!", Editing.Message);
		Assert.Equal(new[] { "Tiles/Tiles.txt", "Rocks/Rocks.txt" }, MainEditor.tilesets);
	}

	[Fact]
	public void E3_PickingABrushTileShowsItSavesTheTilesetAndHighlightsItsTilesOnTheMap()
	{
		string dir = Editing.Setup();
		// Tile 1 is picked and brushed onto map tile 0_0 first. Then the tileset is reselected and
		// tile 1 is picked again, so the checks below see the brush, the border and the saved file
		// after a reselection.
		Fixture.Press("TileButton(Clone)", 1);
		Fixture.Find<Tool_ToolsPanel>().btn_Brush_Click();
		Editing.ClickTile(0, 0);
		Fixture.Find<TilesetButton>().btn_Click();
		Fixture.Press("TileButton(Clone)", 1);
		Tile brush = MainEditor.toolCurrentBrush.currentBrush;
		Assert.Equal(1, brush.TileNum);
		Assert.True(brush.selectBorder.activeSelf);
		Assert.False(Fixture.Named("TileButton(Clone)", 0).GetComponent<Tile>().selectBorder.activeSelf);
		Assert.Equal("Тайл #1", Fixture.Find<MainCursor>().currentTileNumText.text);
		Assert.Equal("Нескользкий", Fixture.Find<Tileset_Bar>().propSlipperinessText.text);
		Assert.Contains("TileNum=\"1\"", File.ReadAllText(Path.Combine(Editing.Project(dir), "TILESETS/Tiles/Tiles.txt")));
		// Only the painted map tile carries a highlight child for the chosen brush tile. After 151
		// more frames that highlight is expected to be gone.
		Assert.Equal(1, Editing.TileAt(0, 0).transform.childCount);
		Assert.Equal(0, Editing.TileAt(1, 0).transform.childCount);
		Fixture.Frames(151);
		Assert.Equal(0, Editing.TileAt(0, 0).transform.childCount);
	}

	[Fact]
	public void E4_TileSettingsApplyToTheBrushOnSaveAndResetOnCancel()
	{
		Editing.Setup();
		// Tile 2 is picked, so the panel title names tile #2. Collider button 4 is expected to map
		// to ColliderTypesCont.top and the toggle to Slipperiness, and both reach the brush only
		// through Save.
		Fixture.Press("TileButton(Clone)", 2);
		Fixture.Find<Tileset_Bar>().btn_TileSettings_Click();
		var panel = Fixture.Find<TileSettingsPanel>();
		Assert.Equal("Настройки тайла #2", panel.TileNum.text);
		panel.btn_ColliderType4_Click();
		panel.slipperinessToggle.isOn = true;
		panel.btn_Save();
		Assert.Equal((int)ColliderTypesCont.top, MainEditor.toolCurrentBrush.currentBrush.colliderType);
		Assert.Equal("Slipperiness", MainEditor.toolCurrentBrush.currentBrush.propSlipperiness);
		Assert.Same(panel.ColliderTypes[4], Fixture.Find<Tileset_Bar>().ColliderTypeImage.sprite);
		Assert.Equal("Скользкий", Fixture.Find<Tileset_Bar>().propSlipperinessText.text);
		// After Save the panel is expected to close and go back to collider type 0 with no
		// slipperiness, so the next opening starts from the defaults.
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal(0, panel.ColliderType);
		Assert.False(panel.slipperinessToggle.isOn);
		Assert.Equal("NoSlipperiness", panel.propSlipperiness);
		Assert.True(panel.selectedColliderType0.activeSelf && !panel.selectedColliderType4.activeSelf);
	}

	[Fact]
	public void E5_TilesetSettingsSaveTheNewNameAndRebuildTheMenus()
	{
		string dir = Editing.Setup();
		Fixture.Find<TilesetButton>().btn_TilesetSettings();
		var panel = Fixture.Find<Tileset_SettingsPanel>();
		// The panel opens filled in from the current tileset, so its tile width shows the 16 given
		// at creation.
		Assert.Equal("16", panel.tileset_TileWidth.text);
		panel.tileset_Name.text = "Ground";
		panel.btn_Save();
		// A frame is stepped before the checks because Destroy only takes effect at the end of a
		// frame.
		Fixture.Frames(1);
		Assert.Equal(new[] { "Ground/Ground.txt" }, MainEditor.tilesets);
		Assert.True(File.Exists(Path.Combine(Editing.Project(dir), "TILESETS/Ground/tileset.png")));
		Assert.Equal("Ground", Fixture.Find<TilesetButton>().name);
		Assert.False(panel.gameObject.activeSelf);
		Fixture.Find<TilesetButton>().btn_TilesetSettings();
		// Halving the tile size on the same 32 x 32 image gives 4 x 4 = 16 tiles. They are
		// expected both as buttons under the single tile parent and as Tile entries in the renamed
		// tileset's file.
		panel.tileset_TileWidth.text = "8";
		panel.tileset_TileHeight.text = "8";
		panel.btn_Save();
		Fixture.Frames(1);
		Assert.Equal(16, Fixture.Find<Tileset_Bar>().parentOfTiles.Single().transform.childCount);
		Assert.Equal(16, new Regex("<Tile ").Matches(File.ReadAllText(Path.Combine(Editing.Project(dir), "TILESETS/Ground/Ground.txt"))).Count);
	}

	[Fact]
	public void E6_DeletingATilesetRemovesItsFolderAndItsMenus()
	{
		string dir = Fixture.Start("Editor");
		Editing.CreateProject(dir, "Demo");
		Editing.CreateTileset(dir, "Tiles", 32, 32, 16);
		// Deleting the tileset should remove its folder, its path entry, the current tileset and
		// its button. Saving the project afterwards must then write no Tileset entry.
		Fixture.Find<TilesetButton>().btn_TilesetDelete();
		Fixture.Frames(1);
		Assert.False(Directory.Exists(Path.Combine(Editing.Project(dir), "TILESETS/Tiles")));
		Assert.Empty(MainEditor.tilesets);
		Assert.Null(MainEditor.currentTileset);
		Assert.Null(Fixture.Find<TilesetButton>());
		Fixture.Find<Project_Bar>().btn_SaveProject();
		Assert.DoesNotContain("Tileset ", File.ReadAllText(Path.Combine(Editing.Project(dir), "Demo.txt")));
	}

	[Fact]
	public void E7_CreateLevelMakesBlankTilesAndATakenNumberIsRefused()
	{
		string dir = Editing.Setup();
		// Setup's 3 x 2 level gives six tiles, all blank (TileNum -1). Tile 2_1 sits at local
		// position (2, 1, 0), one unit per cell.
		Assert.Equal(6, MainEditor.tilesCreated.Count);
		Assert.All(MainEditor.tilesCreated, t => Assert.Equal(-1, t.GetComponent<Tile>().TileNum));
		Assert.Equal(new Vector3(2, 1, 0), Editing.TileAt(2, 1).transform.localPosition);
		Fixture.Find<Project_Bar>().btn_Level_Click();
		Fixture.Find<Project_Bar>().btn_CreateLevel();
		var panel = Fixture.Find<TileMap_CreatePanel>();
		// Only the number is set on the reopened panel. The refusal of the taken number 1 must
		// leave just one level file.
		panel.mapName.text = "1";
		panel.btn_Create();
		Assert.Equal("Уровень с таким номером уже существует в этом проекте!", Editing.Message);
		Assert.Single(Directory.GetFiles(Path.Combine(Editing.Project(dir), "LEVELS")));
		// The map is cleared so that the non-numeric level number is tried with no level open. The
		// refusal must leave currentTileMap equal to null under the engine's comparison.
		MainEditor.currentTileMap.ClearTileMap();
		Fixture.Frames(1);
		Editing.CreateLevel("two", "3", "2");
		Assert.Equal("Номер и размеры уровня должны быть целыми числами!", Editing.Message);
		Assert.True(MainEditor.currentTileMap == null);
		Editing.CreateLevel("2", "3", "2");
		Assert.Contains(MainEditor.currentProject.LevelsURL + "/2.txt", MainEditor.currentProject.Levels);
	}

	[Fact]
	public void E8_BrushPaintsAndEraserBlanksTheTileUnderTheMouse()
	{
		string dir = Editing.Setup();
		// Tile 3 is picked, then Ctrl+B selects the brush. ClickTile(1, 0) below puts the mouse at
		// screen point (640 + 72, 360) = (712, 360).
		Fixture.Press("TileButton(Clone)", 3);
		Editing.Keys(KeyCode.LeftControl, KeyCode.B);
		Assert.Equal(ToolName.Brush, MainEditor.toolToolsPanel.currentTool);
		Editing.ClickTile(1, 0);
		Assert.Equal(3, Editing.TileAt(1, 0).TileNum);
		Assert.Same(MainEditor.toolCurrentBrush.currentBrush.TileImg, Editing.TileAt(1, 0).GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(-1, Editing.TileAt(0, 0).TileNum);
		Editing.Keys(KeyCode.LeftControl, KeyCode.E);
		// Holding Space switches to the hand tool only while the key is down. Releasing it brings
		// back the eraser that Ctrl+E chose.
		Input.SetKey(KeyCode.Space, true);
		Fixture.Frames(1);
		Assert.Equal(ToolName.Hand, MainEditor.toolToolsPanel.currentTool);
		Input.SetKey(KeyCode.Space, false);
		Fixture.Frames(1);
		Assert.Equal(ToolName.Eraser, MainEditor.toolToolsPanel.currentTool);
		// Erasing sets the tile back to blank -1 and resets its slipperiness to NoSlipperiness.
		Editing.ClickTile(1, 0);
		Assert.Equal(-1, Editing.TileAt(1, 0).TileNum);
		Assert.Equal("NoSlipperiness", Editing.TileAt(1, 0).propSlipperiness);
		// A decoration item is placed on tile 0_1. The brush must still paint the tile under it
		// once the tiles list and the brush tool are chosen again.
		Editing.CreateItem(dir, "Vase", MapItems.Types.Decoration);
		Fixture.Press("ItemDecorationButton(Clone)");
		Editing.ClickTile(0, 1);
		Fixture.Find<Tileset_Bar>().btn_TilesList();
		Fixture.Press("TileButton(Clone)", 2);
		Fixture.Find<Tool_ToolsPanel>().btn_Brush_Click();
		Editing.ClickTile(0, 1);
		Assert.Equal(2, Editing.TileAt(0, 1).TileNum);
	}

	[Fact]
	public void E9_HandPansKeysZoomWithinTheClampAndCtrlRResets()
	{
		Editing.Setup();
		// The drag runs from screen point (640, 360) to (784, 432), which is 144 px by 72 px. The
		// map is expected to move by (2, 1), so 72 px make one unit, as TileOnScreen assumes.
		Fixture.Find<Tool_ToolsPanel>().btn_Hand_Click();
		Fixture.Find<MainCursor>().isMouseOnGamePanel_Enter();
		Editing.Drag(0, 0, 2, 1);
		var map = MainEditor.cameraController.Map.transform;
		Assert.Equal(new Vector3(2, 1, 0), map.position);
		// A second drag of (1, 1) adds to the first one, so the item parent is expected at (3, 2)
		// with z -1.
		Editing.Drag(0, 0, 1, 1);
		Assert.Equal(new Vector3(3, 2, -1), MainEditor.mainCursor.parentItems.position);
		Input.SetKey(KeyCode.LeftControl, true);
		Input.SetKey(KeyCode.KeypadPlus, true);
		// Twenty frames of 1 second each, with Ctrl and keypad plus held, should stop the zoom at
		// a world scale of 10 on the map itself, with no parent. Keypad minus held the same way
		// should stop the zoom box at 0.2.
		Fixture.Frames(20, 1f);
		Input.SetKey(KeyCode.KeypadPlus, false);
		Fixture.Frames(1);
		Assert.Equal(10f, map.lossyScale.x, 3);
		Assert.Null(map.parent);
		Input.SetKey(KeyCode.KeypadMinus, true);
		Fixture.Frames(20, 1f);
		Input.SetKey(KeyCode.KeypadMinus, false);
		Fixture.Frames(1);
		Assert.Equal(0.2f, MainEditor.cameraController.ZoomBox.transform.localScale.x, 3);
		// Ctrl is still held from the zoom steps, so pressing R acts as Ctrl+R. It should return
		// the map and the item parent to 0 and show the reset message.
		Editing.Keys(KeyCode.R);
		Input.SetKey(KeyCode.LeftControl, false);
		Assert.Equal(0f, map.position.x);
		Assert.Equal(0f, MainEditor.mainCursor.parentItems.position.y);
		Assert.Equal("Карта поставлена на начальную позицию!", Editing.Message);
	}

	[Fact]
	public void E10_SaveButtonsCtrlSAndQuitWriteTheLevelAndTheProject()
	{
		string dir = Editing.Setup();
		string project = Path.Combine(Editing.Project(dir), "Demo.txt");
		string level = Path.Combine(Editing.Project(dir), "LEVELS/1.txt");
		// Tile 1 is painted at 2_1, so the saved level must hold an entry with posX 2, posY 1 and
		// Type 1.
		Fixture.Press("TileButton(Clone)", 1);
		Fixture.Find<Tool_ToolsPanel>().btn_Brush_Click();
		Editing.ClickTile(2, 1);
		Fixture.Find<Project_Bar>().btn_Level_Click();
		Fixture.Find<Project_Bar>().btn_SaveLevel();
		Assert.Contains("posX=\"2\" posY=\"1\" Type=\"1\"", File.ReadAllText(level));
		Fixture.Find<Project_Bar>().btn_Project_Click();
		Fixture.Find<Project_Bar>().btn_SaveProject();
		Assert.Contains("TilesetURL=\"Tiles/Tiles.txt\"", File.ReadAllText(project));
		File.Delete(project);
		// With Ctrl and S held, the first frame writes the project. After the file is deleted, it
		// must not come back on the next frame while the keys stay down, so one press gives one
		// save; the project menu highlight is also expected off.
		Input.SetKey(KeyCode.LeftControl, true);
		Input.SetKey(KeyCode.S, true);
		Fixture.Frames(1);
		Assert.True(File.Exists(project));
		File.Delete(project);
		Fixture.Frames(1);
		Assert.False(File.Exists(project));
		Assert.False(Fixture.Find<Project_Bar>().backgroundBtnProjectSelected.activeSelf);
		Input.SetKey(KeyCode.LeftControl, false);
		Input.SetKey(KeyCode.S, false);
		// Quitting is expected to write the project file again even though no save was asked for.
		Application.Quit();
		Assert.True(File.Exists(project));
	}

	[Fact]
	public void E11_LevelManagerListsOpensAndDeletesLevels()
	{
		string dir = Editing.Setup();
		string levels = Path.Combine(Editing.Project(dir), "LEVELS");
		// Copying level 1 to 3.txt gives the manager two levels to list.
		File.Copy(Path.Combine(levels, "1.txt"), Path.Combine(levels, "3.txt"));
		Fixture.Find<Project_Bar>().btn_Level_Click();
		Fixture.Find<Project_Bar>().btn_ManagerLevel();
		Assert.Equal(2, Fixture.Find<LevelManager>().LevelList.Count);
		// Deleting level 1, which is the open level, is expected to remove its file, close the map
		// and empty tilesCreated.
		Fixture.Find<LevelManager>().LevelList.First(b => b.GetComponent<LevelButton>().LevelURL.EndsWith("1.txt")).GetComponent<LevelButton>().btn_DeleteLevel();
		Fixture.Frames(1);
		Assert.False(File.Exists(Path.Combine(levels, "1.txt")));
		Assert.True(MainEditor.currentTileMap == null);
		Assert.Empty(MainEditor.tilesCreated);
		// Pressing the remaining button opens level 3, a copy of the 3 x 2 level, and the manager
		// is expected to close.
		Fixture.Press("LevelButton(Clone)");
		Assert.EndsWith("3.txt", MainEditor.currentProject.Levels.Single());
		Assert.Equal(6, MainEditor.tilesCreated.Count);
		Assert.False(Fixture.Find<LevelManager>() != null);
		Fixture.Find<Project_Bar>().btn_Level_Click();
		Fixture.Find<Project_Bar>().btn_ManagerLevel();
		// The manager's new-level button is expected to open the level creation panel.
		Fixture.Find<LevelManager>().btn_newLevel();
		Assert.NotNull(Fixture.Find<TileMap_CreatePanel>());
	}

	[Fact]
	public void E12_ResizeAddsColumnsOrRowsAndRefusesEmptyOrNonPositiveInput()
	{
		string dir = Editing.Setup();
		var bar = Fixture.Find<Project_Bar>();
		bar.btn_Level_Click();
		bar.btn_OpenSetLevelSizePanel();
		var panel = Fixture.Find<TIleMap_SetLevelSizePanel>();
		// The fields hold amounts to add, not new sizes. Width 2 on the 3 x 2 level gives 5
		// columns and 5 x 2 = 10 tiles, saved as width 5. Height 1 afterwards gives 5 x 3 = 15.
		panel.widthField.text = "2";
		panel.btn_SetSize();
		Fixture.Frames(1);
		Assert.Equal("5", MainEditor.currentTileMap.mapWidth);
		Assert.Equal(10, MainEditor.tilesCreated.Count);
		Assert.Contains("width=\"5\"", File.ReadAllText(Path.Combine(Editing.Project(dir), "LEVELS/1.txt")));
		bar.btn_Level_Click();
		bar.btn_OpenSetLevelSizePanel();
		panel.setSelectedField();
		panel.heightField.text = "1";
		panel.btn_SetSize();
		Fixture.Frames(1);
		Assert.Equal(15, MainEditor.tilesCreated.Count);
		bar.btn_Level_Click();
		bar.btn_OpenSetLevelSizePanel();
		// Height 0 is refused with the greater-than-zero message. The 160 frames that follow let
		// that message expire, since a message lasts under 152 frames (see E20), so the next check
		// reads a new one.
		panel.heightField.text = "0";
		panel.btn_SetSize();
		Assert.Equal("Значения должны быть больше 0!", Editing.Message);
		Fixture.Frames(160);
		bar.btn_Level_Click();
		bar.btn_OpenSetLevelSizePanel();
		// After reopening, only the width is set, and the empty-field message is expected with the
		// tile count still at 15.
		panel.widthField.text = "2";
		panel.btn_SetSize();
		Assert.Equal("Все поля должны быть заполнены!", Editing.Message);
		Assert.Equal(15, MainEditor.tilesCreated.Count);
		Fixture.Frames(160);
		bar.btn_Level_Click();
		bar.btn_OpenSetLevelSizePanel();
		// A non-numeric height gets the same greater-than-zero message as 0. It must also close
		// the panel and leave the tiles unchanged.
		panel.heightField.text = "two";
		panel.btn_SetSize();
		Assert.Equal("Значения должны быть больше 0!", Editing.Message);
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal(15, MainEditor.tilesCreated.Count);
	}

	[Fact]
	public void E13_BackgroundsListSetTheLevelsBackgroundAndTheBlankTileStyle()
	{
		string dir = Editing.Setup();
		// The list starts with a single button. Adding a 64 x 32 image should copy it into GROUNDS
		// and add a second button that shows it.
		Fixture.Find<Tileset_Bar>().btn_BackgorundsList();
		var bar = Fixture.Find<Backgrounds_Bar>();
		Assert.Single(bar.backgroundList);
		bar.AddNewBackground(Fixture.Png(dir, "sky.png", 64, 32), null);
		Assert.True(File.Exists(Path.Combine(Editing.Project(dir), "GROUNDS/sky.png")));
		Assert.Equal(64, Fixture.Named("BackgroundButton(Clone)", 1).GetComponent<Image>().sprite.texture.width);
		// Pressing the new button sets the level background to the bare file name.
		Fixture.Press("BackgroundButton(Clone)", 1);
		Assert.Equal("sky.png", MainEditor.currentTileMap.mapBackground);
		// Quit and Restart rebuild the scene. Right after that, none of the four blank-tile style
		// marks is expected to be shown, and the project and level are then reopened by hand.
		Application.Quit();
		Fixture.Restart("Editor");
		var fake = Fixture.Find<FakeTileSettings>();
		Assert.False(fake.selectedStandart.activeSelf || fake.selectedBlack.activeSelf || fake.selectedGrey.activeSelf || fake.selectedWhite.activeSelf);
		MainEditor.currentProject = new Project(Editing.Project(dir));
		MainEditor.currentProject.OpenProject(Editing.Project(dir));
		Fixture.Find<Project_Bar>().btn_Level_Click();
		Fixture.Find<Project_Bar>().btn_ManagerLevel();
		Fixture.Find<LevelManager>().LevelList[0].GetComponent<LevelButton>().btn_OpenLevel();
		bar = MainEditor.backgroundsBar;
		Assert.Equal(64, bar.Background.GetComponent<Image>().sprite.texture.width);
		Fixture.Find<Tileset_Bar>().btn_BackgorundsList();
		// The backgrounds list is toggled twice before the second button is checked again.
		// Switching to the tiles list is expected to leave the map scale at one.
		Fixture.Find<Tileset_Bar>().btn_BackgorundsList();
		Assert.Equal(64, Fixture.Named("BackgroundButton(Clone)", 1).GetComponent<Image>().sprite.texture.width);
		Fixture.Find<Tileset_Bar>().btn_TilesList();
		Assert.Equal(Vector3.one, MainEditor.currentTileMap.transform.localScale);
		Fixture.Find<Tileset_Bar>().btn_BackgorundsList();
		Fixture.Press("BackgroundButton(Clone)", 1);
		// Pressing button 0 after button 1 should bring back the standard sprite and set an empty
		// background name.
		Fixture.Press("BackgroundButton(Clone)", 0);
		Assert.Equal("", MainEditor.currentTileMap.mapBackground);
		Assert.Same(bar.standartBackground, bar.Background.GetComponent<Image>().sprite);
		// Choosing the grey style is expected to give blank tiles the grey sprite and move the
		// selection mark from standard to grey.
		fake.btn_selectGrey();
		Assert.Same(fake.grey, Editing.TileAt(0, 0).GetComponent<SpriteRenderer>().sprite);
		Assert.True(fake.selectedGrey.activeSelf && !fake.selectedStandart.activeSelf);
		// With the tileset deleted and the map cleared, adding a background and picking a style
		// are each refused, each with its own no-level message.
		Fixture.Find<TilesetButton>().btn_TilesetDelete();
		MainEditor.currentTileMap.ClearTileMap();
		Fixture.Frames(1);
		bar.btn_NewBackground_Click();
		Assert.Equal("Сначала нужно создать или открыть уровень!", Editing.Message);
		fake.btn_selectWhite();
		Assert.Equal("Откройте уровень (карту) чтобы настроить фоновый тайл.", Editing.Message);
	}

	[Fact]
	public void E14_ItemsAreCreatedPlacedMovedErasedAndDeleted()
	{
		string dir = Editing.Setup();
		// The third row has an empty value and is expected to be left out of the file. The two
		// kept rows are numbered 0 and 1 in the order entered.
		Editing.CreateItem(dir, "Box", MapItems.Types.Subject, ("hp", "10"), ("speed", "3"), ("x", ""));
		// A second item named Box is refused even though its type differs. The panel left open is
		// cancelled before the next item is made.
		Editing.CreateItem(dir, "Box", MapItems.Types.Decoration);
		Assert.Equal("Итем с таким названием уже существует в этом проекте!", Editing.Message);
		Fixture.Find<Item_CreatePanel>().btn_Cancel();
		Editing.CreateItem(dir, "Vase", MapItems.Types.Decoration);
		// There is one type button under the types parent for each entry of MapItems.Names.
		Assert.Equal(MapItems.Names.Length, Fixture.Find<Itemset_Bar>().parentOfTypesItems.transform.childCount);
		string itemset = File.ReadAllText(Path.Combine(Editing.Project(dir), "ITEMSET/itemset.txt"));
		Assert.Contains("name=\"Box\" imgSource=\"/Images/Box.png\" type=\"Subject\"", itemset);
		Assert.Contains("key=\"hp\" value=\"10\" num=\"0\"", itemset);
		Assert.Contains("key=\"speed\" value=\"3\" num=\"1\"", itemset);
		Assert.DoesNotContain("key=\"x\"", itemset);
		Assert.Contains("name=\"Vase\" imgSource=\"/Images/Vase.png\" type=\"Decoration\"", itemset);
		Assert.True(File.Exists(Path.Combine(Editing.Project(dir), "ITEMSET/Images/Vase.png")));
		Assert.Equal(64, Fixture.Find<btn_ItemDecorationPrefab>().image.sprite.texture.width);
		Fixture.Press("ItemDecorationButton(Clone)");
		Assert.Equal(itemsToolName.Brush, MainEditor.toolItemsToolsPanel.currentTool);
		// Two copies are placed, at 0_0 and at 2_0. The move tool then drags the first copy to
		// 1_1, which is stored as the strings "1" and "1".
		Editing.ClickTile(0, 0);
		Editing.ClickTile(2, 0);
		Assert.Equal(2, MainEditor.itemsCreated.Count);
		Fixture.Find<Tool_ItemsToolsPanel>().btn_Move_Click();
		Editing.Drag(0, 0, 1, 1);
		Item moved = MainEditor.itemsCreated[0].GetComponent<Item>();
		Assert.Equal(("1", "1"), (moved.itemPosX, moved.itemPosY));
		Fixture.Find<Tool_ItemsToolsPanel>().btn_Eraser_Click();
		// The eraser removes the copy at 1_1. Deleting the prefab button then removes the other
		// copy and the itemset entry, after which the name Vase can be used again.
		Editing.ClickTile(1, 1);
		Fixture.Frames(1);
		Assert.Single(MainEditor.itemsCreated);
		Fixture.Find<btn_ItemDecorationPrefab>().btn_Delete();
		Fixture.Frames(1);
		Assert.Empty(MainEditor.itemsCreated);
		Assert.DoesNotContain("Vase", File.ReadAllText(Path.Combine(Editing.Project(dir), "ITEMSET/itemset.txt")));
		Editing.CreateItem(dir, "Vase", MapItems.Types.Decoration);
		Assert.Contains("name=\"Vase\" imgSource=\"/Images/Vase.png\"", File.ReadAllText(Path.Combine(Editing.Project(dir), "ITEMSET/itemset.txt")));
	}

	[Fact]
	public void E15_PlatformWaypointsAreAddedEditedReorderedAndPlayed()
	{
		string dir = Editing.Setup();
		Editing.CreateItem(dir, "Lift", MapItems.Types.Platform);
		Fixture.Press("ItemPlatformButton(Clone)");
		// Dragging the placed lift with the move tool is expected to select it in the parameter
		// panel.
		Editing.ClickTile(0, 0);
		Fixture.Find<Tool_ItemsToolsPanel>().btn_Move_Click();
		Editing.Drag(0, 0, 1, 0);
		var panel = Fixture.Find<Item_ParamsPanel>();
		GameObject lift = MainEditor.itemsCreated[0];
		Assert.Same(lift, panel.selectedItem);
		panel.btn_AddNewItemParam();
		panel.btn_AddNewItemParam();
		var points = lift.GetComponent<ItemPlatform>().itemParams;
		Assert.Equal(2, points.Count);
		var second = panel.platformParamsItems[1].GetComponent<PlatformParamButton>();
		// Each field takes effect on its end-change call. The speed 500 is expected to be cut to
		// 100 and the pause of -3 raised to 0.
		second.IF_xPos.text = "2";
		second.IF_xPos_EndChange();
		second.IF_speed.text = "500";
		second.IF_speed_EndChange();
		second.IF_pause.text = "-3";
		second.IF_pause_EndChange();
		Assert.Equal((2f, 100f, 0f), (points[1].xPos, points[1].speedValue, points[1].pauseValue));
		var platform = lift.GetComponent<ItemPlatform>();
		// Turning all three toggles on is expected to leave loop off, with reverse and
		// start-on-touch stored as 1 on the platform.
		panel.toggleLoop.isOn = true;
		panel.toggleReverse.isOn = true;
		panel.toggleStartOnTouch.isOn = true;
		Assert.Equal((false, 0, 1, 1), (panel.toggleLoop.isOn, platform.loop, platform.reverse, platform.startOnTouch));
		// After one frame of speed play the lift should lie between 1.1 and 2. Stop is expected to
		// put it at x 2.
		panel.btn_SpeedPlay_Click();
		Fixture.Frames(1);
		Assert.InRange(lift.transform.localPosition.x, 1.1f, 2f);
		panel.btn_StopPlay_Click();
		Assert.Equal(2f, lift.transform.localPosition.x);
		// Moving the second waypoint up should make it entry 0 with num 0, and reverse should stay
		// on.
		second.btn_UpInHierarchy();
		Assert.Equal((2f, 0), (points[0].xPos, points[0].num));
		Assert.Equal((true, 1), (panel.toggleReverse.isOn, platform.reverse));
		panel.toggleReverse.isOn = false;
		var back = panel.platformParamsItems[1].GetComponent<PlatformParamButton>();
		back.IF_speed.text = "100";
		back.IF_speed_EndChange();
		// A play, a stop and a second play are expected to leave the blocking panel shown after
		// one frame.
		panel.btn_Play_Click();
		Fixture.Frames(5);
		panel.btn_StopPlay_Click();
		panel.btn_Play_Click();
		Fixture.Frames(1);
		Assert.True(panel.blockPlatformPanel.activeSelf);
	}

	[Fact]
	public void E16_SubjectParametersAreAddedEditedDeduplicatedAndAppliedToPlacedCopies()
	{
		string dir = Editing.Setup();
		Editing.CreateItem(dir, "Box", MapItems.Types.Subject, ("hp", "10"));
		Fixture.Press("ItemSubjectButton(Clone)");
		Editing.ClickTile(0, 0);
		Editing.ClickTile(1, 0);
		// The prefab's settings panel opens with the item's name and its one row. A new row given
		// the existing key hp is expected to be emptied.
		Fixture.Find<btn_ItemSubjectPrefab>().btn_Settings();
		var panel = Fixture.Find<Item_SubjectPanel>();
		Assert.Equal("Box", panel.name.text);
		panel.AddNewParam();
		Assert.Equal(2, panel.loadedParams.Count);
		var added = panel.loadedParams[1].GetComponent<ItemSubject_paramPrefab>();
		added.IF_key.text = "hp";
		added.IF_key_Changed();
		Assert.Equal("", added.IF_key.text);
		added.IF_key.text = "speed";
		added.IF_key_Changed();
		var first = panel.loadedParams[0].GetComponent<ItemSubject_paramPrefab>();
		first.IF_value.text = "25";
		first.IF_value_Changed();
		// Apply-to-existing pushes the prefab's parameters, hp 25 and the new key speed, onto the
		// placed copies.
		panel.btn_ApplyToExisting();
		var subject = Fixture.Find<btn_ItemSubjectPrefab>().GetComponent<Item>().itemSubject.itemParams;
		Assert.Equal(("speed", "25"), (subject[1].key, subject[0].value));
		Assert.Equal("25", MainEditor.itemsCreated[0].GetComponent<Item>().itemSubject.itemParams[0].value);
		panel.btn_Close();
		Fixture.Find<Tool_ItemsToolsPanel>().btn_Move_Click();
		// A zero-length drag only selects the copy at 0_0. Its panel hides the apply button, and
		// its edits stay on that copy: 40 there, but 25 on the other copy and on the prefab.
		Editing.Drag(0, 0, 0, 0);
		Assert.Same(MainEditor.itemsCreated[0], MainEditor.itemSubjectPanel.selectedSubject);
		Assert.False(MainEditor.itemSubjectPanel.btnApplyToExisting.activeSelf);
		var own = MainEditor.itemSubjectPanel.loadedParams[0].GetComponent<ItemSubject_paramPrefab>();
		own.IF_value.text = "40";
		own.IF_value_Changed();
		Assert.Equal(("40", "25", "25"), (MainEditor.itemsCreated[0].GetComponent<Item>().itemSubject.itemParams[0].value, MainEditor.itemsCreated[1].GetComponent<Item>().itemSubject.itemParams[0].value, subject[0].value));
		Fixture.Find<btn_ItemSubjectPrefab>().btn_Settings();
		// After row 0 is deleted, the value 7 entered through loadedParams[1] is expected to land
		// on speed. Speed is now entry 0 with num 0.
		panel.loadedParams[0].GetComponent<ItemSubject_paramPrefab>().btn_Delete();
		var later = panel.loadedParams[1].GetComponent<ItemSubject_paramPrefab>();
		later.IF_value.text = "7";
		later.IF_value_Changed();
		Assert.Equal(("speed", "7", 0), (subject[0].key, subject[0].value, subject[0].num));
	}

	[Fact]
	public void E17_CharactersAreCreatedPlacedMovedErasedAndDeleted()
	{
		string dir = Editing.Setup();
		Fixture.Find<Tileset_Bar>().btn_CharactersList();
		Fixture.Find<Characterset_Bar>().btn_NewCharacter();
		var panel = Fixture.Find<Character_CreatePanel>();
		panel.cName.text = "Zed";
		panel.cSpriteSource.text = Fixture.Png(dir, "zed.png", 32, 32);
		panel.cHealth.text = "100";
		panel.cLevel.text = "2";
		panel.cPower.text = "15";
		// Create pressed before Browse adds no character. After Browse, the same Create succeeds
		// and copies the sprite into CHARACTERSETS under the character's name.
		panel.btn_Create();
		Assert.Empty(Fixture.Find<Characterset_Bar>().loadedCharacters);
		panel.btn_Browse();
		panel.btn_Create();
		Assert.True(File.Exists(Path.Combine(Editing.Project(dir), "CHARACTERSETS/Zed.png")));
		Assert.Equal(32, Fixture.Find<btn_CharacterPrefab>().image.sprite.texture.width);
		Assert.Contains("Name=\"Zed\" spriteSource=\"/Zed.png\" health=\"100\" level=\"2\" power=\"15\"", File.ReadAllText(Path.Combine(Editing.Project(dir), "CHARACTERSETS/characterset.txt")));
		Fixture.Press("CharacterButton(Clone)");
		// A placed character is named Character_ plus its name. Move and eraser work as they do
		// for items, but positions are floats.
		Editing.ClickTile(1, 0);
		Assert.Equal("Character_Zed", MainEditor.charactersCreated.Single().name);
		Fixture.Find<Tool_CharacterToolsPanel>().btn_Move();
		Editing.Drag(1, 0, 2, 1);
		Assert.Equal((2f, 1f), (MainEditor.charactersCreated[0].GetComponent<Character>().posX, MainEditor.charactersCreated[0].GetComponent<Character>().posY));
		Fixture.Find<Tool_CharacterToolsPanel>().btn_Eraser();
		Editing.ClickTile(2, 1);
		Assert.Empty(MainEditor.charactersCreated);
		// Deleting the prefab button removes the character from characterset.txt.
		Fixture.Find<btn_CharacterPrefab>().btn_Delete();
		Assert.DoesNotContain("Zed", File.ReadAllText(Path.Combine(Editing.Project(dir), "CHARACTERSETS/characterset.txt")));
	}

	[Fact]
	public void E18_TriggersAreCreatedPlacedMovedErasedAndDeleted()
	{
		string dir = Editing.Setup();
		Fixture.Find<Tileset_Bar>().btn_TriggersList();
		Fixture.Find<Triggerset_Bar>().btn_CreateNewTrigger();
		var panel = Fixture.Find<Trigger_CreatePanel>();
		panel.tName.text = "Start";
		panel.tSpriteSource.text = Fixture.Png(dir, "start.png", 32, 32);
		panel.tTriggerCode.text = "start";
		panel.btn_Browse();
		panel.btn_Create();
		Assert.True(File.Exists(Path.Combine(Editing.Project(dir), "TRIGGERSET/Start.png")));
		Assert.Equal(32, Fixture.Find<btn_TriggerPrefab>().image.sprite.texture.width);
		Assert.Contains("Name=\"Start\" spriteSource=\"/Start.png\" triggerCode=\"start\"", File.ReadAllText(Path.Combine(Editing.Project(dir), "TRIGGERSET/triggerset.txt")));
		Fixture.Press("TriggerButton(Clone)");
		Editing.ClickTile(0, 1);
		Fixture.Find<Tool_TriggersToolsPanel>().btn_Move();
		Editing.Drag(0, 1, 2, 0);
		// Saving the project is expected to write the level too, with the trigger at its moved
		// position 2_0.
		Fixture.Find<Project_Bar>().btn_SaveProject();
		Assert.Contains("<Trigger Name=\"Start\" posX=\"2\" posY=\"0\"", File.ReadAllText(Path.Combine(Editing.Project(dir), "LEVELS/1.txt")));
		Fixture.Find<Tool_TriggersToolsPanel>().btn_Eraser();
		Editing.ClickTile(2, 0);
		Assert.Empty(MainEditor.triggersCreated);
		// After the restart and reopen, the trigger is deleted through its button. The triggerset
		// file read after the following Quit must no longer name it.
		Application.Quit();
		Fixture.Restart("Editor");
		MainEditor.currentProject = new Project(Editing.Project(dir));
		MainEditor.currentProject.OpenProject(Editing.Project(dir));
		Fixture.Find<Tileset_Bar>().btn_TriggersList();
		Fixture.Find<btn_TriggerPrefab>().btn_Delete();
		Fixture.Frames(1);
		Application.Quit();
		Assert.DoesNotContain("Start", File.ReadAllText(Path.Combine(Editing.Project(dir), "TRIGGERSET/triggerset.txt")));
		Assert.Null(Fixture.Find<btn_TriggerPrefab>());
	}

	[Fact]
	public void E19_OpeningASavedProjectBringsBackItsSets()
	{
		string dir = Editing.Setup();
		Editing.CreateItem(dir, "Box", MapItems.Types.Subject);
		Fixture.Find<Tileset_Bar>().btn_TriggersList();
		Fixture.Find<Triggerset_Bar>().btn_CreateNewTrigger();
		var trigger = Fixture.Find<Trigger_CreatePanel>();
		trigger.tName.text = "Finish";
		trigger.tSpriteSource.text = Fixture.Png(dir, "finish.png", 32, 32);
		trigger.btn_Browse();
		trigger.btn_Create();
		Fixture.Press("TriggerButton(Clone)");
		// A trigger and a subject item are placed before Quit, which is expected to save them with
		// the level.
		Editing.ClickTile(0, 1);
		Fixture.Find<Tileset_Bar>().btn_ItemsList();
		Fixture.Press("ItemSubjectButton(Clone)");
		Editing.ClickTile(1, 1);
		Application.Quit();
		Fixture.Restart("Editor");
		MainEditor.currentProject = new Project(Editing.Project(dir));
		// Reopening should restore the tileset with its four tiles, and the item and trigger sets
		// with sprite widths 64 and 32. The current layer should be the tile layer.
		MainEditor.currentProject.OpenProject(Editing.Project(dir));
		Fixture.Frames(1);
		Assert.Equal("Demo", MainEditor.currentProject.Name);
		Assert.Equal("Tiles", MainEditor.currentTileset.tilesetName);
		Assert.Equal(4, Fixture.Find<Tileset_Bar>().parentOfTiles[0].transform.childCount);
		Assert.Equal("Box", MainEditor.currentItemset.itemset.Single().itemName);
		Assert.Equal("Finish", MainEditor.currentTriggerset.triggers.Single().Name);
		Assert.Equal((64, 32), (MainEditor.currentItemset.itemset.Single().itemSprite.width, MainEditor.currentTriggerset.triggers.Single().texture.width));
		Assert.Equal(MainEditor.Layers.Tile, MainEditor.CurrentLayer);
		Fixture.Find<Project_Bar>().btn_Level_Click();
		Fixture.Find<Project_Bar>().btn_ManagerLevel();
		// Opening the saved level should bring back the placed item and trigger with their
		// sprites. ReloadProject must leave a single tileset path.
		Fixture.Find<LevelManager>().LevelList[0].GetComponent<LevelButton>().btn_OpenLevel();
		Assert.Equal((64, 32), (MainEditor.itemsCreated.Single().GetComponent<Item>().itemSprite.width, MainEditor.triggersCreated.Single().GetComponent<Trigger>().texture.width));
		MainEditor.currentProject.ReloadProject();
		Assert.Equal("Tiles/Tiles.txt", MainEditor.tilesets.Single());
	}

	[Fact]
	public void E20_StatusBarShowsProjectLevelAndCursorAndAMessageForThreeSeconds()
	{
		Fixture.Start("Editor");
		// With nothing open, the status line starts with the no-project and no-level text.
		Assert.StartsWith("Проект: [Не загружен] | Уровень: [Не выбран]", Editing.Message);
		// persistentDataPath serves as the project folder in this test.
		string dir = Application.persistentDataPath;
		Editing.CreateProject(dir, "Demo");
		Editing.CreateTileset(dir, "Tiles", 16, 16, 16);
		Editing.CreateLevel("4", "1", "1");
		// The 151 frames let the creation messages expire. MoveTo(712, 432) is TileOnScreen(1, 1),
		// which the status line reports as cursor (1.0, 1.0, -10.0).
		Fixture.Frames(151);
		Editing.MoveTo(712, 432);
		Assert.Equal("Проект: Demo | Уровень: 4 | Позиция курсора: (1.0, 1.0, -10.0)", Editing.Message);
		MainEditor.progressBar.ShowMessage("hello");
		// The message is still shown after 140 frames and gone after 152, so it lasts between 140
		// and 152 frames.
		Fixture.Frames(140);
		Assert.Equal("hello", Editing.Message);
		Fixture.Frames(12);
		Assert.StartsWith("Проект: Demo", Editing.Message);
	}
}
