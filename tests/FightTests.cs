/*
 * Drives a game run through text commands on a Session and checks the fight rules: swipes set arm
 * animations, a short drag does each weapon's own move, swung weapons kill zombies and wear out,
 * bites and obstacles knock the player down, and sprinting uses up stamina. Each test opens a
 * Session with Session.Run and disposes it at the end of a using block. Time moves forward through
 * "frames" commands, so each assertion checks the state after an exact count of frames. Some tests
 * also set player or game fields directly between commands to force a case.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
	/// <summary>
	/// Presses at (x, y), lets one frame pass before dragging to (toX, toY), then runs 12 frames
	/// with the finger still down; it never lifts, so callers send "lift" themselves before the
	/// next swipe.
	/// </summary>
	static void Swipe (Session s, int x, int y, int toX, int toY)
	{
		s.Do ("touch " + x + " " + y, "frames 1", "drag " + toX + " " + toY, "frames 12");
	}

	// the right hand's slot takes weapon id, as a backpack switch does (tier 1 ones may be in the left hand too)
	static void Hold (Session s, int id, int kills = -100)
	{
		s.Player.backpack.rightHandButton.SetWeapon (s.Game.inventoryManager.GetWeaponFromId (id), kills);
	}

	[Fact]
	public void SwipesMoveTheArmsAndLiftRestsThem ()
	{
		using (Session s = Session.Run ()) {
			Animator a = s.Player.anim;
			// An upward drag on the right side: after 10 frames no arm bool is on yet but the
			// player walks, and the 11th frame turns on the right hammer and takes stamina below
			// 1.
			s.Do ("touch 1000 600", "frames 1", "drag 1000 300", "frames 10");
			Assert.Empty (a.TrueBools);
			Assert.True (s.Player._walking);
			s.Do ("frames 1");
			Assert.True (a.GetBool ("righthammer"));
			Assert.True (s.Player.playPanelControl.GetStamina () < 1);
			// Lifting the finger clears the arm's bool and also stops the walk that the drag
			// started.
			s.Do ("lift", "frames 1");
			Assert.False (a.GetBool ("righthammer"));
			Assert.False (s.Player._walking);
			Swipe (s, 1000, 400, 700, 400);
			Assert.True (a.GetBool ("rightswing"));
			s.Do ("lift", "frames 1");
			Assert.False (a.GetBool ("rightswing"));
			Swipe (s, 1000, 300, 1000, 600);
			// A downward swipe on the right turns on "rightupperswing" alone; this compares the
			// whole list of true bools, not a single bool.
			Assert.Equal (new[] { "rightupperswing" }, a.TrueBools);
			s.Do ("lift", "frames 1");
			// The same horizontal swipe, started at x 200 instead of 1000, drives the left arm's
			// swing.
			Swipe (s, 200, 400, 500, 400);
			Assert.True (a.GetBool ("leftswing"));
			s.Do ("lift", "frames 1");
			Assert.False (a.GetBool ("leftswing"));
		}
	}

	[Fact]
	public void AShortDragDoesTheWeaponsOwnMove ()
	{
		using (Session s = Session.Run ()) {
			Animator a = s.Player.anim;
			// Ids and moves pair by index: a two-pixel drag with id 0 pushes, 1 hammers, 3 stabs,
			// 2 swings and 4 aims.
			int[] ids = { 0, 1, 3, 2, 4 };
			string[] moves = { "rightpush", "righthammer", "rightstab", "rightswing", "rightaim" };
			for (int i = 0; i < ids.Length; i++) {
				Hold (s, ids [i]);
				Swipe (s, 1000, 400, 1002, 401);
				Assert.True (a.GetBool (moves [i]), moves [i]);
				s.Do ("lift", "frames 1");
			}
			// The lift that ends the last turn, the aim with id 4, leaves "rightfire" on and
			// "rightaim" off.
			Assert.True (a.GetBool ("rightfire"));
			Assert.False (a.GetBool ("rightaim"));
			// Weapon 6 stabs like id 3 but also turns on sprint; a later touch at x 200 leaves the
			// player not walking.
			Hold (s, 6);
			Swipe (s, 1000, 400, 1002, 401);
			Assert.True (a.GetBool ("rightstab"));
			Assert.True (s.Player.sprint);
			s.Do ("lift", "frames 1", "touch 200 400", "frames 1");
			Assert.False (s.Player._walking);
		}
	}

	[Fact]
	public void ASwungWeaponKillsAZombieAndWearsOutOfHandAndSlot ()
	{
		using (Session s = Session.Run ()) {
			Hold (s, 3);
			// A hit before any swipe kills nothing, so kills stay at 0.
			s.Do ("hit machete(Clone) Zombie(Clone)");
			Assert.Equal (0, s.Game.kills);
			Swipe (s, 1000, 600, 1000, 300);
			// While the upward swipe is still held, two hits put the first zombie down, giving 1
			// kill and 60 points.
			s.Do ("hit machete(Clone) Zombie(Clone)", "hit machete(Clone) Zombie(Clone)", "frames 1");
			Zombie z = s.Game.zombieSpawner.zombies [0];
			Assert.True (z._down && !z._alive);
			Assert.Equal (1, s.Game.kills);
			Assert.Equal (60, s.Game.totalPoints);
			// The machete has 14 kills left, so the slot's health bar is scaled to 14/15, about
			// 0.933.
			Assert.Equal (14, s.Player.rightArm.hand.weaponControl.killsLeft);
			Assert.Equal (14 / 15f, s.Player.backpack.rightHandButton.healthBar.localScale.x, 3);
			Assert.Contains ("Kills \"1\"", Host.Screen ());
			// A hit by the RightHand object kills the second zombie too, raising the points from
			// 60 to 90.
			s.Do ("hit RightHand Zombie(Clone)#2");
			Assert.Equal (90, s.Game.totalPoints);
			// With 1 kill left, the third kill spends the machete: the log names WeaponID_3_Spent,
			// and the hand, the slot and the scene all lose it.
			Hold (s, 3, 1);
			s.Do ("hit machete(Clone) Zombie(Clone)#3");
			Assert.Equal (3, s.Game.kills);
			Assert.Contains ("WeaponID_3_Spent", s.Out);
			Assert.Null (s.Player.rightArm.hand.weaponControl);
			Assert.Null (s.Player.backpack.rightHandButton.weapon);
			Assert.Null (Host.Find ("machete(Clone)"));
		}
	}

	[Fact]
	public void TheHordeAimsAtThePlayerAndTheEvadedComeRoundAgain ()
	{
		using (Session s = Session.Run ()) {
			s.Do ("call PlayPanel SetRun true");
			bool suspense = false;
			// Checks one frame at a time and ORs the flag, so suspense that is on for only a few
			// of the 600 frames still counts.
			for (int i = 0; i < 600; i++) {
				s.Do ("frames 1");
				suspense |= s.Game._suspense;
			}
			Assert.True (suspense);
			Assert.Matches ("playing (walkAimed|charge)", Host.World ());
			Assert.True (s.Game.evades > 0);
			// Every zombie ends at z 6 or less and is still active, so evaded zombies stay in play
			// instead of being dropped.
			Assert.All (s.Game.zombieSpawner.zombies, z => Assert.True (z.transform.position.z <= 6 && z.gameObject.activeSelf));
		}
	}

	[Fact]
	public void BittenToDeathShowsTheScoreAndTryAgainRunsAfresh ()
	{
		using (Session s = Session.Run ()) {
			// After 100 frames, one bite slows the player and shows a hit splat; bites from two
			// more zombies kill.
			s.Do ("frames 100", "hit Zombie(Clone) Player");
			Assert.True (s.Player._slowed);
			Assert.Contains ("HitSplat(Clone)", Host.Screen ());
			s.Do ("hit Zombie(Clone)#2 Player", "hit Zombie(Clone)#3 Player");
			Assert.False (s.Player._alive);
			Assert.Contains ("DeathDistance \"Distance:3\"", Host.Screen ());
			Assert.Contains ("DeathKills \"Killed:0\"", Host.Screen ());
			// The best distance is also stored in PlayerPrefs under "best_distance_1".
			Assert.Equal (s.Game.bestDistance, PlayerPrefs.GetFloat ("best_distance_1"));
			// 180 frames after death the interstitial ad is shown and the try-again button exists.
			s.Do ("frames 180");
			Assert.Contains ("[ads] show interstitial", s.Out);
			Assert.NotNull (Host.Find ("TryAgainButton"));
			s.Do ("call GameController Reset", "frames 1");
			Assert.True (s.Player._alive && s.Player.hits == 0);
			Assert.Null (Host.Find ("DeathPanel"));
			Assert.Null (Host.Find ("HitPanel"));
			Assert.Contains ("Distance \"0Ft\"", Host.Screen ());
		}
	}

	[Fact]
	public void OnlyUnprotectedBitesCountAndTheyHealWhenThePanelFades ()
	{
		using (Session s = Session.Run ()) {
			// Bites while invulnerable or camouflaged leave hits at 0.
			s.Player._invulnerable = true;
			s.Do ("hit Zombie(Clone) Player");
			s.Player._invulnerable = false;
			s.Player._camo = true;
			s.Do ("hit Zombie(Clone)#2 Player");
			s.Player._camo = false;
			Assert.Equal (0, s.Player.hits);
			// Two bites from the same zombie count once, so three bites from two zombies give 2
			// hits.
			s.Do ("hit Zombie(Clone) Player", "hit Zombie(Clone) Player", "hit Zombie(Clone)#2 Player");
			Assert.Equal (2, s.Player.hits);
			// After 175 frames the hit panel is gone and the hits have healed to 0, so two new
			// bites leave the player alive.
			s.Do ("frames 175");
			Assert.Equal (0, s.Player.hits);
			Assert.False (s.Player._slowed);
			Assert.Null (Host.Find ("HitPanel"));
			s.Do ("hit Zombie(Clone)#3 Player", "hit Zombie(Clone)#4 Player");
			Assert.True (s.Player._alive);
		}
	}

	[Fact]
	public void SprintRunsOutOfStaminaIntoATripAndJumpWaitsForLanding ()
	{
		using (Session s = Session.Run ()) {
			s.Do ("frames 50", "call PlayPanel SetRun true", "frames 50");
			// After 50 frames of sprint the forward speed is above 0.3.
			Assert.True (s.Game.speed.z > 0.3f);
			// 960 more frames use up the stamina: the "tired" clip plays, the player falls and
			// sprint is off.
			s.Do ("frames 960");
			Assert.Equal ("tired", s.Game.talkingSource.clip.name);
			Assert.True (s.Player._down);
			Assert.False (s.Player.sprint || s.Player.playPanelControl._sprinting);
			// 150 frames later the player is up and stamina is refilling.
			s.Do ("frames 150");
			Assert.False (s.Player._down);
			Assert.True (s.Player.playPanelControl.GetStamina () > 0);
			// Five frames into a jump another jump is refused while the speed stays above 0.17; 46
			// frames later the player can jump again.
			s.Do ("call PlayPanel JumpAttempt", "frames 5");
			Assert.False (s.Player._canJump);
			Assert.True (s.Game.speed.z > 0.17f);
			s.Do ("frames 46");
			Assert.True (s.Player._canJump);
		}
	}

	[Fact]
	public void AnObstacleTripsOnceUntilItComesRoundAgain ()
	{
		using (Session s = Session.Run ()) {
			// While _staminaUp is on, the obstacle does not trip the player.
			s.Player._staminaUp = true;
			s.Do ("hit Obstacle(Clone) Player");
			Assert.False (s.Player._down);
			s.Player._staminaUp = false;
			s.Do ("hit Obstacle(Clone) Player", "frames 1");
			Assert.True (s.Player._down && s.Player.anim.GetBool ("fall"));
			Assert.Equal (Vector3.zero, s.Game.speed);
			// 80 frames after the fall the player is up and moving, and the same obstacle does not
			// trip a second time.
			s.Do ("frames 80", "hit Obstacle(Clone) Player");
			Assert.False (s.Player._down);
			Assert.True (s.Game.speed.z > 0);
			TripCollider t = s.Get<TripCollider> ("Obstacle(Clone)");
			// Placing the obstacle at z 11 makes the next frame move it behind z -19, and after
			// that it trips the player again.
			t.transform.position = new Vector3 (0, 0, 11);
			s.Do ("frames 1", "hit Obstacle(Clone) Player");
			Assert.True (t.transform.position.z < -19);
			Assert.True (s.Player._down);
		}
	}
}
