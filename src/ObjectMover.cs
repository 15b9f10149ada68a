/*
 * Each physics step, while a game is set and neither paused nor fully stopped, moves this object
 * along x and z by ten times the game speed per second.
 */
using UnityEngine;

public class ObjectMover : MonoBehaviour {

	public GameController game;

	public void SetGame (GameController g)
	{
		game = g;
	}

	void FixedUpdate ()
	{
		if (game != null && !game._pause && !game._fullStop) {
			transform.position += new Vector3 (game.speed.x, 0, game.speed.z) * 10 * Time.deltaTime;
		}
	}
}
