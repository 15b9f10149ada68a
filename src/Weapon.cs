/*
 * Defines the weapon categories and a serializable Item subtype that carries a weapon's combat
 * data.
 */
using UnityEngine;

public enum WeaponType {
	UNARMED,
	HAMMER,
	SWORD,
	SWING,
	GUN,
	HOLD
}

[System.Serializable]
public class Weapon : Item
{
	public WeaponType WeaponType;
	public int Weight;
	public int Tier;
	public int DurabilityKills;
	public bool SprintWeapon;
}
