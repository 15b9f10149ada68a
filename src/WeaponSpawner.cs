/*
 * Creates item drop pickups ahead of the player. SpawnChance makes a tier 1 drop on a one-in-ten
 * roll, while Roll always makes one at the given tier and announces it. Each drop gets a random x
 * within 75% of the game's bounds, a height of 0.3 and the spawner's z. It is then linked to this
 * spawner, the rewards panel, the inventory and the game.
 */
using UnityEngine;

public class WeaponSpawner : MonoBehaviour {

	public GameObject itemDropPrefab;
	public InventoryManager inventorymanager;
	public WeaponOdds[] weaponOdds;
	public GameController game;
	public ChooseWeaponPanel rewardsPanel;
	void Awake(){
		// Both components come from the object tagged GameController; without an InventoryManager,
		// neither spawn method does anything.
		game = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
		inventorymanager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<InventoryManager> ();
	}

	public void SpawnChance(){
		if(inventorymanager != null){
			// Integer Random.Range leaves out the upper bound, so the roll is 0 to 9, a one-in-ten
			// chance.
			if(Random.Range(0,10) == 0){
				GameObject itemDrop = (GameObject)Instantiate (itemDropPrefab);
				itemDrop.transform.position = new Vector3 (Random.Range(game.boundsLow.transform.position.x * 0.75f, game.boundsHigh.transform.position.x * 0.75f), 0.3f, this.transform.position.z);
					ItemDrop drop = itemDrop.GetComponent<ItemDrop>();
				if(drop != null){
						drop.SetSpawner (this);
						drop.SetRewardsPanel (rewardsPanel, 1);
						drop.Randomize (inventorymanager);
						drop.mover.SetGame (game);
				}
			}
		}
	}

	public void Roll(int tier){
		if(inventorymanager != null){
				GameObject itemDrop = (GameObject)Instantiate (itemDropPrefab);
			itemDrop.transform.position = new Vector3 (Random.Range(game.boundsLow.transform.position.x * 0.75f, game.boundsHigh.transform.position.x * 0.75f), 0.3f, this.transform.position.z);
				ItemDrop drop = itemDrop.GetComponent<ItemDrop>();
				if(drop != null){
						drop.SetSpawner (this);
						drop.SetRewardsPanel (rewardsPanel, tier);
						drop.Randomize (inventorymanager);
					game.DebugMsg( game.languageController.TranslateString ("A weapon dropped up ahead"));
					drop.mover.SetGame (game);
				}
		}
	}
}

[System.Serializable]
public class WeaponOdds {
	public int weaponId;
	public int odds;
}
