/*
 * A moving pickup that offers a choice of weapons. SetRewardsPanel must come before Randomize,
 * which rolls one weapon of the set tier, 1 by default, per panel button. Touching anything under
 * the Player opens the panel with those weapons and removes the drop, which also removes itself
 * once past z 6.
 */
using UnityEngine;

public class ItemDrop : MonoBehaviour {

	public ObjectMover mover;
	public Weapon[] weapons;
	private WeaponSpawner spawner;
	private ChooseWeaponPanel panel;
	private int tier = 1;

	void Awake ()
	{
		mover = GetComponent<ObjectMover> ();
	}

	public void SetSpawner (WeaponSpawner weaponSpawner)
	{
		spawner = weaponSpawner;
	}

	public void SetRewardsPanel (ChooseWeaponPanel rewardsPanel, int t)
	{
		panel = rewardsPanel;
		tier = t;
	}

	public void Randomize (InventoryManager inventoryManager)
	{
		weapons = new Weapon[panel.buttons.Length];
		for (int i = 0; i < weapons.Length; i++) {
			weapons [i] = inventoryManager.itemIndex.RandomWeapon (tier);
		}
	}

	void Update ()
	{
		if (transform.position.z > 6) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponentInParent<Player> () != null) {
			panel.Show (weapons);
			Destroy (gameObject);
		}
	}
}
