/*
 * Holds the player's state flags and counters and passes changes on to the head tracking, animator
 * and UI panels. Jumps and falls are timed: JumpAttempt and Trip start countdowns that Update runs
 * down while unpaused, to re-enable jumping or to call GetUp. Bites add up until bitesToKill, when
 * the player dies and the game and death panel are told. Reset restores the state and panels for a
 * new run.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public GameController game;
	public Animator anim;
	public Arm leftArm;
	public Arm rightArm;
	public PerkPanel perkPanel;
	public BackpackInventory backpack;
	public PlayPanel playPanelControl;
	public PlayerSoundManager playerSoundManager;
	public HeadTracking headTracking;
	public HitPanel hitPanel;
	public DeathPanel deathPanel;

	public int hits = 0;
	public int bitesToKill = 3;

	public bool _alive = true;
	public bool _blocked = false;
	public bool _inspecting = false;
	public bool _down = false;
	public bool _slowed = false;
	public bool _walking = false;
	public bool _staminaUp = false;
	public bool sprint = false;
	public bool _invulnerable = false;
	public bool _camo = false;
	public bool _canJump = true;
	public bool _pause = false;

	public float airTime = 1.0f;
	public float downTimePerPower = 0.5f;

	bool _slowLeft;
	bool _slowRight;
	float jumpTime;
	float downTime;

	public void SetSlow (bool right, bool set)
	{
		if (right) {
			_slowRight = set;
		} else {
			_slowLeft = set;
		}
		// Walking holds while either side still asks for it, so clearing one side leaves it on if
		// the other is set.
		_walking = _slowLeft || _slowRight;
	}

	public void SetInspect (bool set)
	{
		_inspecting = set;
		headTracking.SetInspect (set);
	}

	public void SetPause (bool set)
	{
		_pause = set;
	}

	public void SetViewFirst (bool v)
	{
		headTracking.SetViewFirst (v);
	}

	public void RewardPoints (int i)
	{
		game.totalPoints += i;
	}

	public void SpendPoints (int i)
	{
		game.totalPoints -= i;
	}

	public void SetSprint (bool set)
	{
		sprint = set;
	}

	public void SetCharge (bool set)
	{
		playPanelControl.SetRun (set);
	}

	public void JumpAttempt ()
	{
		// A jump needs the previous air time to have run out and the player to be alive and
		// standing.
		if (_canJump && _alive && !_down) {
			game.Jump ();
			_canJump = false;
			jumpTime = airTime;
		}
	}

	public void Trip (int power)
	{
		if (_alive) {
			_down = true;
			// Down time scales with power, e.g. power 3 at the default 0.5 per power keeps the
			// player down for 1.5 s.
			downTime = downTimePerPower * power;
			headTracking.SetDown (true);
			anim.SetBool ("fall", true);
		}
	}

	void GetUp ()
	{
		_down = false;
		downTime = 0;
		headTracking.SetDown (false);
		anim.SetBool ("fall", false);
	}

	public void Bitten (Zombie zombie)
	{
		if (_alive) {
			hits++;
			hitPanel.gameObject.SetActive (true);
			hitPanel.Hit (zombie);

			// With the default of 3 the third bite kills, and later bites do nothing because
			// _alive is then false.
			if (hits >= bitesToKill) {
				_alive = false;
				headTracking.SetDead (true);
				game.Bitten ();
				deathPanel.gameObject.SetActive (true);
				// The distance is truncated for the panel, so 12.9 shows as 12.
				deathPanel.Dead (game.kills, game.evades, (int)game.distance, game.totalPoints);
			}
		}
	}

	public void Healthy ()
	{
		// Clears only the bite count; unlike Heal and Reset, it leaves the hit panel as it is.
		hits = 0;
	}

	public void Heal ()
	{
		if (hitPanel.gameObject.activeSelf) {
			hitPanel.Reset ();
		}
	}

	public void Repair ()
	{
		leftArm.hand.Repair ();
		rightArm.hand.Repair ();
	}

	void Update ()
	{
		// Pausing freezes both timers, so a paused jump or fall resumes with the time it had left.
		if (!_pause) {
			if (!_canJump) {
				jumpTime -= Time.deltaTime;
				if (jumpTime <= 0) {
					_canJump = true;
				}
			}

			if (_down) {
				downTime -= Time.deltaTime;
				if (downTime <= 0) {
					GetUp ();
				}
			}
		}
	}

	public void Reset ()
	{
		hits = 0;
		_alive = true;
		_blocked = false;
		_slowLeft = false;
		_slowRight = false;
		_slowed = false;
		_walking = false;
		_canJump = true;
		jumpTime = 0;
		// GetUp also clears the down timer and the fall animation, so a player who died mid-fall
		// stands again; the inspect, sprint, invulnerable, camo and pause flags are not touched
		// and carry over.
		GetUp ();
		headTracking.SetDead (false);

		deathPanel.Reset ();
		// The hit panel is reset only while it is showing, which Bitten turns on at the first
		// bite.
		if (hitPanel.gameObject.activeSelf) {
			hitPanel.Reset ();
		}

		playPanelControl.SetRun (false);
		playPanelControl.SetStamina (1);
	}
}
