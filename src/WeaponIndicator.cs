/*
 * Shows the given weapon's icon, loaded from Resources by its SpriteIcon path, or clears the
 * override sprite when given null.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponIndicator : MonoBehaviour {

	public Image image;

	public void SetWeapon (WeaponScript w)
	{
		if (w != null) {
			image.overrideSprite = Resources.Load<Sprite> (w.weapon.SpriteIcon);
		} else {
			image.overrideSprite = null;
		}
	}
}
