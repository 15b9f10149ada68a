/*
 * Handles one backpack or hand slot, which holds a weapon and its remaining kills. Click either
 * swaps contents with the slot already picked in BackpackInventory or toggles this slot's
 * highlight. SetWeapon refreshes the icon and durability bar and pushes the weapon to the matching
 * arm for a hand slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackpackButton : MonoBehaviour {

	public Sprite selected;
	public Sprite notselected;
	public Image iconImage;
	public Text labelText;
	public Button button;
	public bool _selected;
	public BackpackInventory inventoryController;
	public Weapon weapon;
	public bool _handLeft;
	public bool _handRight;
	public RectTransform healthBar;
	public Image healthBarImg;
	public Color healthyColor;
	public Color brokenColor;
	/// <summary>
	/// -100 means no count was given, so SetWeapon takes the weapon's full DurabilityKills instead.
	/// </summary>
	public int killsLeft = -100;

	public void SetController(BackpackInventory backpackInventory)
	{
		inventoryController = backpackInventory;
	}

	public void SetWeapon(Weapon inItem, int _killsLeft)
	{
		killsLeft = _killsLeft;
		weapon = inItem;
		if(inItem != null){
			iconImage.overrideSprite = Resources.Load<Sprite>(weapon.SpriteIcon);
			// DurabilityKills of -1 means the weapon has no durability limit, so the bar is
			// hidden.
			if(weapon.DurabilityKills != -1){
				if(killsLeft == -100){
					killsLeft = weapon.DurabilityKills;
				}
				AdjustHealthBar();
			}else{
				healthBar.gameObject.SetActive(false);
			}
		}else{
			healthBar.gameObject.SetActive(false);
			iconImage.overrideSprite = Resources.Load<Sprite>("Assets/Textures/blankImg.png");
		}
		if(_handLeft){
			inventoryController.player.leftArm.SetWeapon(weapon,this);
		}
		if(_handRight){
			inventoryController.player.rightArm.SetWeapon(weapon,this);
		}
		Deselect();
	}

	public void AdjustHealthBar()
	{
		// This is the fraction of durability left. For example, 3 of 10 kills gives 0.3: the bar
		// is scaled to 30% width and its colour sits 30% of the way from broken to healthy.
		float health = (float)killsLeft / weapon.DurabilityKills;
		healthBarImg.gameObject.SetActive(true);
		healthBar.localScale = new Vector3(health, 1, 1);
		healthBarImg.color = Color.Lerp (brokenColor, healthyColor, health);
	}

	public void Deselect()
	{
		_selected = false;
		button.image.overrideSprite = notselected;
	}

	public void Select()
	{
		_selected = true;
		button.image.overrideSprite = selected;
		// An empty slot is highlighted but is not registered as a swap source.
		if(weapon != null){
			inventoryController.SelectedButton(this);
		}
	}

	public void Click()
	{
		if (inventoryController.selectedButton != null) {
			inventoryController.SwitchItems (inventoryController.selectedButton, this);
		} else {
			if (_selected) {
				Deselect ();
			} else {
				inventoryController.DeselectAll ();
				Select ();
			}
		}
	}
}
