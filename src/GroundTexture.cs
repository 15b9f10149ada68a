/*
 * Scrolls this renderer's texture with the game's x and z speed so the ground appears to move,
 * except while the game is paused or after SetEnable(false).
 */
using UnityEngine;

public class GroundTexture : MonoBehaviour {
	public GameController game;
	public float effect = 0.1f;
	Vector2 offset = new Vector2 (0, 0);

	bool enabled = true;

	void Awake ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if (!game._pause && enabled) {
			offset += new Vector2 (game.speed.x, game.speed.z) * effect * Time.deltaTime;

			// Wraps into 0..1 with one step, which is enough while a frame moves less than a full
			// tile: 0.98 + 0.05 = 1.03 becomes 0.03.
			if (offset.y > 1) {
				offset.y -= 1;
			}
			if (offset.y < 0) {
				offset.y += 1;
			}
			if (offset.x > 1) {
				offset.x -= 1;
			}
			if (offset.x < 0) {
				offset.x += 1;
			}
			GetComponent<Renderer> ().material.mainTextureOffset = offset;
		}
	}

	public void SetEnable (bool b)
	{
		enabled = b;
	}
}
