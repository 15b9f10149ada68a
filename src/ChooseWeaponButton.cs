/*
 * A button in a weapon-choice list: it shows a sprite and, when clicked, hands its stored weapon
 * to the ChooseWeaponPanel given through SetPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseWeaponButton : MonoBehaviour {

	public Button button;
	private ChooseWeaponPanel choosePanel;
	private Weapon weapon;

	public void SetImage(Sprite newSprite)
	{
		button.image.overrideSprite = newSprite;
	}

	public void SetPanel(ChooseWeaponPanel chooseWeaponPanel)
	{
		choosePanel = chooseWeaponPanel;
	}

	public void SetWeapon(Weapon weaponIn)
	{
		weapon = weaponIn;
	}

	public void ChooseItem()
	{
		choosePanel.SelectItem (weapon);
	}
}
