/*
 * Plain serializable data record for one perk, with no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class Perk
{
	public int PerkID;
	public string PerkName;
	public string SpriteIcon;
	public float FadeRate;
}
