/*
 * Shows an equipped weapon's icon on the left or right hand button.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryPanel : MonoBehaviour {
	public Player player;
	public Button leftHandButton;
	public Button rightHandButton;

	public void EquipWeapon(bool _setRight,Weapon inspectingWeapon)
	{
		Sprite newSprite = (Sprite)Resources.Load(inspectingWeapon.SpriteIcon, typeof(Sprite));
		// A failed load is only logged. The null sprite is still assigned, so the button shows its
		// own base image.
		if(newSprite == null){
			Debug.Log("Cannot load Sprite : " + inspectingWeapon.SpriteIcon);
		}
		if(_setRight){
			rightHandButton.image.overrideSprite = newSprite;
		}else{
			leftHandButton.image.overrideSprite = newSprite;
		}
	}
}
