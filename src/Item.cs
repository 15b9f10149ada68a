/*
 * Holds an item's ID and the Resources path of its icon sprite.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
	public int ItemID;
	public string SpriteIcon;
}
