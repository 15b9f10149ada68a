/*
 * Holds the index's weapons and perks and draws from them at random: RandomWeapon picks evenly
 * among the weapons of one tier, and RandomPerk among all perks.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemIndex
{
	public List<Weapon> Weapons = new List<Weapon> ();
	public List<Perk> Perks = new List<Perk> ();

	public Weapon RandomWeapon (int tier)
	{
		List<Weapon> ofTier = new List<Weapon> ();
		foreach (Weapon w in Weapons) {
			if (w.Tier == tier) {
				ofTier.Add (w);
			}
		}
		// Integer Random.Range excludes its upper bound, so with three weapons of the tier the
		// index is 0, 1 or 2.
		return ofTier [Random.Range (0, ofTier.Count)];
	}

	public Perk RandomPerk ()
	{
		return Perks [Random.Range (0, Perks.Count)];
	}
}
