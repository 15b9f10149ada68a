/*
 * Each SpawnChance call gives the player a random perk with odds of one in chance, so the default
 * 5 gives 20%.
 */
using UnityEngine;

public class PerkSpawner : MonoBehaviour {

	public GameController game;
	public int chance = 5;

	public void SpawnChance ()
	{
		if (Random.Range (0, chance) == 0) {
			game.player.perkPanel.GivePerk (game.inventoryManager.itemIndex.RandomPerk ());
		}
	}
}
