// Drives the start (example/) as a person types at it, and reads what the scene holds.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Sessions change process-wide state (console, PlayerPrefs, culture, the loaded scene), so tests
/// run one at a time and each Session must be disposed to give the console back.
/// </summary>
public class Session : IDisposable
{
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	// A fresh process as far as the game can tell: no saved settings, no finger down, the main menu loaded.
	public Session (string language = "en-US")
	{
		// Set before Host.Load, so the scene starts under this culture.
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo (language);
		PlayerPrefs.DeleteAll ();
		Input.acceleration = Vector3.zero;
		Application.quit = false;
		// Captured before loading, so anything written during load also shows in Out.
		Console.SetOut (output);
		Host.Load (0);
		// Guarantees no finger is down when the test starts.
		Do ("lift", "frames 1");
	}

	// Menu -> run (scene 1), with the tutorial already done unless asked for.
	public static Session Run (bool tutorialDone = true)
	{
		Session s = new Session ();
		if (tutorialDone) {
			// Set before the menu call, so the run starts with the tutorial already done.
			PlayerPrefs.SetInt ("tutorial_complete_3", 1);
		}
		s.Do ("call MainMenu Zombies", "frames 2");
		return s;
	}

	public void Do (params string[] lines)
	{
		foreach (string line in lines) {
			Host.Run (line);
		}
	}

	public string Out { get { return output.ToString (); } }

	public T Get<T> (string name) where T : Component
	{
		GameObject go = Host.Find (name);
		// Fails with the name here rather than with a null reference in GetComponent.
		Assert.True (go != null, "no active object " + name);
		return go.GetComponent<T> ();
	}

	public GameController Game { get { return GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> (); } }

	public Player Player { get { return Game.player; } }

	public void Dispose ()
	{
		Console.SetOut (console);
	}
}
