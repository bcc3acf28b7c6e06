/*
 * Holds one player's health, armor and heart count; health is capped at 100 and armor at 200 when
 * points are added.
 */
using UnityEngine;

public class Player
{
	private int heart;
	private float health;
	private float armor;

	public Player(float hp, float armor = 0, int heart = 1)
	{
		health = hp;
	}

	public void SetArmor(float a)
	{
		armor = a;
	}
	public float GetArmor()
	{
		return armor;
	}
	public void AddArmor(float a)
	{
		armor += a;

		if (armor > 200) 
		{
			armor = 200;
		}
	}

	public void SetHeart(int h)
	{
		heart = h;
	}
	public void AddHeart(int h)
	{
		heart += h;
	}
	public int GetHeart()
	{
		return heart;
	}
	public void Hitheart(int h)
	{
		heart -= h;
	}

	public void AddHealth(float hp)
	{
		health += hp;

		if (health > 100) 
		{
			health = 100;
		}
	}
	public float GetHealth()
	{
		return health;
	}
	/// <summary>
	/// While armor is above 0 a hit goes wholly to armor, and the new value is saved under "Armor"
	/// for PlayerController.GetArmor to restore. At 0 or below, health takes the hit instead.
	/// </summary>
	public void Hit(float hp)
	{
		if (armor <= 0) 
		{
			armor = 0;
			health -= hp;
		} 
		else
		{
			armor -= hp;
			PlayerPrefs.SetFloat ("Armor", armor);
		}
	}

}
