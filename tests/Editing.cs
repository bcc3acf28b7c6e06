using UnityEngine;

/// <summary>The editor's panels as a user fills and clicks them.</summary>
public static class Editing
{
	public static void CreateProject(string folder, string name)
	{
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Fixture.Frames(1);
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
}
