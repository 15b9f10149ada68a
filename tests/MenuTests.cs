/*
 * Checks the main-menu scene, which a new Session opens without starting a run: the analytics it
 * sends, the sound button it remembers across reloads, the buttons that start the run or the
 * training or quit, and the way back from a game. Scene changes take effect only after a frame.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuOpensWithTheRememberedSoundButton ()
	{
		using (Session s = new Session ()) {
			Assert.Contains ("[analytics] session start", s.Out);
			Assert.Contains ("[analytics] screen Main Menu", s.Out);
			Assert.Contains ("SoundOffButton", Host.Screen ());
			Assert.DoesNotContain ("SoundOnButton", Host.Screen ());
		}
	}

	[Fact]
	public void MenuSoundOffIsRemembered ()
	{
		using (Session s = new Session ()) {
			// Going to training and back reloads the menu, so the sound setting is read again from
			// storage.
			string[] reload = { "call MainMenu Training", "frames 1", "call GameController MainMenu", "frames 2" };
			s.Do ("call MainMenu SetMusicOn false");
			Assert.DoesNotContain ("SoundOffButton", Host.Screen ());
			// Sound off sets both menu sources to volume 0.
			Assert.Equal (0, s.Get<AudioSource> ("MenuMusic").volume);
			Assert.Equal (0, s.Get<AudioSource> ("MenuGroans").volume);
			s.Do (reload);
			Assert.Contains ("SoundOnButton", Host.Screen ());
			Assert.DoesNotContain ("SoundOffButton", Host.Screen ());
			Assert.Equal (0, s.Get<AudioSource> ("MenuGroans").volume);
			s.Do ("call MainMenu SetMusicOn true");
			s.Do (reload);
			Assert.DoesNotContain ("SoundOnButton", Host.Screen ());
			Assert.Equal (1, s.Get<AudioSource> ("MenuMusic").volume);
		}
	}

	[Fact]
	public void MenuStartsTheRunTheTrainingOrQuits ()
	{
		using (Session s = new Session ()) {
			s.Do ("call MainMenu Zombies");
			AudioSource music = s.Get<AudioSource> ("MenuMusic");
			Assert.Equal ("bark", music.lastOneShot.name);
			Assert.False (music.isPlaying);
			Assert.Contains ("Loading \"Loading...\"", Host.Screen ());
			// Before the frame only the level to load is set; one frame later the game scene
			// exists.
			Assert.Equal (1, Application.levelToLoad);
			s.Do ("frames 1");
			Assert.NotNull (Host.Find ("GameController"));
		}
		using (Session s = new Session ()) {
			s.Do ("call MainMenu Training");
			Assert.Contains ("[analytics] event Main Menu/Play/Tutorial/1", s.Out);
			Assert.Equal (2, Application.levelToLoad);
			s.Do ("frames 1");
			Assert.NotNull (Host.Find ("GameController"));
		}
		using (Session s = new Session ()) {
			// Quit makes Host.Run return false, the value that ends Program's input loop.
			Assert.False (Host.Run ("call MainMenu Quit"));
			Assert.Contains ("[analytics] session stop", s.Out);
		}
	}

	[Fact]
	public void GameMainMenuLoadsTheMenuAfterTheFrame ()
	{
		using (Session s = Session.Run ()) {
			// The game controller is still there until one frame passes, and then the menu
			// replaces it.
			s.Do ("call GameController MainMenu");
			Assert.NotNull (Host.Find ("GameController"));
			s.Do ("frames 1");
			Assert.Null (Host.Find ("GameController"));
			Assert.NotNull (Host.Find ("MainMenu"));
		}
	}
}
