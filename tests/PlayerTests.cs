/*
 * Hits a fresh Player with set amounts and checks armor, health and the stored Armor pref. The
 * assembly attribute below makes every test in it run one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
	[Fact]
	public void ArmorTakesHitsBeforeHealthAndBothAreCapped()
	{
		Fixture.Fresh();
		var p = new Player(100);
		p.AddArmor(250);
		Assert.Equal(200, p.GetArmor());
		// Armor is capped at 200, and a 150 hit leaves 50 while health stays at 100. The 80 hit
		// only empties the armor, so the 10 hit takes health to 90, and 40 more health caps at
		// 100.
		p.Hit(150);
		Assert.Equal(50, p.GetArmor());
		Assert.Equal(100, p.GetHealth());
		Assert.Equal(50f, PlayerPrefs.GetFloat("Armor"));
		p.Hit(80);
		p.Hit(10);
		Assert.Equal(0, p.GetArmor());
		Assert.Equal(90, p.GetHealth());
		p.AddHealth(40);
		Assert.Equal(100, p.GetHealth());
	}
}
