/*
 * Plays the training tutorial through Session commands. It opens the tutorial from the menu,
 * checks the first step's text and moves Next then Prev. It then runs one scripted action per step
 * and checks that the step only advances after that action. Once every step has passed, it checks
 * that the finish button replaces Next, that finishing starts a run, and that choosing training
 * again opens no tutorial.
 */
using Xunit;

public class TutorialTests
{
	[Fact]
	public void EachStepWaitsForThePlayersActionAndFinishingStartsTheRun ()
	{
		using (Session s = new Session ()) {
			s.Do ("call MainMenu Training", "frames 2");
			TutorialController t = s.Get<TutorialController> ("Tutorial");
			Assert.Equal ("Tilt the phone to turn", s.Get<UnityEngine.UI.Text> ("Step0").text);
			s.Do ("call Tutorial Next");
			Assert.Equal (1, t.step);
			s.Do ("call Tutorial Prev");
			// Template for a one-finger swipe; act 2, for example, becomes touch 1000 400, then
			// drag 1001 400, then lift.
			string swipe = "touch 1000 {0};frames 1;drag {1} {2};frames 12;lift;frames 40";
			string[] acts = {
				"tilt 1;frames 30;tilt 0;frames 100",
				"call PlayPanel SetRun true;frames 20;call PlayPanel SetRun false;frames 40",
				string.Format (swipe, 400, 1001, 400),
				string.Format (swipe, 600, 1000, 300),
				string.Format (swipe, 400, 700, 400),
				string.Format (swipe, 300, 1000, 600),
				"call Tutorial Next",
				"frames 255",
				"call PlayPanel JumpAttempt;frames 2",
				"call GameController ShowFannyPack true;frames 2",
				"call GameController ShowFannyPack false;frames 2",
				"call GameController ShowBackpack true;frames 2",
			};
			// Each step first idles 40 frames, so a step that moves on without its action fails
			// the check.
			for (int i = 0; i < acts.Length; i++) {
				if (i != 7) { // step 7 moves on by itself after 5 s
					s.Do ("frames 40");
					Assert.Equal (i, t.step);
				}
				s.Do (acts [i].Split (';'));
				Assert.Equal (i + 1, t.step);
			}
			s.Do ("call GameController ShowBackpack false", "frames 2");
			Assert.NotNull (Host.Find ("FinishButton"));
			Assert.Null (Host.Find ("NextButton"));
			s.Do ("call GameController FinishTutorial", "frames 50");
			Assert.Null (Host.Find ("Tutorial"));
			Assert.True (s.Game.distance > 0);
			Assert.NotNull (Host.Find ("ZombieSpawner"));
			s.Do ("call GameController MainMenu", "frames 2", "call MainMenu Training", "frames 2");
			Assert.Null (Host.Find ("Tutorial"));
			Assert.False (s.Game._tutorial);
		}
	}
}
