/*
 * Steps through the worlds in array order as the distance grows. When the game's distance reaches
 * the next world's startAtFootMark, that world is started and marked as new scenery. Until
 * TransitionComplete is called, both the current and the coming world move each running physics
 * step by the game's x and z speed. TransitionComplete then retires the old world as used and
 * makes the coming one current. Reset returns to world 0, with all the others disabled and unused.
 */
using UnityEngine;

public class ScenoryManager : MonoBehaviour {

	public GameController game;
	public ScenoryWorld[] worlds;
	private int current = 0;
	private int coming = -1;

	void Awake ()
	{
		foreach (ScenoryWorld world in worlds) {
			world.SetManager (this);
		}
		Reset ();
	}

	public void Reset ()
	{
		worlds [0].SetDefault ();
		worlds [0].SetMoveTexture (true);
		for (int i = 1; i < worlds.Length; i++) {
			worlds [i].Disable ();
			worlds [i].SetMoveTexture (false);
			worlds [i].newScenory = false;
			worlds [i].used = false;
		}
		current = 0;
		coming = -1;
	}

	void FixedUpdate ()
	{
		if (!game._pause && !game._fullStop) {
			// coming is -1 while no transition is pending; only one runs at a time, and after the
			// last world no further one starts.
			if (coming == -1) {
				if (current + 1 < worlds.Length && worlds [current + 1].startAtFootMark <= game.distance) {
					coming = current + 1;
					worlds [coming].Initiate ();
					worlds [coming].newScenory = true;
					worlds [coming].SetMoveTexture (true);
				}
			} else {
				// With speed z 2 and Unity's default fixed step of 0.02 s, both worlds move by 2 ×
				// 10 × 0.02 = 0.4.
				Vector2 move = new Vector2 (game.speed.x, game.speed.z) * 10 * Time.deltaTime;
				worlds [current].Move (move);
				worlds [coming].Move (move);
			}
		}
	}

	public void TransitionComplete ()
	{
		worlds [current].Disable ();
		worlds [current].SetMoveTexture (false);
		worlds [current].used = true;
		worlds [coming].newScenory = false;
		current = coming;
		coming = -1;
	}
}
