using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void EditorCreatesProjectTilesetAndLevel()
	{
		string dir = Fixture.Start("Editor");
		Editing.CreateProject(dir, "Demo");
		Assert.Equal(6, Directory.GetDirectories(Path.Combine(dir, "Demo")).Length);
		Editing.CreateTileset(dir, "Tiles", 48, 32, 16);
		Assert.Equal(6, Fixture.Find<Tileset_Bar>().parentOfTiles[0].transform.childCount);
		Editing.CreateLevel("1", "3", "2");
		string level = File.ReadAllText(Path.Combine(dir, "Demo/LEVELS/1.txt"));
		Assert.Equal(6, level.Split("<Tile ").Length - 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameGoesFromSplashToTheFirstLevel()
	{
		Fixture.Start("Splash");
		Fixture.Frames(70);
		Assert.Equal("Splash", Fixture.Scene);
		Fixture.Frames(10);
		Assert.Equal("MenuScene", Fixture.Scene);
		Fixture.Find<StartPage>().btn_NewGame();
		Fixture.Frames(1);
		Assert.Equal("SelectGameWorld", Fixture.Scene);
		Fixture.Find<SelectGameWorld>().SelectWorld(1);
		Fixture.Frames(2);
		Assert.Equal("Level_1_1", Fixture.Scene);
		var start = Fixture.Named("StartTrigger").transform.position;
		Assert.Equal(new Vector3(start.x, start.y + 1, 0), Fixture.Find<PlayerController>().transform.position);
		Assert.Empty(Engine.Errors);
	}
}
