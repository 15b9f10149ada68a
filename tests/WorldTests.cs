/*
 * Checks the scenery and world switch in a running game by setting the distance and object
 * positions directly, then advancing frames. It covers scenery staying in range, the forest ground
 * replacing the city at distance 500 but not at 499, and pause freezing the ground's position and
 * texture scroll. It also covers Reset restoring the city, Spanish text after three zombie hits,
 * and translation returning the English phrase when it has no other.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void SceneryComesRoundAndTheNextWorldSlidesIn ()
	{
		using (Session s = Session.Run ()) {
			GameObject[] objs = s.Get<ScenoryObjectSpawner> ("ScenorySpawner").objects;
			objs [0].transform.position = new Vector3 (5, 0, 17.9f); // just gone past
			s.Game.distance = 500; // the forest's foot mark
			s.Do ("call PlayPanel SetRun true", "frames 600");
			// Every scenery object, including the one placed at 17.9, must still sit between -42
			// and 18 after 600 running frames.
			Assert.All (objs, o => Assert.InRange (o.transform.position.z, -42f, 18f));
			Assert.Null (Host.Find ("CityGround"));
			Assert.InRange (s.Get<Transform> ("ForestGround").position.z, -10f, -9.9f);
			Assert.True (s.Get<MeshRenderer> ("ForestGround").material.mainTextureOffset.y > 0);
		}
	}

	[Fact]
	public void WorldsWaitForTheFootMarkStopOnPauseAndReset ()
	{
		using (Session s = Session.Run ()) {
			s.Game.distance = 499;
			s.Do ("frames 5");
			Assert.Null (Host.Find ("ForestGround"));
			s.Game.distance = 500;
			s.Do ("frames 5", "call GameController SetPause true");
			Transform forest = s.Get<Transform> ("ForestGround");
			Material ground = s.Get<MeshRenderer> ("ForestGround").material;
			float z = forest.position.z, offset = ground.mainTextureOffset.y;
			s.Do ("frames 5");
			Assert.Equal (z, forest.position.z);
			Assert.Equal (offset, ground.mainTextureOffset.y);
			// After unpausing, Reset and one frame, the forest ground is gone and the city ground
			// is back at z 0 to one decimal place.
			s.Do ("call GameController SetPause false", "call GameController Reset", "frames 1");
			Assert.Null (Host.Find ("ForestGround"));
			Assert.Equal (0f, s.Get<Transform> ("CityGround").position.z, 1);
		}
	}

	[Fact]
	public void SpanishDeathPanelAndMessages ()
	{
		using (Session s = new Session ("es-ES")) {
			PlayerPrefs.SetInt ("tutorial_complete_3", 1);
			s.Do ("call MainMenu Zombies", "frames 2", "call GameController ItemRoll 1");
			s.Do ("hit Zombie(Clone) Player", "hit Zombie(Clone)#2 Player", "hit Zombie(Clone)#3 Player", "frames 1");
			string screen = Host.Screen ();
			Assert.Contains ("Un arma cayó más adelante", screen);
			Assert.Contains ("\"Te han comido\"", screen);
			Assert.Contains ("\"Eliminados:0\"", screen);
			Assert.Contains ("\"Evadidos:0\"", screen);
			Assert.Contains ("\"Distancia:0\"", screen);
			Assert.Contains ("\"Puntos:-300\"", screen);
		}
	}

	[Fact]
	public void TranslationFallsBackToTheEnglishPhrase ()
	{
		using (Session s = Session.Run ()) {
			LanguageController lc = s.Game.languageController;
			Assert.Equal ("Killed", lc.TranslateString ("Killed"));
			// Language index 2 gives Spanish once Set is called, as the next assertion shows.
			PlayerPrefs.SetInt ("pref_language", 2);
			lc.Set ();
			Assert.Equal ("Eliminados", lc.TranslateString ("Killed"));
			Assert.Equal ("Swipe down to chop", lc.TranslateString ("Swipe down to chop"));
		}
	}
}
