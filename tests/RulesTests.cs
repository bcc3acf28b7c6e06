/*
 * Loads a level through Fixture, sets values on its components, and checks the outcomes the level
 * depends on, with Theory rows listing each case. The rules covered are the weapon fallback order,
 * zombie strength by level, paying money once at the end of a level, and unlocking world 3.
 */
using UnityEngine;
using Xunit;

/// <summary>Rules the in-level jobs rest on: weapon auto-switch, zombie levels, end-of-level money and world unlocks.</summary>
public class RulesTests
{
	/// <summary>
	/// When a gun runs empty, the next gun with ammo is chosen: from Pistol, Shotgun; from M4,
	/// Shotgun then Pistol; from Shotgun, Pistol then M4. With no ammo at all it switches to the
	/// Hatchet, and the hatchet object is active only in that case.
	/// </summary>
	[Theory]
	[InlineData(GunType.Pistol, 0, 0, 5, GunType.Shotgun)]
	[InlineData(GunType.Pistol, 0, 0, 0, GunType.Hatchet)]
	[InlineData(GunType.M4, 5, 0, 5, GunType.Shotgun)]
	[InlineData(GunType.M4, 5, 0, 0, GunType.Pistol)]
	[InlineData(GunType.M4, 0, 0, 0, GunType.Hatchet)]
	[InlineData(GunType.Shotgun, 5, 5, 0, GunType.Pistol)]
	[InlineData(GunType.Shotgun, 0, 5, 0, GunType.M4)]
	[InlineData(GunType.Shotgun, 0, 0, 0, GunType.Hatchet)]
	public void EmptyWeaponSwitchesToTheNextOneWithAmmo(GunType from, int pistol, int m4, int shotgun, GunType to)
	{
		Fixture.Level(1, 2);
		Fixture.Frames(1);
		var gun = Fixture.Find<Gun>();
		gun.currentGun = from;
		(gun.pistolPatron, gun.m4Patron, gun.shotgunPatron) = (pistol, m4, shotgun);
		gun.AutosetWeapon();
		Assert.Equal(to, gun.currentGun);
		Assert.Equal(to == GunType.Hatchet, gun.w_hatchet.activeSelf);
	}

	[Theory]
	[InlineData(2, 20, 15f)]
	[InlineData(3, 30, 20f)]
	public void ZombieLevelSetsPowerAndAttackRange(int level, int power, float range)
	{
		Fixture.Level(1, 2);
		var zombie = Fixture.Find<ZombieController>();
		// The level is set before the first frame. Level 2 gives power 20 and an attack box 15
		// wide, and level 3 gives 30 and 20.
		zombie.zombieLevel = level;
		Fixture.Frames(1);
		Assert.Equal(power, zombie.zombiePower);
		Assert.Equal(range, zombie.attacker.GetComponent<BoxCollider2D>().size.x);
	}

	[Fact]
	public void EndOfLevelCountsMoneyOnce()
	{
		Fixture.Level(1, 3);
		Fixture.Frames(1);
		PlayerPrefs.SetInt("MoneyTemp", 20);
		MainGame.game.EndLevelPanel.SetActive(true);
		MainGame.endLevelPanel.ShowEndLevel(1);
		// The temporary money is refilled before the second call, yet Money ends at 20, so it is
		// counted only once.
		PlayerPrefs.SetInt("MoneyTemp", 20);
		MainGame.endLevelPanel.ShowEndLevel(1);
		Assert.Equal(20, PlayerPrefs.GetInt("Money"));
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Fact]
	public void LastLevelOfWorldTwoUnlocksWorldThree()
	{
		Fixture.Level(2, 10);
		Fixture.Frames(1);
		Fixture.Find<CanvasLoader>().btn_Continue();
		Fixture.Frames(1);
		Assert.Equal("Level_3_1", Fixture.Scene);
		// Reading World3_locked with a default of 1 means an unwritten key fails the check.
		Assert.Equal((3, 1, 0), (PlayerPrefs.GetInt("SelectedWorld"), PlayerPrefs.GetInt("CurrentLevel"), PlayerPrefs.GetInt("World3_locked", 1)));
	}
}
