/*
 * Owns the backpack grid of BackpackButton slots plus the two hand slots, and moves weapons
 * between them. Start builds the grid once. GiveWeapon fills the first empty slot. SwitchItems
 * swaps the weapon and kill count of two slots, and BackpackButton calls it when a second slot is
 * clicked after one was selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackpackInventory : MonoBehaviour {
	/// <summary>
	/// The array has 27 entries, but Start fills only the first 21 (3 rows of 7). The rest stay
	/// null, and the null checks below skip them.
	/// </summary>
	public BackpackButton[] buttons = new BackpackButton[27];
	public int[] inventoryList = new int[27];
	public Transform mainPanel;
	public Player player;
	public GameObject buttonPrefab;
	public RectTransform contentParent;
	public InventoryManager inventoryManager;
	public BackpackButton selectedButton;
	public BackpackButton leftHandButton;
	public BackpackButton rightHandButton;
	public GameController game;
	private bool setup = false;

	void Start () 
	{
		if (!setup) {
			player = game.player;
			int place = 0;

			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 7; j++) {
					GameObject bButton = (GameObject)Instantiate(buttonPrefab);
					bButton.SetActive(true);
					BackpackButton button = bButton.GetComponent<BackpackButton>();
					button.SetController(this);
					bButton.transform.SetParent(contentParent, false);
					RectTransform rect = bButton.GetComponent<RectTransform>();
					// This is one cell's size. For example, a 700x300 content area gives 100 per
					// step both ways, so row 1, column 2 sits 200 right of and 100 below the
					// prefab's start.
					Vector3 pos = new Vector3 (contentParent.rect.width / 7, contentParent.rect.height / 3, 0);
					rect.position += new Vector3 (pos.x * j, pos.y * -i, 0);
					buttons [place] = button;
					inventoryList [place] = -1;
					place++;
				}
			}
			mainPanel.gameObject.SetActive (false);
			setup = true;
		}
	}

	public void PlaceInHand(bool _handRight)
	{
		if (_handRight) {
			SwitchItems (buttons [0], rightHandButton);
		} else {
			SwitchItems (buttons [0], leftHandButton);
		}
	}

	public void GiveWeapon(WeaponScript weaponControl)
	{
		bool added = false;
		for(int i=0; i<buttons.Length; i++){
			BackpackButton b = buttons[i];
			// The added flag stops later empty slots from also receiving the weapon. If no slot is
			// empty, nothing is stored.
			if(b != null && b.weapon == null && !added){
				Weapon weapon = inventoryManager.GetWeaponFromId(weaponControl.weaponId);
				b.SetWeapon(weapon,weaponControl.killsLeft);
				added = true;
			}
		}
	}

	public void SwitchItems(BackpackButton fromButton, BackpackButton toButton)
	{
		// The target's values are saved first because the next SetWeapon overwrites them.
		// SetWeapon also deselects both buttons.
		Weapon to = toButton.weapon;
		int toKills = toButton.killsLeft;

		toButton.SetWeapon (fromButton.weapon,fromButton.killsLeft);
		fromButton.SetWeapon (to,toKills);
		selectedButton = null;
		DeselectAll ();
	}

	public void SelectedButton(BackpackButton button)
	{
		selectedButton = button;
	}

	public void DeselectAll()
	{
		leftHandButton.Deselect ();
		rightHandButton.Deselect ();
		foreach (BackpackButton b in buttons) {
			if (b != null) {
				b.Deselect ();
			}
		}
	}
}
