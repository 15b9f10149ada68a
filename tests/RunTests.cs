/*
 * Checks a run in the game scene: the first start with the tutorial and default settings, settings
 * that change audio sources and are read back on the next start, distance and best distance,
 * difficulty steps by distance, steering by tilt or by buttons, the side bounds, pause, on-screen
 * messages and the music. Session.Run(false) shows the tutorial, and Session.Run() opens the run
 * without it. Some tests set GameController fields directly so that a threshold is crossed within
 * a few frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
	static float Volume (Session s, string name)
	{
		return s.Get<AudioSource> (name).volume;
	}

	[Fact]
	public void GameStartsWithTheTutorialAndDefaultsThenTheRun ()
	{
		using (Session s = Session.Run (false)) {
			Assert.Contains ("[analytics] screen Tutorial", s.Out);
			Assert.NotNull (Host.Find ("Tutorial"));
			Assert.Null (Host.Find ("ZombieSpawner"));
			Assert.Equal (1, s.Game.turnSensativity);
			// The defaults are music 0.4, voice 1 and footsteps 0.01.
			Assert.Equal (0.4f, Volume (s, "GameMusic"), 3);
			Assert.Equal (1, Volume (s, "Voice"));
			Assert.Equal (0.01f, Volume (s, "Footsteps"), 3);
			Assert.True (s.Get<Toggle> ("UseTilt").isOn);
			string screen = Host.Screen ();
			Assert.Contains ("TopDownButton", screen);
			Assert.Contains ("SoundOffButton", screen);
			Assert.DoesNotContain ("TurnLeftButton", screen);
			Assert.NotNull (Host.Find ("SwipePlaneFirst"));
		}
		using (Session s = Session.Run ()) {
			Assert.Contains ("[analytics] screen Zombie Running", s.Out);
			Assert.Null (Host.Find ("Tutorial"));
			Assert.True (s.Get<AudioSource> ("GameMusic").isPlaying);
			// The sixth spawned zombie plays at about 0.2.
			Assert.Equal (0.2f, Volume (s, "Zombie(Clone)#6"), 2);
		}
	}

	[Fact]
	public void SettingsChangeTheirSourcesAndAreReadBackOnTheNextStart ()
	{
		using (Session s = Session.Run ()) {
			foreach (string set in new[] { "MusicVolume", "ZombieVolume", "PlayerVolume", "EffectsVolume" }) {
				s.Do ("call GameController Set" + set + " 0.5");
			}
			s.Do ("call GameController SetTurnSensativity 2", "call GameController SetUseAccel false", "call GameController SetViewFirst false");
			// With the four settings at 0.5 the sources read 0.2, 0.225, 0.5 and 0.05; music is
			// half its default of 0.4.
			Assert.Equal (0.2f, Volume (s, "GameMusic"), 3);
			Assert.Equal (0.225f, Volume (s, "Zombie(Clone)"), 3);
			Assert.Equal (0.5f, Volume (s, "Voice"), 3);
			Assert.Equal (0.05f, Volume (s, "Footsteps"), 3);
			// Master sound off sets music to 0 and mutes the zombies.
			s.Do ("call GameController SetMasterSoundsOn false");
			Assert.Equal (0, Volume (s, "GameMusic"));
			Assert.True (s.Get<AudioSource> ("Zombie(Clone)").mute);
			// Leaving for the menu and starting again reads every setting back.
			s.Do ("call GameController MainMenu", "frames 1", "call MainMenu Zombies", "frames 2");
			Assert.Equal (2, s.Game.turnSensativity);
			Assert.Equal (2, s.Get<Slider> ("TurnSensitivity").value);
			Assert.False (s.Get<Toggle> ("UseTilt").isOn);
			string screen = Host.Screen ();
			Assert.Contains ("TurnLeftButton", screen);
			Assert.Contains ("FirstPersonButton", screen);
			Assert.Contains ("SoundOnButton", screen);
			Assert.NotNull (Host.Find ("SwipePlaneTop"));
			// Master off is kept: music is 0 and voice and zombies are muted, yet the stored
			// volumes are unchanged.
			Assert.Equal (0, Volume (s, "GameMusic"));
			Assert.True (s.Get<AudioSource> ("Voice").mute);
			Assert.True (s.Get<AudioSource> ("Zombie(Clone)").mute);
			Assert.Equal (0.5f, Volume (s, "Voice"), 3);
			Assert.Equal (0.05f, Volume (s, "Footsteps"), 3);
			Assert.Equal (0.225f, Volume (s, "Zombie(Clone)"), 3);
			Assert.Equal (0.5f, s.Get<Slider> ("ZombieVolume").value);
			// Master on gives music its 0.2 again.
			s.Do ("call GameController SetMasterSoundsOn true");
			Assert.Equal (0.2f, Volume (s, "GameMusic"), 3);
		}
	}

	[Fact]
	public void RunningGrowsTheDistanceAndTheBestFollowsPastTheOldBest ()
	{
		using (Session s = new Session ()) {
			// Marking the tutorial done and setting a best of 3 before starting skips the tutorial
			// and shows 3 Ft as the best.
			PlayerPrefs.SetInt ("tutorial_complete_3", 1);
			PlayerPrefs.SetFloat ("best_distance_1", 3);
			s.Do ("call MainMenu Zombies", "frames 50");
			Assert.Equal ("2Ft", s.Get<Text> ("Distance").text);
			Assert.Equal ("3Ft", s.Get<Text> ("DistanceBest").text);
			s.Do ("frames 130");
			// After 180 frames the distance is 6 Ft and has passed the old best, so the best
			// follows it.
			Assert.Equal ("6Ft", s.Get<Text> ("Distance").text);
			Assert.Equal ("6Ft", s.Get<Text> ("DistanceBest").text);
		}
	}

	[Fact]
	public void Every200FtOneMoreFasterZombieAndEvery100FtFewerCharges ()
	{
		using (Session s = Session.Run ()) {
			GameController g = s.Game;
			// Putting both distances just below their steps makes the next frames cross 200 and
			// 100 Ft.
			g.spawnDistance = 199.99f;
			g.chargeChangeDistance = 99.99f;
			s.Do ("frames 2");
			// Crossing 200 Ft adds a seventh zombie and raises the speed range to 2.2 to 3.2;
			// crossing 100 Ft sets the charge chance to 9.
			Assert.NotNull (Host.Find ("Zombie(Clone)#7"));
			Assert.Equal (2.2f, g.zombieSpeedMin, 3);
			Assert.Equal (3.2f, g.zombieSpeedMax, 3);
			Assert.Equal (9, g.chargeChance);
			g.chargeChance = 0;
			g.chargeChangeDistance = 99.99f;
			g.kills = 3;
			s.Do ("frames 1");
			// At 0 the charge chance goes no lower, and with spawnDistance not reset no eighth
			// zombie comes.
			Assert.Equal (0, g.chargeChance);
			Assert.Null (Host.Find ("Zombie(Clone)#8"));
			// Setting kills to 3 shows 3 as the best kills.
			Assert.Equal ("3", s.Get<Text> ("KillsBest").text);
		}
	}

	[Fact]
	public void TiltOrTurnButtonsSteerAndTheViewSwitches ()
	{
		using (Session s = Session.Run ()) {
			Transform player = s.Player.transform;
			// Tilting right turns the player towards +x; the player's x goes negative while the
			// ground's goes positive.
			s.Do ("tilt 1", "frames 50");
			Assert.True (player.forward.x > 0.3f);
			Assert.True (player.position.x < 0);
			Assert.True (s.Get<Transform> ("Ground").position.x > 0);
			// With tilt turned off, a tilt of -1 does not change the facing.
			s.Do ("call GameController SetUseAccel false", "tilt -1", "frames 50");
			Assert.True (player.forward.x > 0.3f);
			// The turn-left button turns the player towards -x within 80 frames.
			s.Do ("call GameController SetTurnLeft true", "frames 80");
			Assert.True (player.forward.x < -0.3f);
			Assert.NotNull (Host.Find ("TurnLeftButton"));
			// Top view moves the camera to topViewTransform and swaps the swipe plane and the view
			// button.
			s.Do ("call GameController SetViewFirst false", "frames 1");
			Assert.Equal (s.Game.topViewTransform.transform.position, s.Get<Transform> ("MainCamera").position);
			Assert.NotNull (Host.Find ("SwipePlaneTop"));
			Assert.Null (Host.Find ("SwipePlaneFirst"));
			Assert.NotNull (Host.Find ("FirstPersonButton"));
			Assert.Null (Host.Find ("TopDownButton"));
		}
	}

	[Fact]
	public void PlayerStopsAtTheBoundsAndTopViewRecentres ()
	{
		using (Session s = Session.Run ()) {
			Transform player = s.Player.transform;
			Transform ground = s.Get<Transform> ("Ground");
			s.Do ("call GameController SetViewFirst false", "tilt 1", "frames 30");
			Assert.True (player.forward.x > 0.3f);
			// A tilt of 0.05 brings the facing back to straight ahead within 100 frames.
			s.Do ("tilt 0.05", "frames 100");
			Assert.Equal (0, player.forward.x, 2);
			player.position = new Vector3 (2.9f, 0, 0);
			// Starting at 2.9, the player stops at exactly x 3, and later at -3 from the other
			// side.
			s.Do ("tilt -1", "frames 100");
			Assert.Equal (3, player.position.x);
			float x = ground.position.x;
			s.Do ("frames 50");
			// In top view the ground's x stays within 0.1 over 50 frames.
			Assert.Equal (x, ground.position.x, 1);
			player.position = new Vector3 (-2.9f, 0, 0);
			s.Do ("tilt 1", "frames 150");
			Assert.Equal (-3, player.position.x);
		}
	}

	[Fact]
	public void PauseStopsTheRunAndResumeGoesOn ()
	{
		using (Session s = Session.Run ()) {
			// The world and the screen are saved one frame after the pause; 50 paused frames leave
			// both unchanged and the speed at zero.
			s.Do ("call PlayPanel SetRun true", "frames 20", "call GameController SetPause true", "frames 1");
			string world = Host.World ();
			string screen = Host.Screen ();
			s.Do ("frames 50");
			Assert.Equal (Vector3.zero, s.Game.speed);
			Assert.Equal (world, Host.World ());
			Assert.Equal (screen, Host.Screen ());
			s.Do ("call GameController SetPause false", "frames 50");
			Assert.NotEqual (world, Host.World ());
			Assert.NotEqual (screen, Host.Screen ());
		}
	}

	[Fact]
	public void MessagesShiftUpFadeOutAndHide ()
	{
		using (Session s = Session.Run ()) {
			// Eleven messages: after 100 frames the first has moved out, m1 to m10 remain, and the
			// alpha is at 0.5.
			for (int i = 0; i < 11; i++) {
				s.Do ("call GameController DebugMsg m" + i);
			}
			s.Do ("frames 100");
			Text txt = s.Get<Text> ("Messages");
			Assert.StartsWith ("m1\n", txt.text);
			Assert.EndsWith ("m9\nm10\n", txt.text);
			Assert.Equal (0.5f, txt.color.a, 2);
			// 110 more frames hide the panel; a new message clears the old lines and shows at full
			// alpha.
			s.Do ("frames 110");
			Assert.Null (Host.Find ("Messages"));
			s.Do ("call GameController DebugMsg new", "frames 1");
			Assert.DoesNotContain ("m10", txt.text);
			Assert.EndsWith ("new\n", txt.text);
			Assert.True (txt.color.a > 0.99f);
		}
	}

	[Fact]
	public void MusicLoopsOnSuspenseWhichRisesAndFalls ()
	{
		using (Session s = Session.Run ()) {
			AudioSource music = s.Get<AudioSource> ("GameMusic");
			Assert.Equal ("intro", music.clip.name);
			// Waits up to 1500 frames for suspense; 10 frames after it starts, the intro gives way
			// to its loop.
			for (int i = 0; i < 1500 && !s.Game._suspense; i++) {
				s.Do ("frames 1");
			}
			s.Do ("frames 10");
			Assert.Equal ("intro_loop", music.clip.name);
			AudioSource suspense = s.Get<AudioSource> ("SuspenseMusic");
			Assert.True (suspense.isPlaying);
			float risen = suspense.volume;
			Assert.True (risen > 0.2f);
			// A bomb ends the suspense, and within 50 frames the suspense music falls below half
			// its risen volume.
			s.Do ("call GameController Bomb", "frames 50");
			Assert.True (suspense.volume < risen / 2);
		}
	}

	[Fact]
	public void MusicLoopsAfter32SecondsWithoutSuspense ()
	{
		using (Session s = Session.Run ()) {
			// no live zombie, none comes back while paused; the flag is the spawner's from the last frame
			s.Do ("call GameController Bomb", "call GameController SetPause true");
			s.Game._suspense = false;
			// The switch to intro_loop comes between 1590 and 1610 frames; suspense music plays
			// but at volume 0.
			s.Do ("frames 1590");
			AudioSource music = s.Get<AudioSource> ("GameMusic");
			Assert.Equal ("intro", music.clip.name);
			s.Do ("frames 20");
			Assert.Equal ("intro_loop", music.clip.name);
			Assert.True (music.loop);
			Assert.True (s.Get<AudioSource> ("SuspenseMusic").isPlaying);
			Assert.Equal (0, Volume (s, "SuspenseMusic"), 2);
		}
	}
}
