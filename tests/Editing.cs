using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>The editor's panels, keys and mouse as a user works them.</summary>
public static class Editing
{
	/// <summary>A new project "Demo" in dir with a 32 x 32 tileset of 16 px tiles and a 3 x 2 level.</summary>
	public static string Setup()
	{
		string dir = Fixture.Start("Editor");
		CreateProject(dir, "Demo");
		CreateTileset(dir, "Tiles", 32, 32, 16);
		CreateLevel("1", "3", "2");
		return dir;
	}

	public static string Project(string dir) { return Path.Combine(dir, "Demo"); }

	public static void CreateProject(string folder, string name)
	{
		MoveTo(Screen.width / 2f, Screen.height / 2f);
		var bar = Fixture.Find<Project_Bar>();
		bar.btn_Project_Click();
		bar.btn_CreateProject();
		var panel = Fixture.Find<Project_CreatePanel>();
		panel.projectName.text = name;
		panel.projectFolderUrl.text = folder;
		panel.btn_Create();
		Fixture.Frames(1);
	}

	public static void CreateTileset(string dir, string name, int width, int height, int tile)
	{
		Fixture.Find<Tileset_Bar>().btn_CreateTileset();
		var panel = Fixture.Find<Tileset_CreatePanel>();
		panel.tilesetName.text = name;
		panel.tilesetSource.text = Fixture.Png(dir, name + ".png", width, height);
		panel.tilesetTileWidth.text = tile.ToString();
		panel.tilesetTileHeight.text = tile.ToString();
		panel.btn_BrowseTileset();
		panel.btn_Create();
		Fixture.Frames(1);
	}

	public static void CreateLevel(string number, string width, string height)
	{
		var bar = Fixture.Find<Project_Bar>();
		bar.btn_Level_Click();
		bar.btn_CreateLevel();
		var panel = Fixture.Find<TileMap_CreatePanel>();
		panel.mapName.text = number;
		panel.mapWidth.text = width;
		panel.mapHeight.text = height;
		panel.btn_Create();
		Fixture.Frames(1);
	}

	public static void MoveTo(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Fixture.Frames(1);
	}

	/// <summary>Screen point of the map's tile x_y with the camera as the start places it.</summary>
	public static Vector3 TileOnScreen(int x, int y) { return new Vector3(640 + 72 * x, 360 + 72 * y, 0); }

	/// <summary>Moves over tile x_y of the game panel and clicks it.</summary>
	public static void ClickTile(int x, int y)
	{
		Fixture.Find<MainCursor>().isMouseOnGamePanel_Enter();
		Fixture.Find<MainCursor>().GamePanelMouseClick();
		Vector3 p = TileOnScreen(x, y);
		MoveTo(p.x, p.y);
		Input.SetMouseButton(0, true);
		Fixture.Frames(1);
		Input.SetMouseButton(0, false);
		Fixture.Frames(1);
	}

	/// <summary>Drags from tile a to tile b with the button held.</summary>
	public static void Drag(int ax, int ay, int bx, int by)
	{
		Fixture.Find<MainCursor>().GamePanelMouseClick();
		Vector3 a = TileOnScreen(ax, ay), b = TileOnScreen(bx, by);
		MoveTo(a.x, a.y);
		Input.SetMouseButton(0, true);
		Fixture.Frames(1);
		MoveTo(b.x, b.y);
		Input.SetMouseButton(0, false);
		Fixture.Frames(1);
	}

	public static void Keys(params KeyCode[] keys)
	{
		foreach (var k in keys) Input.SetKey(k, true);
		Fixture.Frames(1);
		foreach (var k in keys) Input.SetKey(k, false);
		Fixture.Frames(1);
	}

	public static Tile TileAt(int x, int y) { return Fixture.Named(x + "_" + y).GetComponent<Tile>(); }

	public static string Message { get { return Fixture.Find<ProgressBar>().progressBar.text; } }

	/// <summary>A new item of the given type (a user's type button, subject rows, fields, Browse, Create).</summary>
	public static void CreateItem(string dir, string name, MapItems.Types type, params (string key, string value)[] rows)
	{
		Fixture.Find<Tileset_Bar>().btn_ItemsList();
		Fixture.Find<Itemset_Bar>().btn_NewItem();
		var panel = Fixture.Find<Item_CreatePanel>();
		Fixture.Find<Itemset_Bar>().itemOnBar[(int)type].GetComponent<typeItemButtonChecking>().btn_Click();
		foreach (var (key, value) in rows)
		{
			panel.btn_newSubjectParam();
			var row = panel.SubjectParamsList.Last().GetComponent<ItemSubject_CreatePanel>();
			row.IF_key.text = key;
			row.IF_KeyChanged();
			row.IF_value.text = value;
			row.IF_ValueChanged();
		}
		panel.itemName.text = name;
		panel.itemSpriteSource.text = Fixture.Png(dir, name + ".png", 64, 64);
		panel.btn_Browse();
		panel.btn_Create();
		Fixture.Frames(1);
	}
}
