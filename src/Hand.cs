/*
 * Holds one weapon or a bare fist for an arm. SetWeapon swaps the spawned weapon model and keeps
 * the arm's carried weight in step. While _active, the hand's trigger knocks down zombies it
 * touches and rewards the player. SetArm must run before SetWeapon, which reads arm.
 */
using UnityEngine;

public class Hand : MonoBehaviour
{


	public Player player;
	public InventoryManager inventorymanager;
	public Transform weaponParent;

	public bool _holding = false;

	public WeaponScript weaponControl;
	public bool _right;

	public bool _active = false;

	public WeaponIndicator weaponIndicator;

	GameObject weaponObj;

	Arm arm;


	public void SetArm (Arm a)
	{
		arm = a;
	}

	public void Repair ()
	{
		if (weaponControl != null) {
			weaponControl.Repair ();
		}
	}

	public void RewardPoints (int i)
	{
		player.RewardPoints (i);
	}

	/// <summary>
	/// Any previous model is destroyed and its weight dropped first, so weight is not counted
	/// twice. ItemID -1 means an empty hand: nothing spawns and the arm is left alone. A null
	/// weapon rests the arm instead. Both cases clear the indicator.
	/// </summary>
	public void SetWeapon (Weapon weapon, BackpackButton b)
	{

		if (weaponObj != null) {
			if (weaponControl!=null)
			{
			arm.DropWeight (weaponControl.weapon.Weight);
			}
			Destroy (weaponObj);
			weaponControl = null;
		}


		if (weapon != null) {

			if (weapon.ItemID != -1) { //Not Hand

				_holding = true;

				weaponObj = (GameObject)Instantiate (inventorymanager.prefabObjects [weapon.ItemID]);

				weaponControl = weaponObj.GetComponent<WeaponScript> ();

				weaponObj.transform.rotation = weaponParent.rotation;
				weaponObj.transform.Rotate (arm.rotWeaponAdjust);

				weaponObj.transform.position = weaponParent.position;

				weaponObj.transform.SetParent (weaponParent);
				weaponControl.SetWeapon (weapon, b);
				weaponControl.SetHand (this);
				arm.AddWeight (weapon.Weight);
				if (weaponIndicator != null) {
					weaponIndicator.SetWeapon (weaponControl);
				}
			} else { //Hand, no gun

				_holding = false;
				if (weaponIndicator != null) {
					weaponIndicator.SetWeapon (null);
				}
				
			}
			
		} else { //no weapon

			arm.RestArm ();
			_holding = false;
			if (weaponIndicator != null) {
				weaponIndicator.SetWeapon (null);
			}
		}
		
	}

	void OnTriggerEnter (Collider other)
	{

		// Points are given only for hitting a zombie that is still up and alive; the knockdown
		// happens either way.
		if (player._alive && _active) {


			Zombie hit = other.gameObject.GetComponentInParent<Zombie> ();
			if ((other.tag.Contains ("Zombie")) && hit != null) {
				if (!hit._down && hit._alive) {
					player.RewardPoints (30);
				}
				hit.KnockDown (other.transform, other.ClosestPointOnBounds (transform.position));
			}

		}
		
	}

	public void RestHand ()
	{
		_active = false;
	}
}
