/*
 * Drives built levels through the test engine and checks the player, weapons, enemies, hazards,
 * platforms, camera, end-of-level flow and a level built in the editor. Every test begins with a
 * fresh run from Fixture.Level or Fixture.Start, so no saved prefs, statics or objects carry over
 * between tests. Time moves only through Fixture.Frames, which uses 0.02 s per frame by default,
 * so frame counts here stand for game time (50 frames make one second). Contacts are faked with
 * Engine.Touch between objects looked up by name, and most results are read back from public
 * fields, prefs and active flags.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The in-level jobs (G7-G21), from the generic level and GameScene as the start builds them.</summary>
public class LevelTests
{
	/// <summary>Level world_level of a run already past the first level's instructions.</summary>
	static PlayerController Level(int world = 1, int level = 2)
	{
		// Fixture.Level writes SelectedWorld and CurrentLevel into prefs before loading
		// "Level_world_level", so scene code that reads them sees this level; the one frame here
		// is the level's first.
		Fixture.Level(world, level);
		Fixture.Frames(1);
		// Find returns the first active object carrying the component, or null when there is none.
		return Fixture.Find<PlayerController>();
	}

	/// <summary>
	/// Only active objects count, and a name that matches nothing gives null; the tests use that
	/// null to check that something was destroyed.
	/// </summary>
	static GameObject Obj(string name) { return Fixture.Named(name); }

	/// <summary>
	/// Phase is passed through as text, "Enter" by default; the tests also use "Exit".
	/// </summary>
	static void Touch(string a, string b, string phase = "Enter") { Engine.Touch(Obj(a), Obj(b), phase); }

	[Fact]
	public void G7_LevelStartsWithMusicMessagePlayerAtStartAndInstructionsOnTheFirstLevel()
	{
		// Start runs one frame after loading, so the music, the message and the player's placement
		// are checked after that frame.
		Fixture.Start("Level_1_1");
		var game = Fixture.Find<Game>();
		Assert.True(game.audioSource.isPlaying);
		Assert.Equal("1", Fixture.Find<MessageShower>().MessageBox.text);
		Vector3 start = Obj("StartTrigger").transform.position;
		// The player starts one unit above the start trigger, on the z = 0 plane.
		Assert.Equal(new Vector3(start.x, start.y + 1, 0), game.Player.transform.position);
		var loader = Fixture.Find<CanvasLoader>();
		Assert.True(loader.instructionsPanel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// While the instructions panel is open the time scale is 0, so the block panel is still up
		// after these 100 frames.
		Fixture.Frames(100);
		Assert.True(loader.blockPanelOnStartLevel.activeSelf);
		Fixture.Find<InstructionsPanel>().btn_OK();
		Assert.Equal(1f, Time.timeScale);
		// Once OK restores the time scale to 1, the block panel is gone after 76 frames (1.52 s),
		// and the message box is hidden 80 frames (1.6 s) after that.
		Fixture.Frames(76);
		Assert.False(loader.blockPanelOnStartLevel.activeSelf);
		Fixture.Frames(80);
		Assert.False(Fixture.Find<MessageShower>().MessageBox.gameObject.activeSelf);
	}

	[Fact]
	public void G8_PlayerRunsWhenGroundedTurnsJumpsAndShowsItsBars()
	{
		var player = Level();
		var loader = Fixture.Find<CanvasLoader>();
		Assert.True(player.grounded);
		// Five hearts and a full health bar (size 1) are the starting values for a level reached
		// through Fixture.Level.
		Assert.Equal("5", loader.heartValue.text);
		Assert.Equal(1f, loader.healthBar.size);
		float x = player.transform.position.x;
		// The on-screen right button is held by the In call and let go by the Out call, so the
		// player runs for the 10 frames in between.
		loader.btn_Right_In();
		Fixture.Frames(10);
		Assert.True(player.transform.position.x > x);
		Assert.True(player.animator.GetBool("Run"));
		loader.btn_Right_Out();
		Input.SetKey(KeyCode.A, true);
		Fixture.Frames(5);
		Assert.False(player.facingRight);
		Assert.True(player.transform.localScale.x < 0);
		Input.SetKey(KeyCode.A, false);
		Fixture.Frames(40);
		Fixture.Press("btn_jump");
		// The jump pushes straight up with a force of 55000; lastForce keeps the most recent force
		// the test engine applied to the body.
		Assert.Equal(new Vector2(0, 55000), player.GetComponent<Rigidbody2D>().lastForce);
		// The jump button stays disabled for a while after a jump and is enabled again 40 frames
		// (0.8 s) later.
		Assert.False(loader.btn_jump.interactable);
		Fixture.Frames(40);
		Assert.True(loader.btn_jump.interactable);
		// Lifting the player to y = 5 takes it off the ground, so the check after it shows that
		// steering still works in the air.
		player.transform.position = new Vector3(player.transform.position.x, 5, 0);
		Fixture.Frames(2);
		x = player.transform.position.x;
		loader.btn_Right_In();
		Assert.False(player.grounded);
		Fixture.Frames(5);
		Assert.True(player.transform.position.x > x);
		// The ground contact is never ended, so the stopper flag is checked while ground contact
		// stands and after the zombie contact has come and gone.
		Touch("PlayerStoper", "Ground");
		Touch("PlayerStoper", "Zombie");
		Touch("PlayerStoper", "Zombie", "Exit");
		Fixture.Frames(1);
		Assert.True(player.stopper);
	}

	[Fact]
	public void G9_WeaponsCycleSpendAmmoSpawnBulletsAndDamageZombiesByGunPower()
	{
		var player = Level();
		var gun = player.GetComponent<Gun>();
		var loader = Fixture.Find<CanvasLoader>();
		Assert.Equal(GunType.Hatchet, gun.currentGun);
		// Weapons cycle in a fixed order that starts at the hatchet; one press moves to the pistol
		// and shows 20 rounds.
		loader.btn_SetWeapon();
		Assert.Equal(GunType.Pistol, gun.currentGun);
		Assert.Equal("20", gun.patronsValue.text);
		Assert.True(gun.p_pistol.activeSelf && !gun.w_hatchet.activeSelf);
		// One shot costs one round (20 to 19), and after 3 frames the bullet is found under its
		// clone name.
		loader.btn_Fire();
		Assert.Equal(19, gun.pistolPatron);
		Fixture.Frames(3);
		var bullet = Obj("Bullet(Clone)");
		Assert.Equal(500f, bullet.GetComponent<Rigidbody2D>().lastForce.x);
		// Moving the bullet 15 units away from where it was fired makes it disappear within one
		// frame.
		bullet.transform.position += new Vector3(15, 0, 0);
		Fixture.Frames(1);
		Assert.Null(Obj("Bullet(Clone)"));

		var zombie = Obj("Zombie");
		// Each pass waits 41 frames (0.82 s) before firing, then sends the new bullet into the
		// zombie; six such hits leave the zombie standing after the following 100 frames.
		for (int i = 0; i < 6; i++)
		{
			Fixture.Frames(41);
			loader.btn_Fire();
			Fixture.Frames(3);
			Touch("Bullet(Clone)", "Zombie");
		}
		Fixture.Frames(100);
		Assert.NotNull(Obj("Zombie"));
		// With one round left the seventh hit spends the last round; the zombie then dies and the
		// gun moves on to the M4.
		gun.pistolPatron = 1;
		Fixture.Frames(41);
		loader.btn_Fire();
		Fixture.Frames(3);
		Touch("Bullet(Clone)", "Zombie");
		Fixture.Frames(100);
		Assert.Null(Obj("Zombie"));
		Assert.Equal(GunType.M4, gun.currentGun);

		gun.SetWeaponTo(GunType.Hatchet);
		// The fire button is pressed straight after switching to the hatchet, and Fire is called
		// again 41 frames later; the hatchet object shows 10 frames after that and is hidden 20
		// frames later.
		loader.btn_Fire();
		Fixture.Frames(41);
		gun.Fire();
		Fixture.Frames(10);
		Assert.True(gun.hatchet.activeSelf);
		Fixture.Frames(20);
		Assert.False(gun.hatchet.activeSelf);
		// Four presses from the hatchet come back round to the hatchet.
		for (int i = 0; i < 4; i++) loader.btn_SetWeapon();
		Assert.Equal(GunType.Hatchet, gun.currentGun);
	}

	[Fact]
	public void G10_PausePlayEscapeAndLeavingThroughTheConfirmDialog()
	{
		Level();
		var loader = Fixture.Find<CanvasLoader>();
		loader.btn_Pause_Click();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(loader.PausePanel.activeSelf && loader.blockPanelOnStartLevel.activeSelf);
		Editing.Keys(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(loader.PausePanel.activeSelf);
		Engine.Broadcast("OnApplicationFocus", true);
		Assert.True(loader.PausePanel.activeSelf);
		loader.btn_Play();
		Assert.False(loader.PausePanel.activeSelf);
		loader.btn_MenuFromPause();
		Assert.True(loader.AreYouSureToExitPanel.activeSelf);
		loader.surePanel_btn_Cancel();
		Assert.False(loader.AreYouSureToExitPanel.activeSelf);
		loader.btn_MenuFromPause();
		loader.surePanel_btn_Yes();
		Fixture.Frames(1);
		Assert.Equal("MenuScene", Fixture.Scene);
	}

	[Fact]
	public void G11_FinishWinsAndContinuesDeathLosesAndRestarts()
	{
		var player = Level(1, 10);
		// MoneyTemp holds this level's takings and Money the saved total; finishing adds one to
		// the other, 100 + 30 = 130.
		PlayerPrefs.SetInt("MoneyTemp", 30);
		PlayerPrefs.SetInt("Money", 100);
		Touch("Body", "FinishTrigger");
		var panel = Fixture.Find<EndLevelPanel>();
		Assert.True(panel.winPanel.activeSelf && !panel.losePanel.activeSelf && panel.btn_continue.activeSelf && !panel.btn_restart.activeSelf);
		// After the win a saw contact no longer lowers health, which stays at 100.
		Touch("SawStay", "Body");
		Assert.Equal(100f, player.player.GetHealth());
		Assert.True(panel.winPanel.activeSelf);
		Assert.Equal(130, PlayerPrefs.GetInt("Money"));
		Assert.Equal("30 / 0", panel.scoreText.text);
		Fixture.Find<CanvasLoader>().btn_Continue();
		Fixture.Frames(1);
		Assert.Equal("Level_2_1", Fixture.Scene);
		// A default of 1 is passed, so the check fails if the win never wrote the unlock key for
		// world 2.
		Assert.Equal(0, PlayerPrefs.GetInt("World2_locked", 1));

		player = Level(2, 4);
		// Two hits of 60 take the player from 100 to below zero, and the death costs one heart, 5
		// to 4; the lose panel shows after 80 more frames.
		player.HitHealth(player.transform.position, 60);
		player.HitHealth(player.transform.position, 60);
		Assert.Equal(4, PlayerPrefs.GetInt("Heart"));
		Fixture.Frames(80);
		panel = Fixture.Find<EndLevelPanel>();
		Assert.True(panel.losePanel.activeSelf && panel.btn_restart.activeSelf && !panel.btn_continue.activeSelf);
		Assert.Equal(0, panel.GetPerfectingTemp());
		Fixture.Find<CanvasLoader>().btn_Restart();
		Fixture.Frames(1);
		Assert.Equal("Level_2_4", Fixture.Scene);

		Fixture.Frames(1);
		player = Fixture.Find<PlayerController>();
		// With only one heart left, dropping the player to y = -16 kills it by falling; hearts go
		// back to 5, CurrentLevel to 1, and Restart then loads the world's first level instead of
		// this one.
		PlayerPrefs.SetInt("Heart", 1);
		player.transform.position = new Vector3(5, -16, 0);
		Fixture.Frames(1);
		panel = Fixture.Find<EndLevelPanel>();
		Assert.Equal(2, panel.GetPerfectingTemp());
		Assert.Equal((5, 1), (PlayerPrefs.GetInt("Heart"), PlayerPrefs.GetInt("CurrentLevel")));
		Fixture.Find<CanvasLoader>().btn_Restart();
		Fixture.Frames(1);
		Assert.Equal("Level_2_1", Fixture.Scene);

		Level(3, 10);
		Touch("Body", "FinishTrigger");
		// On the last level of world 3 the continue button reads OKtext and leads back to the
		// menu.
		Assert.Equal("OKtext", Fixture.Find<EndLevelPanel>().btn_continue.GetComponentInChildren<Text>().text);
		Fixture.Find<CanvasLoader>().btn_Continue();
		Fixture.Frames(1);
		Assert.Equal("MenuScene", Fixture.Scene);
	}

	[Fact]
	public void G12_PickupsGiveAmmoAndWeaponHealthAndCoins()
	{
		var player = Level();
		var gun = player.GetComponent<Gun>();
		Touch("Body", "Pickup_m4");
		Assert.Equal((130, GunType.M4), (gun.m4Patron, gun.currentGun));
		// A hit of 70 leaves 30, and the medic pickup brings health to 80, shown as a bar of 0.8.
		player.player.Hit(70);
		Touch("Body", "Pickup_medic");
		Assert.Equal(80f, player.player.GetHealth());
		Assert.Equal(0.8f, player.healthBar.size);
		Touch("Body", "Pickup_monet");
		// The coin is touched by both the body and the stopper but counts only once, giving 10,
		// and it is gone after the next frame.
		Touch("PlayerStoper", "Pickup_monet");
		Assert.Equal(10, PlayerPrefs.GetInt("MoneyTemp"));
		Fixture.Frames(1);
		Assert.Null(Obj("Pickup_monet"));
		Touch("PlayerStoper", "Pickup_pistol");
		Assert.Equal((30, GunType.Pistol), (gun.pistolPatron, gun.currentGun));
	}

	[Fact]
	public void G13_ZombiePatrolsTurnsChasesHitsAndDies()
	{
		var player = Level();
		var zombie = Fixture.Find<ZombieController>();
		// The zombie's attack box is 10 by 0.3 and each of its hits takes 10 health.
		Assert.Equal(new Vector2(10, 0.3f), zombie.attacker.GetComponent<BoxCollider2D>().size);
		Assert.Equal(10, zombie.zombiePower);
		Assert.True(zombie.pitchecker.checkInTile());
		float x = zombie.transform.position.x;
		Touch("Switcher", "Zombie");
		Fixture.Frames(10);
		Assert.True(zombie.transform.position.x < x);
		// Placing the zombie at x = -51 makes it roar ("Arrh") within 30 frames; 40 frames later
		// the roar is over.
		zombie.transform.position = new Vector3(-51, 1, 0);
		Fixture.Frames(30);
		Assert.True(zombie.anim.GetBool("Arrh"));
		Fixture.Frames(40);
		Assert.False(zombie.anim.GetBool("Arrh"));
		// The first hit lands at once on contact (100 to 90), and while contact lasts a second
		// follows within 76 frames (1.52 s), 90 to 80.
		Touch("ZombieStoper", "Body");
		Assert.Equal(90f, player.player.GetHealth());
		Assert.True(zombie.attacker.Attack && zombie.stopper);
		Fixture.Frames(76);
		Assert.Equal(80f, player.player.GetHealth());
		Touch("ZombieStoper", "Body", "Exit");
		Assert.False(zombie.attacker.Attack);
		// Damage of 100 kills the zombie; its contact no longer hurts, and the body is removed
		// within the next 90 frames.
		zombie.DamageZombie(100);
		Assert.True(zombie.anim.GetBool("Death"));
		Touch("ZombieStoper", "Body");
		Fixture.Frames(80);
		Assert.Equal(80f, player.player.GetHealth());
		Fixture.Frames(10);
		Assert.Null(Obj("Zombie"));
		// The saw still hurts after this, so the player is not left unable to take damage.
		Fixture.Frames(15);
		Touch("SawStay", "Body");
		Assert.True(player.player.GetHealth() < 80f);
	}

	[Fact]
	public void G14_TurretPausesFiresBurstsAndDiesFromGunDamage()
	{
		var player = Level();
		var turret = Fixture.Find<Turret>();
		turret.switchOn = true;
		// A switched-on turret fires nothing for the first 90 frames (1.8 s); by 190 frames its
		// start trigger has fired and exactly one fireball is out.
		Fixture.Frames(90);
		Assert.Null(Obj("TurretFireBall(Clone)"));
		Fixture.Frames(100);
		Assert.Contains("Start", turret.anim.triggers);
		Assert.Single(Engine.Objects, o => o.name == "TurretFireBall(Clone)");
		Touch("TurretFireBall(Clone)", "Body");
		Assert.True(player.player.GetHealth() < 100);
		var gun = player.GetComponent<Gun>();
		// With the shotgun selected, three touches 40 frames apart leave the turret alive and the
		// fourth sends it to its death animation and switches it off.
		gun.SetWeaponTo(GunType.Shotgun);
		for (int i = 0; i < 3; i++)
		{
			Engine.Touch(turret.gameObject, gun.hatchet);
			Fixture.Frames(40);
		}
		Assert.False(turret.anim.GetBool("ToDeath"));
		Engine.Touch(turret.gameObject, gun.hatchet);
		Assert.True(turret.anim.GetBool("ToDeath"));
		Assert.False(turret.switchOn);
	}

	[Fact]
	public void G15_FlyDroneIsSpawnedRisesSweepsFiresAndFalls()
	{
		var player = Level();
		// The drone does not exist until the switcher reaches its start point; it then appears
		// under the name FlyDrone, without a clone suffix.
		Touch("Switcher", "FlyDroneStart");
		Fixture.Frames(1);
		var drone = Fixture.Find<FlyDrone>();
		Assert.Equal("FlyDrone", drone.name);
		Assert.True(drone.switchOn);
		// After 260 frames (5.2 s) the drone has risen above y = 6 and fired; its fireball takes
		// 30 health.
		Fixture.Frames(260);
		Assert.True(drone.transform.position.y > 6f);
		Assert.NotNull(Obj("fireballFlyDrone(Clone)"));
		Touch("fireballFlyDrone(Clone)", "Body");
		Assert.Equal(70f, player.player.GetHealth());
		// At 10 health one pistol hit is enough, and the drone is gone within 400 frames.
		drone.health = 10;
		player.GetComponent<Gun>().SetWeaponTo(GunType.Pistol);
		Engine.Touch(drone.gameObject, player.GetComponent<Gun>().hatchet);
		Fixture.Frames(400);
		Assert.Null(Fixture.Find<FlyDrone>());
	}

	[Fact]
	public void G16_BombsAndBarrelBlowUpAfterTheirTimersAndHurtPlayerAndZombies()
	{
		var player = Level();
		var bomb = Fixture.Find<bomb>();
		Assert.False(bomb.bBoom.activeSelf || bomb.bParSys.activeSelf || Fixture.Find<Barrel>().particleSystem.activeSelf);
		// The bomb needs both the switcher and the player's body; 75 frames later its blast shows
		// but does not yet hurt, and 50 frames after that its attack is on and takes 20 health.
		Touch("Switcher", "Bomb");
		Touch("Body", "Bomb");
		Fixture.Frames(75);
		Assert.True(bomb.bBoom.activeSelf && !bomb.Attack);
		Fixture.Frames(50);
		Assert.True(bomb.Attack);
		Touch("BombAttacker", "Body");
		Assert.Equal(80f, player.player.GetHealth());
		Fixture.Frames(20);
		Assert.Null(Obj("Bomb"));

		// The jump bomb's round hurts only once its attack collider is enabled: the contact 60
		// frames after the trigger leaves health at 80, the one 48 frames later takes 20.
		Touch("Switcher", "JumpBomb");
		Touch("Body", "JumpBomb");
		Fixture.Frames(60);
		var patron = Fixture.Find<jBombPatr>();
		Assert.True(patron.switchOn);
		Touch("JumpBombPatron", "Body");
		Assert.Equal(80f, player.player.GetHealth());
		Fixture.Frames(48);
		Assert.True(patron.attackCollider.enabled);
		Touch("JumpBombPatron", "Body");
		Assert.Equal(60f, player.player.GetHealth());

		// The barrel is harmless until the hatchet object touches it; it then takes 10 health, and
		// after also touching a zombie it is gone within 40 frames.
		Touch("Barrel", "Body");
		Assert.Equal(60f, player.player.GetHealth());
		Engine.Touch(Obj("Barrel"), player.GetComponent<Gun>().hatchet);
		Touch("Barrel", "Body");
		Assert.Equal(50f, player.player.GetHealth());
		Touch("Barrel", "Zombie");
		Fixture.Frames(40);
		Assert.Null(Obj("Barrel"));
	}

	[Fact]
	public void G17_SawsAndSpikesMoveHurtAndKnockBack()
	{
		var player = Level();
		// A standing saw takes all of the player's 100 health in one contact, so a fresh level is
		// loaded for the remaining checks.
		Touch("SawStay", "Body");
		Assert.Equal(0f, player.player.GetHealth());
		player = Level();
		var saw = Fixture.Find<SawLeftRight>();
		saw.switchOn = true;
		Fixture.Frames(30);
		Assert.True(saw.transform.position.x > 43);
		Assert.True(saw.audioSource.isPlaying);
		// With 200 armor the moving saw takes 100 armor and knocks the player back with a force of
		// (-20, 5).
		player.player.SetArmor(200);
		Touch("SawLeftRight", "Body");
		Assert.Equal(new Vector2(-20, 5), player.GetComponent<Rigidbody2D>().lastForce);
		Assert.Equal(100f, player.player.GetArmor());
		// The first spike contact does not kill; the second does.
		Touch("Paling", "Body");
		Assert.False(player.death);
		Touch("Paling", "Body");
		Assert.True(player.death);
		var updown = Fixture.Find<SawUpDown>();
		updown.switchOn = true;
		Fixture.Frames(30);
		Assert.True(updown.transform.position.y > 0.5f);
	}

	[Fact]
	public void G18_PlatformsMoveCarryThePlayerAndFollowTheirWaypoints()
	{
		// The level is built under a culture that writes decimals with a comma, and the culture is
		// restored before the checks; the 0.5 pause value is then checked to show that the level's
		// numbers were not misread under that culture.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		var player = Level();
		System.Globalization.CultureInfo.CurrentCulture = culture;
		var platform = Fixture.Find<Platform>();
		Touch("Switcher", "Platform");
		Fixture.Frames(100);
		Assert.True(platform.transform.position.x > 52.5f);
		// Standing on a platform makes it the player's parent, so the player moves with it.
		Touch("Platform", "Body");
		Assert.Same(platform.transform, player.transform.parent);
		var playing = Fixture.Find<PlatformPlaying>();
		Assert.Equal(2, playing.platform.itemParams.Count);
		Assert.Equal(0.5f, playing.platform.itemParams[1].pauseValue);
		Assert.True(playing.boolPlay);
		Fixture.Frames(10);
		Assert.True(playing.transform.localPosition.x > 0);
		Fixture.Frames(300);
		// Body contact parents the player to the playing platform and ending the contact leaves
		// the player with no parent.
		Touch("Body", "PlatformPlaying");
		Assert.Same(playing.transform, player.transform.parent);
		Touch("Body", "PlatformPlaying", "Exit");
		Assert.Null(player.transform.parent);
	}

	[Fact]
	public void G19_SwitcherRunsAheadCameraFollowsRightwardsAndShakes()
	{
		var player = Level();
		var camera = Fixture.Find<newcam>();
		// The switcher sits 12 units to the right of the camera, so it reaches objects before they
		// come on screen.
		Assert.Equal(camera.transform.position.x + 12, Fixture.Find<Switcher>().transform.position.x);
		float x = camera.transform.position.x;
		player.transform.position += new Vector3(10, 0, 0);
		Fixture.Frames(20);
		Assert.True(camera.transform.position.x > x);
		Touch("Switcher", "SawLeftRight");
		Assert.True(Fixture.Find<SawLeftRight>().switchOn);
		// Starting the shake moves the camera within one frame.
		MainGame.cameraShake.PlayShake();
		Vector3 before = camera.transform.position;
		Fixture.Frames(1);
		Assert.NotEqual(before, camera.transform.position);
	}

	[Fact]
	public void G20_CustomLevelIsBuiltFromTheEditorsLevelFile()
	{
		string dir = Fixture.Start("Editor");
		// Project, tileset and level are made in the editor inside the run's data folder, so the
		// menu's custom level later reads what the editor wrote.
		Editing.CreateProject(dir, "MyProject");
		Editing.CreateTileset(dir, "Tiles", 32, 32, 16);
		Editing.CreateLevel("1", "3", "2");
		// The second tile button is chosen and given collider type 3 before being painted at (0,
		// 0) and (2, 0).
		Fixture.Press("TileButton(Clone)", 1);
		Fixture.Find<Tileset_Bar>().btn_TileSettings_Click();
		Fixture.Find<TileSettingsPanel>().btn_ColliderType3_Click();
		Fixture.Find<TileSettingsPanel>().btn_Save();
		Fixture.Find<Tool_ToolsPanel>().btn_Brush_Click();
		Editing.ClickTile(0, 0);
		Editing.ClickTile(2, 0);
		Fixture.Find<Tileset_Bar>().btn_TriggersList();
		// The start and finish triggers each get a 32 by 32 PNG written by Fixture.Png and are
		// placed one row up, at (0, 1) and (2, 1).
		foreach (string code in new[] { "start", "finish" })
		{
			Fixture.Find<Triggerset_Bar>().btn_CreateNewTrigger();
			var panel = Fixture.Find<Trigger_CreatePanel>();
			panel.tName.text = code;
			panel.tSpriteSource.text = Fixture.Png(dir, code + ".png", 32, 32);
			panel.tTriggerCode.text = code;
			panel.btn_Browse();
			panel.btn_Create();
			Fixture.Press("TriggerButton(Clone)", code == "start" ? 0 : 1);
			Editing.ClickTile(code == "start" ? 0 : 2, 1);
		}
		Application.Quit();

		Engine.LoadScene("MenuScene");
		Fixture.Frames(1);
		Fixture.Find<StartPage>().btn_LevelsPage();
		Fixture.Press("CustomLevel");
		Fixture.Frames(2);
		Assert.Equal("GameScene", Fixture.Scene);
		var map = Fixture.Find<GameNameSpace.Map>();
		Assert.Equal(new[] { "0_0", "2_0" }, map.tilesObjects.Select(t => t.name));
		Assert.True(map.tilesObjects.All(t => t.tag == "tile" && t.layer == 10 && t.GetComponent<BoxCollider2D>() != null));
		Assert.Equal(new Rect(0, 16, 16, 16), map.tilesObjects[0].GetComponent<SpriteRenderer>().sprite.rect);
		// The player starts at (0, 2), one unit above the start trigger at (0, 1), as in the built
		// levels.
		Assert.Equal(new Vector3(0, 2, 0), Fixture.Find<PlayerController>().transform.position);
		Assert.All(MainGame.triggers.tList, t => Assert.Equal(32, t.texture.width));
		Touch("Body", "finish");
		Assert.True(Fixture.Find<EndLevelPanel>().winPanel.activeSelf);
		// Touching the start trigger removes it by the next frame.
		Touch("Body", "start");
		Fixture.Frames(1);
		Assert.Null(Obj("start"));
	}

	[Fact]
	public void G21_SmallPartsLoadScenesHoldButtonsAnswerDialogsAndDrawTheGrid()
	{
		Level();
		// Levels can be opened both by scene name and by index; index 1 leads to the menu.
		Fixture.Find<OpenLevel>().LoadLevel("SelectGameWorld");
		Fixture.Frames(1);
		Assert.Equal("SelectGameWorld", Fixture.Scene);
		Level();
		Fixture.Find<OpenLevel>().LoadLevel(1);
		Fixture.Frames(1);
		Assert.Equal("MenuScene", Fixture.Scene);
		Level();
		var hold = Fixture.Find<ButtonHold>();
		hold.OnPointerDown(null);
		Assert.True(hold.isHeld);
		hold.OnPointerUp(null);
		Assert.False(hold.isHeld);
		var ask = Fixture.Find<AskMessageScript>();
		// Dialog type 1 returns 0 at once and shows only the save button.
		Assert.Equal(0, ask.Dialog("t", "m", 1, "ok"));
		Assert.False(ask.okButton.activeSelf || ask.cancelButton.activeSelf);
		Assert.True(ask.saveButton.activeSelf);
		Engine.Broadcast("OnDrawGizmos");
		// The grid is drawn as 800 plus 1200 gizmo lines.
		Assert.Equal(800 + 1200, Gizmos.lines.Count);
		Assert.Equal(new Vector3(-600, -398, 0), Gizmos.lines[0].from);
	}
}
