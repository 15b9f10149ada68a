/*
 * Steers the player and drives the camera. A steering value in 0..1 picks a yaw between turnLeft
 * and turnRight, and the player turns toward it, drifts sideways against the game speed and is
 * clamped between two bound transforms. Move is the input entry point, and the inspect or down
 * state blocks steering. In first person the camera follows an anchor smoothly; in top view it
 * snaps to a sky anchor.
 */
using UnityEngine;

public class HeadTracking : MonoBehaviour
{
	public Transform copyTransform;
	public Transform copyTransformSky;

	public Transform boundsHigh;
	public Transform boundsLow;

	public Camera cam;

	public bool _firstPerson;
	bool _inspecting;
	bool _down;

	public GameObject swipePlaneTop;
	public GameObject swipePlaneFirst;

	public Vector3 rotateFirst = new Vector3 (0, 90, 0);

	float camTrackPosSpeed = 3;
	float camTrackRotSpeed = 3;

	public Player player;

	public Vector3 turnLeft = new Vector3 (0, -45, 0);
	public Vector3 turnRight = new Vector3 (0, 45, 0);

	/// <summary>
	/// A value of 0.5 means straight ahead: 0 gives turnLeft (-45 degrees) and 1 gives turnRight
	/// (45 degrees).
	/// </summary>
	float rotationFloat = 0.5f;

	Vector3 eulerAngle = new Vector3 (0, 0, 0);

	public bool dead;
	/// <summary>
	/// Ignored while the player is down, dead or inspecting. The result is clamped to 0..1; for
	/// example, a tilt of 0.5 at sensitivity 1 adds 0.0125 per frame.
	/// </summary>
	public void Move (float f)
	{
		if (!player._down && player._alive && !_inspecting && !_down ) {
		
			rotationFloat	 += f;

			if (rotationFloat < 0) {
				rotationFloat = 0;
			}
			if (rotationFloat > 1) {
				rotationFloat = 1;
			}
		}
	}
	public void SetViewFirst (bool v)
	{
		_firstPerson = v;
		swipePlaneFirst.SetActive (v);
		swipePlaneTop.SetActive (!v);
		if (v) {
			cam.fieldOfView = 80;
		} else {
			cam.fieldOfView = 20;
		}
	}

	public void SetDown (bool b)
	{
		_down = b;
		if (b) {
			camTrackPosSpeed = 9;
			camTrackRotSpeed = 9;
		} else {
			camTrackPosSpeed = 6;
			camTrackRotSpeed = 6;
		}
	}
	public void SetInspect (bool set)
	{
		_inspecting = set;
		if (set) {
			camTrackPosSpeed = 0.5f;
			camTrackRotSpeed = 2;

		} else {
			camTrackPosSpeed = 6;
			camTrackRotSpeed = 6;
		}
	}

	void Update ()
	{
		if (player._alive && !_inspecting && !player._pause) {
			
			
			eulerAngle = Vector3.Lerp (turnLeft, turnRight, rotationFloat);
			
			//turning
			
			if (player.game._useAccel) {
				// Tilt within ±0.1 is a dead zone. In top view, with no turn button held, steering
				// then eases back to the centre at rate 5.
				if (Input.acceleration.x > 0.1f || Input.acceleration.x < -0.1f) {
					Move (Input.acceleration.x * 0.025f * player.game.turnSensativity);
				} else {
					if (!_firstPerson) {
						if (!player.game.inputHandler._turnLeft && !player.game.inputHandler._turnRight) {
							rotationFloat = Mathf.Lerp (rotationFloat, 0.5f, Time.deltaTime * 5);
						}
					}
				}
				
			}
			
			player.transform.rotation = Quaternion.Lerp (player.transform.rotation, Quaternion.Euler (eulerAngle), Time.deltaTime * 10);

			Vector3 newPos = player.transform.position + new Vector3 (-player.game.speed.x, 0, player.game.speed.y) * Time.deltaTime;

			newPos = LimitTrack (newPos);

			player.transform.position = newPos;

		}


		if (_firstPerson) {
			// First person follows the anchor at rate 16 and adds the rotateFirst offset to its
			// rotation; top view copies the sky anchor exactly each frame.
			cam.transform.position = Vector3.Lerp (cam.transform.position, copyTransform.position, Time.deltaTime * 16);
			cam.transform.rotation = Quaternion.Lerp (cam.transform.rotation, copyTransform.rotation * Quaternion.Euler (rotateFirst), Time.deltaTime * 16);
			
		} else {
			cam.transform.position = copyTransformSky.position;
			cam.transform.rotation = copyTransformSky.rotation;
		}
		
		
	}


	public void SetDead (bool b)
	{
		dead = b;
	}

	/// <summary>
	/// Crossing a bound pins the player to that bound's x, recentres steering and zeroes the game's
	/// sideways speed so the drift stops.
	/// </summary>
	Vector3 LimitTrack (Vector3 newPos)
	{
		if (newPos.x > boundsHigh.position.x) {
			rotationFloat = 0.5f;
			player.game.speed.x = 0;
			newPos = new Vector3 (boundsHigh.position.x, newPos.y, newPos.z);
		}
		if (newPos.x < boundsLow.position.x) {
			rotationFloat = 0.5f;
			player.game.speed.x = 0;
			newPos = new Vector3 (boundsLow.position.x, newPos.y, newPos.z);
		}

		return newPos;
	}
}
