/*
 * Checks weapons and perks through game commands and direct calls: the tier-one weapons each hand
 * starts with, swaps between backpack slots and hands by clicks, perks won from kills and how
 * their effects end, item rolls that cost points and drop a choice of weapons, and the icons the
 * equip panel shows. Each test runs its own Session in a using block. Commands and direct field
 * settings, such as a perk's FadeRate or the perk drop chance, set up each case before it is
 * checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ItemTests
{
	[Fact]
	public void EachHandStartsWithATierOneWeapon ()
	{
		using (Session s = Session.Run ()) {
			foreach (Arm arm in new[] { s.Player.leftArm, s.Player.rightArm }) {
				Weapon w = arm.hand.weaponControl.weapon;
				// arm.rightArm picks the backpack hand slot on the same side as the arm.
				BackpackButton slot = arm.rightArm ? s.Player.backpack.rightHandButton : s.Player.backpack.leftHandButton;
				Assert.Equal (1, w.Tier);
				Assert.Equal (w.SpriteIcon, arm.hand.weaponIndicator.image.overrideSprite.name);
				Assert.Equal (w.SpriteIcon, slot.iconImage.overrideSprite.name);
				Assert.True (slot.healthBarImg.gameObject.activeSelf);
			}
		}
	}

	[Fact]
	public void BackpackSwapsASlotWithAHand ()
	{
		using (Session s = Session.Run ()) {
			Hand right = s.Player.rightArm.hand;
			Weapon old = right.weaponControl.weapon;
			// Rolls a tier-3 drop, picks it up by touching it, and takes the first weapon offered;
			// it goes into backpack slot 0.
			s.Do ("call GameController ItemRoll 3", "hit Player ItemDrop(Clone)", "call ChooseWeaponButton ChooseItem");
			Weapon picked = s.Player.backpack.buttons [0].weapon;
			s.Do ("call GameController ShowBackpack true");
			// An open backpack stops play: the player is inspecting, inputs are suppressed and the
			// play panel is hidden.
			Assert.True (s.Player._inspecting && s.Game._suppressInputs && !s.Game.playPanel.activeSelf);
			// Clicking the slot and then the right-hand slot swaps their weapons; closing the
			// backpack lifts the stop.
			s.Do ("call Slot(Clone) Click", "call RightHandSlot Click", "call GameController ShowBackpack false");
			Assert.Same (picked, right.weaponControl.weapon);
			Assert.Same (old, s.Player.backpack.buttons [0].weapon);
			Assert.Contains ("RightHandIndicator sprite=" + picked.SpriteIcon, Host.Screen ());
			Assert.False (s.Player._inspecting || s.Game._suppressInputs);
		}
	}

	[Fact]
	public void BackpackClicksSelectDeselectAndEmptyAHand ()
	{
		using (Session s = Session.Run ()) {
			BackpackInventory bp = s.Player.backpack;
			Hand left = s.Player.leftArm.hand;
			Weapon w = left.weaponControl.weapon;
			// With no hand selected, a click on a slot selects nothing.
			s.Do ("call GameController ShowBackpack true", "call Slot(Clone) Click");
			Assert.Null (bp.selectedButton);
			// A click on the left-hand slot selects it, and a second click deselects it.
			s.Do ("call LeftHandSlot Click");
			Assert.Same (bp.leftHandButton, bp.selectedButton);
			s.Do ("call LeftHandSlot Click");
			Assert.Null (bp.selectedButton);
			Assert.False (bp.leftHandButton._selected);
			// With nothing selected, a slot click leaves the hand's weapon in place.
			s.Do ("call Slot(Clone) Click");
			Assert.Same (w, left.weaponControl.weapon);
			// Selecting the left hand and then clicking the empty slot moves the weapon into the
			// slot; the hand is left with no weapon control, no indicator sprite and no health
			// bar.
			s.Do ("call LeftHandSlot Click", "call Slot(Clone) Click");
			Assert.Same (w, bp.buttons [0].weapon);
			Assert.Null (left.weaponControl);
			Assert.Null (left.weaponIndicator.image.overrideSprite);
			Assert.False (bp.leftHandButton.healthBarImg.gameObject.activeSelf);
			// A weapon with DurabilityKills -1 shows no health bar in its slot.
			bp.buttons [0].SetWeapon (new Weapon { SpriteIcon = w.SpriteIcon, DurabilityKills = -1 }, -100);
			Assert.False (bp.buttons [0].healthBarImg.gameObject.activeSelf);
		}
	}

	[Fact]
	public void AKillBringsAPerkThatWorksAndFades ()
	{
		using (Session s = Session.Run ()) {
			s.Do ("call GameController ShowFannyPack true");
			Assert.Contains ("EmptyText", Host.Screen ());
			// A chance of 1 makes the kill below drop a perk.
			s.Game.perkSpawner.chance = 1;
			s.Game.inventoryManager.itemIndex.Perks.ForEach (k => k.FadeRate = 1); // fade in 1 s
			// An upward swipe and a hit by the right hand kill a zombie, which fills the fanny
			// pack.
			s.Do ("touch 1000 300", "frames 1", "drag 1000 100", "frames 15", "hit RightHand Zombie(Clone)", "lift");
			s.Do ("call GameController ShowFannyPack true");
			Assert.DoesNotContain ("EmptyText", Host.Screen ());
			Perk perk = s.Player.perkPanel.perkButtons [0].perk;
			s.Do ("call PerkButton(Clone) UsePerk", "frames 1");
			Assert.Contains (perk.PerkName + "Perk sprite", Host.Screen ());
			// With FadeRate 1, the perk's sprite is gone 52 frames after it is used.
			s.Do ("frames 52");
			Assert.DoesNotContain (perk.PerkName + "Perk sprite", Host.Screen ());
		}
	}

	[Fact]
	public void PerkPanelHoldsSixAndEachPerkEndsWithItsPanel ()
	{
		using (Session s = Session.Run ()) {
			Player p = s.Player;
			List<Perk> perks = s.Game.inventoryManager.itemIndex.Perks;
			perks.ForEach (k => k.FadeRate = 1); // fade in 1 s
			// Gives every perk and then one repeat, yet the panel holds 6 buttons.
			perks.ForEach (p.perkPanel.GivePerk);
			p.perkPanel.GivePerk (perks [0]);
			Assert.Equal (6, p.perkPanel.perkButtons.Count);
			// Sets up damage for the perks to repair: the right weapon is at 1 kill, the left is
			// one below full, stamina is at 0.2, and one bite is taken.
			WeaponScript ws = p.rightArm.hand.weaponControl;
			ws.killsLeft = 1;
			WeaponScript left = p.leftArm.hand.weaponControl;
			left.killsLeft = left.weapon.DurabilityKills - 1;
			p.playPanelControl.SetStamina (0.2f);
			s.Do ("hit Zombie(Clone) Player");
			// Each use takes the first PerkButton(Clone), so five calls use five perks in panel
			// order.
			for (int i = 0; i < 5; i++) {
				s.Do ("call PerkButton(Clone) UsePerk");
			}
			s.Do ("frames 1", "hit Zombie(Clone)#2 Player");
			Assert.True (p._staminaUp && p._invulnerable && p._camo && s.Game._frozenEnemies);
			// The perks have refilled stamina, healed the bite, added kills to the right weapon
			// and filled the left one.
			Assert.Equal (1f, p.playPanelControl.GetStamina ());
			Assert.Equal (0, p.hits);
			Assert.True (ws.killsLeft > 1);
			Assert.Equal (left.weapon.DurabilityKills, left.killsLeft);
			// The sixth perk leaves no zombie alive.
			s.Do ("call PerkButton(Clone) UsePerk");
			Assert.DoesNotContain (s.Game.zombieSpawner.zombies, z => z._alive);
			// 52 frames later every effect is off and the fanny pack is empty.
			s.Do ("frames 52", "call GameController ShowFannyPack true");
			Assert.False (p._staminaUp || p._invulnerable || p._camo || s.Game._frozenEnemies);
			Assert.DoesNotContain ("Perk sprite", Host.Screen ());
			Assert.Contains ("EmptyText", Host.Screen ());
		}
	}

	[Fact]
	public void ItemRollSpendsPointsAndTheChoiceGoesToTheBackpack ()
	{
		using (Session s = Session.Run ()) {
			s.Do ("call GameController ItemRoll 2");
			// A tier-2 roll leaves the total points at -600.
			Assert.Equal (-600, s.Game.totalPoints);
			Assert.Contains ("A weapon dropped up ahead", Host.Screen ());
			ItemDrop drop = s.Get<ItemDrop> ("ItemDrop(Clone)");
			// The drop is placed ahead of the player, below z -20.
			Assert.True (drop.transform.position.z < -20);
			s.Do ("hit Player ItemDrop(Clone)");
			Assert.Null (Host.Find ("ItemDrop(Clone)"));
			// "#2" picks the second choose button, so slot 0 gets the second weapon the drop
			// offered.
			s.Do ("call ChooseWeaponButton#2 ChooseItem");
			Assert.Same (drop.weapons [1], s.Player.backpack.buttons [0].weapon);
			Assert.Null (Host.Find ("ChooseWeaponPanel"));
		}
	}

	[Fact]
	public void DropsOfferTheRolledTierAndFillTheFirstFreeSlot ()
	{
		using (Session s = Session.Run ()) {
			// RandomWeapon returns only the tier it is asked for, checked 20 times for each of
			// tiers 1 to 3.
			for (int tier = 1; tier <= 3; tier++) {
				for (int i = 0; i < 20; i++) {
					Assert.Equal (tier, s.Game.inventoryManager.itemIndex.RandomWeapon (tier).Tier);
				}
			}
			// A tier-3 pick and then a tier-1 pick fill slots 0 and 1 in that order; slot 2 stays
			// empty.
			s.Do ("call GameController ItemRoll 3", "hit Player ItemDrop(Clone)", "call ChooseWeaponButton#3 ChooseItem");
			s.Do ("call GameController ItemRoll 1", "hit Player ItemDrop(Clone)", "call ChooseWeaponButton ChooseItem");
			BackpackButton[] slots = s.Player.backpack.buttons;
			Assert.Equal (3, slots [0].weapon.Tier);
			Assert.Equal (1, slots [1].weapon.Tier);
			Assert.Null (slots [2].weapon);
		}
	}

	[Fact]
	public void EquipShowsTheIconOrLogsAMissingOne ()
	{
		using (Session s = Session.Run ()) {
			// EquipWeapon with true and id 3 puts the machete icon on the right-hand button.
			s.Do ("call GameController ShowBackpack true", "call InventoryHands EquipWeapon true 3");
			Assert.Contains ("RightHandButton sprite=Icons/machete", Host.Screen ());
			s.Get<InventoryPanel> ("InventoryHands").EquipWeapon (false, new Weapon { SpriteIcon = "Icons/none" });
			// An icon path with no sprite is logged as "Cannot load Sprite : Icons/none".
			Assert.Contains ("Cannot load Sprite : Icons/none", s.Out);
		}
	}
}
