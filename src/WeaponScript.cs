/*
 * Tracks a weapon's remaining kill durability. While its hand is active, it turns trigger hits on
 * zombies into knockdowns, points and lost durability, and copies the count onto its backpack
 * button until the weapon is spent.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {

	[SerializeField]
	public Weapon weapon;
	public int weaponId;
	public Hand hand;
	public bool sprintWeapon;
	private BackpackButton button;
	/// <summary>
	/// -100 means durability is not set yet; SetHand then replaces it with the weapon's full
	/// DurabilityKills.
	/// </summary>
	public int killsLeft = -100;
	public int tier = 1;
	public Vector3 rotationOffset = new Vector3 (0, 0, 0);
	public void SetWeapon(Weapon w, BackpackButton b){
		button = b;
		killsLeft = b.killsLeft;
	      weapon = w;
		tier = weapon.Tier;
		sprintWeapon = weapon.SprintWeapon;
	}
	public void Repair(){
		// Each call closes part of the gap to full durability and rounds up. For example, 2 toward
		// 10 with a factor of 0.2 gives 3.6, which becomes 4.
		killsLeft = Mathf.CeilToInt (Mathf.Lerp (killsLeft, weapon.DurabilityKills, Time.deltaTime * 10));
		button.killsLeft = killsLeft;
		button.AdjustHealthBar ();
	}
	void OnTriggerEnter(Collider other) {
		if(hand != null && hand._active){
		Zombie zombie = other.gameObject.GetComponentInParent<Zombie>();
		if(other.tag.Contains("Zombie")){
				// A hit on an already downed or dead zombie still uses KnockDown and HeadShot but
				// gives no points and costs no durability.
				if (zombie != null && killsLeft > 0) {
					if (!zombie._down && zombie._alive) {
						hand.RewardPoints (60);
						killsLeft--;
					}
					zombie.KnockDown (other.transform, other.ClosestPointOnBounds (this.transform.position));
					zombie.HeadShot (other.transform, other.ClosestPointOnBounds (this.transform.position));
					button.killsLeft = killsLeft;
					button.AdjustHealthBar ();
				}
				if (killsLeft <= 0) {
					WeaponSpent ();
				}
			}
		}
	}
	public void SetHand(Hand h){
		hand = h;
		if (killsLeft == -100) {
			killsLeft = weapon.DurabilityKills;
		}
	}

	public void WeaponSpent(){
		hand.player.game.googleAnalytics.LogEvent ("Zombie Run",  "World1", "WeaponID_" + weapon.ItemID + "_Spent", 1);
		button.SetWeapon (null, -1);
		hand.SetWeapon (null, button);
		this.gameObject.SetActive (false);
	}
}
