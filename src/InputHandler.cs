/*
 * Turns held turn buttons and touches into player actions each frame. A finger that begins on the
 * left half of the screen is bound to the left arm, any other to the right, and it keeps that arm
 * until it lifts; touchStarts keeps each finger's starting screen position for drags.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputHandler : MonoBehaviour {

	public GameController game;
	public Camera cam;
	public float touchDepth = 1;

	public bool _turnLeft = false;
	public bool _turnRight = false;

	Dictionary<int, Arm> touchArms = new Dictionary<int, Arm> ();
	Dictionary<int, Vector3> touchStarts = new Dictionary<int, Vector3> ();

	public void SetTurnLeft (bool set)
	{
		_turnLeft = set;
	}

	public void SetTurnRight (bool set)
	{
		_turnRight = set;
	}

	void Update ()
	{
		if (_turnLeft) {
			// The turn is applied every frame: with sensitivity 2 the head moves by 0.05 per
			// frame.
			game.player.headTracking.Move (-0.025f * game.turnSensativity);
		}
		if (_turnRight) {
			game.player.headTracking.Move (0.025f * game.turnSensativity);
		}

		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			Vector3 world = cam.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, touchDepth));

			if (touch.phase == TouchPhase.Began) {
				// A finger that begins while inputs are suppressed is never recorded, so its later
				// moves and its lift are ignored.
				if (!game._suppressInputs) {
					Arm arm = game.player.rightArm;
					// Screen.width / 2 is integer division: on a screen 1080 wide, x below 540
					// picks the left arm.
					if (touch.position.x < Screen.width / 2) {
						arm = game.player.leftArm;
					}
					touchArms [touch.fingerId] = arm;
					touchStarts [touch.fingerId] = touch.position;
					arm.TouchPoint (world);
				}
			} else if (touchArms.ContainsKey (touch.fingerId)) {
				Arm arm = touchArms [touch.fingerId];
				if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
					if (!game._suppressInputs) {
						arm.DragPoint (world, (Vector3)touch.position, touchStarts [touch.fingerId]);
					}
				} else {
					// a finger that was down when inputs got suppressed still lets its arm go
					arm.LiftPoint (world);
					touchArms.Remove (touch.fingerId);
					touchStarts.Remove (touch.fingerId);
				}
			}
		}
	}
}
