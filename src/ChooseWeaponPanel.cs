/*
 * Shows a choice of rolled weapons and gives the chosen one to the player. Show turns the panel
 * on, fills the first buttons with a weapon and its icon loaded from SpriteIcon, and hides the
 * spare ones; SelectItem clones that weapon's prefab, hands its WeaponScript to the backpack, then
 * destroys the clone and hides the panel.
 */
using UnityEngine;

public class ChooseWeaponPanel : MonoBehaviour {

	public GameController game;
	public ChooseWeaponButton[] buttons;

	public void Show (Weapon[] weapons)
	{
		gameObject.SetActive (true);
		for (int i = 0; i < buttons.Length; i++) {
			if (i < weapons.Length) {
				buttons [i].gameObject.SetActive (true);
				buttons [i].SetPanel (this);
				buttons [i].SetWeapon (weapons [i]);
				buttons [i].SetImage (Resources.Load<Sprite> (weapons [i].SpriteIcon));
			} else {
				buttons [i].gameObject.SetActive (false);
			}
		}
	}

	public void SelectItem (Weapon w)
	{
		GameObject newWeapon = Instantiate (game.inventoryManager.prefabObjects [w.ItemID]) as GameObject;
		WeaponScript ws = newWeapon.GetComponent<WeaponScript> ();
		ws.weaponId = w.ItemID;
		game.player.backpack.GiveWeapon (ws);
		Destroy (newWeapon);
		gameObject.SetActive (false);
	}
}
