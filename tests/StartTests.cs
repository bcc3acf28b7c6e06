/*
 * Runs the full start path from Splash through the menu and world selection into Level_1_1. It
 * checks that the player stands one unit above StartTrigger and that the engine logged no errors.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void GameGoesFromSplashToTheFirstLevel()
	{
		Fixture.Start("Splash");
		// The splash is still shown after 70 frames and gives way to the menu by frame 80.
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
