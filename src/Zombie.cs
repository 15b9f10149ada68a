/*
 * Runs one zombie from FixedUpdate. It wanders, aims at the player within 8 units, may charge,
 * attacks within 0.4 units and bites through its trigger. It keeps the ragdoll bones kinematic
 * while alive and frees them when it dies. The spawner supplies the game, speed ranges, x borders
 * and relocation, so SetSpawner must run before the update logic. Reset restores the state so the
 * same object can be used again.
 */
using UnityEngine;

public class Zombie : MonoBehaviour {

	public Transform tracking;
	public Animator anim;
	private ObjectMover mover;
	private int direction;
	public float animSpeed;
	public bool _alive = true;
	public bool _walking = false;
	public bool _walkingAimed = false;
	public bool _charging = false;
	public bool _down = false;
	public bool _attack = false;
	public bool _feast = false;
	public bool _playing = true;
	public float turnPower = 3;
	public float turnSpeed = 2f;
	public float speed = .01f;
	public float speedRatio = 1;
	private float downtime = -1;
	/// <summary>
	/// Scales speed ranges: 1 is normal and 0.2 is frozen. Turning toward the player only happens
	/// at 1.
	/// </summary>
	private float freeze = 1;
	public float killTimeout;
	public float standTimeout;
	public ZombieSpawner spawner;
	public GameObject splatPrefab;
	public AudioSource audio;
	[SerializeField]
	public ZombieSoundManager soundManager;
	private bool _pause;

	public CharacterJoint[] characterJoints;
	public Rigidbody[] rigidBodies;
	public Rigidbody centerMass;
	public Rigidbody mainBody;

	public void SetFrozen(bool set){
		if(set){
			freeze = .2f;
		}else{
			freeze = 1;
		}

		// With a speed range of 2 to 3 while frozen, the ratio falls in 0.4 to 0.6, so it moves
		// 0.004 to 0.006 units per physics step.
		speedRatio = Random.Range (spawner.game.zombieSpeedMin * freeze, spawner.game.zombieSpeedMax * freeze);
		anim.speed = speedRatio;
		speed = .01f * speedRatio;
	}

	void Awake(){
		mover = this.gameObject.GetComponent<ObjectMover> ();
		audio = this.GetComponent<AudioSource> ();
		characterJoints = this.gameObject.GetComponentsInChildren<CharacterJoint> ();
		rigidBodies = this.gameObject.GetComponentsInChildren<Rigidbody> ();
		// Every child body except mainBody is locked, kinematic and without collisions so the
		// animator drives the pose; Bomb and KnockDown release them.
		foreach (Rigidbody r in rigidBodies) {
			if (r != mainBody) {
				r.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
				r.isKinematic = true;
				r.detectCollisions = false;
			}
		}
		soundManager.SetAudioSource (audio, spawner);
	}

	public void SetVolume(float v){
		soundManager.SetVolume (v);
	}
	public void SetPause(bool p){
		_pause = p;

	}
	public void SetCharge(bool set){

		if(set){
			soundManager.Play ("charge");
		}
		// Falls back to a range of 2 to 3 when no spawner is set.
		float low = 2;
		float high = 3;
		if(spawner != null){
			low = spawner.game.zombieSpeedMin;
			high = spawner.game.zombieSpeedMax;
		}
		speedRatio = Random.Range (low * freeze, high * freeze);
		anim.speed = speedRatio;
		speed = .01f * speedRatio;

		anim.SetBool ("charge", set);
		_charging = set;
	}

	public void Rest(){
		// For five seconds, standTimeout blocks wandering, new attacks, aiming and movement.
		standTimeout = 5f;
		anim.SetBool ("attack1", false);
		anim.SetBool ("attack2", false);
		anim.SetBool ("attack3", false);
		anim.SetBool ("charge", false);
		anim.SetBool ("walk", false);
		anim.SetBool ("walkAimed", false);
		_walking = false;
		_walkingAimed = false;
		_attack = false;
		_charging = false;
	}
	void FixedUpdate(){
		if(!_pause){
			if(killTimeout != 0){
				killTimeout -= Time.deltaTime;
				if(killTimeout < 0){
					killTimeout = 0;
				}
			}
			animSpeed = anim.speed;

			if(this.transform.position.z > 6){
				// Past z 6, the spawner takes the zombie back to place it again.
				spawner.Relocate (this);
			}
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Zombie|Attack_Standing01")){
				// When an attack clip is 95% done, the zombie goes back to rest unless it is
				// feasting, which keeps the feast pose.
				if(anim.GetCurrentAnimatorStateInfo (0).normalizedTime > .95f && !this._feast){
					Rest ();
				}
			}
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Zombie|Attack_Standing02")){
				if(anim.GetCurrentAnimatorStateInfo (0).normalizedTime > .95f && !this._feast){
					Rest ();
				}
			}
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Zombie|Attack_Kill")){
				if(anim.GetCurrentAnimatorStateInfo (0).normalizedTime > .95f && !this._feast){
					Rest ();
				}
			}
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Zombie|Attack_Kill.Miss")){
				anim.SetBool ("attack3", false);
			}
			if(spawner != null && !spawner.game._pause){
				float distance = (this.transform.position - spawner.game.player.transform.position).magnitude;
				// -1 means no downtime is running. After 1 second the fall flag is cleared; after
				// 2 seconds a zombie that is still alive stands up.
				if(downtime != -1){
					downtime += Time.deltaTime;
					if(downtime > 1){
						anim.SetBool ("fall", false);
					}
					if(downtime > 2){
						if(_alive){
							_down = false;
						}
						downtime = -1;
					}
				}
				if((_walkingAimed || _charging) && !_down && !_attack && !spawner.game.player._camo && freeze == 1){
					tracking.LookAt (spawner.game.player.transform.position);
					// Movement goes along -forward, so the look rotation is turned 180 degrees to
					// face the model at the player.
					tracking.Rotate (new Vector3 (0, 180, 0));
					transform.rotation = Quaternion.Slerp(transform.rotation, tracking.rotation, Time.deltaTime * turnSpeed);
				}else{
					if(standTimeout == 0){
						Meander ();
					}
				}
				if(distance < .4f && !spawner.game.player._camo && _alive && standTimeout == 0){
					if(!_attack){
						// The integer roll gives 1 to 3, which matches attack1 to attack3.
						int attackType = Random.Range (1, 4);
						if(attackType < 4) anim.SetBool ("attack" + attackType, true);
					}
					_attack = true;
					_walkingAimed = true;
					turnPower = .075f;
					speedRatio = Random.Range (spawner.game.zombieSpeedMin * freeze, spawner.game.zombieSpeedMax * freeze);

					anim.speed = speedRatio;
					speed = .01f * speedRatio;
				}else if(_charging){
					// Charging adds 2 to the ratio; for example, 2.5 gives 0.045 per step.
					speed = .01f * (speedRatio + 2f);
					turnPower = 1f;
				}
				else if(distance < 8 && !_charging && !spawner.game.player._camo && standTimeout == 0){
					// Charging starts only when this roll comes up 0.
					if(!_walkingAimed && !_charging && Random.Range(0, spawner.game.chargeChance) == 0) {
						SetCharge (true);
					}
					if(!_charging && !_walkingAimed && _alive){
						speedRatio = Random.Range (spawner.game.zombieSpeedMin * freeze, spawner.game.zombieSpeedMax * freeze);
						anim.speed = speedRatio;
						speed = .01f * speedRatio;
						soundManager.Play ("walkAimed");
						anim.SetBool ("walkAimed", true);
						turnPower = .05f;
					}

					_walkingAimed = true;
				}else{
					anim.SetBool ("attack1", false);
					anim.SetBool ("attack2", false);
					anim.SetBool ("attack3", false);
				}
				if(standTimeout > 0){
					standTimeout -= Time.deltaTime;
					if(standTimeout <= 0){
						standTimeout = 0;
					}
				}
				if(_alive){
					if(_walking || _walkingAimed || _charging){
						if(killTimeout == 0 && standTimeout == 0 && !_attack && !spawner.game.player._inspecting){
							// Steps backward along forward by speed, then clamps x between the
							// spawner's borders.
							Vector3 newpos = this.transform.position + this.transform.forward * -speed;
							if(newpos.x > spawner.borderHigh.position.x){
								newpos.x = spawner.borderHigh.position.x;
							}
							if(newpos.x < spawner.borderLow.position.x){
								newpos.x = spawner.borderLow.position.x;
							}
							transform.position = newpos;
						}
					}
				}
			}
		}
	}
	public void SetSpawner(ZombieSpawner zombieSpawner){
		spawner = zombieSpawner;
		mover.SetGame (zombieSpawner.game);
		soundManager.SetAudioSource (audio, spawner);
	}
	public void Reset(){
		anim.enabled = true;
		foreach (Rigidbody r in rigidBodies) {
			if (r != mainBody) {
				r.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
				r.isKinematic = true;
				r.detectCollisions = false;
			}
		}
		_alive = true;

		_walking = false;
		_walkingAimed = false;
		_playing = true;
		_down = false;
		_attack = false;
		_feast = false;
		anim.SetBool ("fall", false);
		anim.SetBool ("attack1", false);
		anim.SetBool ("attack2", false);
		anim.SetBool ("attack3", false);
		anim.SetBool ("walk", false);
		anim.SetBool ("walkAimed", false);
		anim.SetBool ("dead", false);
		anim.SetBool ("feast", false);
		soundManager.Reset ();
		// One reset in twenty starts the zombie charging; the others clear charging and pick a
		// fresh speed.
		if(Random.Range(0, 20) == 0){
			SetCharge (true);
		}else{
			SetCharge (false);
		}
		downtime = -1;
	}
	public void Bomb(){
		if(_alive){
			soundManager.Dead ();
			anim.enabled = false;
			foreach (Rigidbody r in rigidBodies) {
				if (r != mainBody) {
					r.detectCollisions = true;
					r.constraints = RigidbodyConstraints.None;
					r.isKinematic = false;
				}
			}
			// Unlike KnockDown, this adds 15 player points and does not count a kill.
			spawner.game.player.RewardPoints (15);
			downtime = -1;
			_down = true;
			_alive = false;
			this.centerMass.isKinematic = false;
			// Throws the body mostly upward, 900 to 1800, from a point just below and behind its
			// origin.
			Vector3 forceVector = new Vector3 (Random.Range (0f, 500f), Random.Range (900f, 1800f), Random.Range (0f, 500f));
			centerMass.AddForceAtPosition (forceVector, this.transform.position + new Vector3 (0, -.2f, .2f));
		}
	}
	public void KnockDown(Transform hitPart, Vector3 pos){
		// Kill count, perk roll and ragdoll release happen only on the first hit; later hits just
		// repeat the dead flags.
		if(_alive){
			spawner.game.PerkChance ();
			spawner.game.kills++;
			soundManager.Dead ();
			anim.enabled = false;
			foreach (Rigidbody r in rigidBodies) {
				if (r != mainBody) {
					r.detectCollisions = true;
					r.constraints = RigidbodyConstraints.None;
					r.isKinematic = false;
				}
			}
		}
		downtime = -1;
		Rest ();
		anim.SetBool ("dead", true);
		_down = true;
		_alive = false;
	}
	public void HeadShot(Transform hitPart, Vector3 pos){
		// The splat is parented to the hit part so it follows the ragdoll.
		GameObject splat = (GameObject)Instantiate (splatPrefab);
		splat.transform.position = pos;
		splat.transform.SetParent(hitPart);
		anim.SetBool ("fall", true);
		anim.SetBool ("dead", true);
		downtime = -1;
		_down = true;
		_alive = false;
		this.centerMass.isKinematic = false;
		// The force of 500 points from the contact point toward the hit part's origin.
		Vector3 forceDirection = (hitPart.position - pos).normalized * 500;
		centerMass.AddForceAtPosition (forceDirection, pos);
	}

	public void Bite(){
	}
	private void Meander(){
		if(_alive){
			// About once in a hundred steps it picks a new plan: walk one time in three, otherwise
			// stand still, then pick a turn direction of -1, 0 or 1.
			if(Random.Range(0, 100) == 0){
				if(Random.Range(0, 3) == 0){
					_walking = true;
					anim.SetBool ("walk", true);
					speedRatio = Random.Range (spawner.game.zombieSpeedMin * freeze, spawner.game.zombieSpeedMax * freeze);
					anim.speed = speedRatio;
					speed = .01f * speedRatio;
				}else{
					_walking = false;
					speed = 0;
					anim.SetBool ("walk", false);
				}
				direction = Random.Range (-1, 2);
				turnPower = Random.Range(.05f, .1f);
			}
			if(direction == 1){
				this.transform.Rotate (0, turnPower, 0);
			}
			if(direction == -1){
				this.transform.Rotate (0, -turnPower, 0);
			}
		}
	}
	void OnTriggerStay(Collider other) {
		if(_alive && !_down && killTimeout == 0){
		// While overlapping an obstacle, it is pushed 0.025 units per step away from the
		// obstacle's origin.
		if(other.tag != "SwipePlane" && other.tag.Contains("Obsticle")){
				Vector3 slide = this.transform.position - other.gameObject.transform.position;
				slide.Normalize ();
				transform.position += (slide * .025f);
		}
		}
	}
	void OnTriggerEnter(Collider other) {
		if(_alive && !_down && killTimeout == 0){
		if(other.tag != "SwipePlane" && other.tag != "Sensor"  && other.tag != "Weapon"){
			if(other.tag.Contains("Obsticle")){
				Vector3 slide = this.transform.position - other.gameObject.transform.position;
				slide.Normalize ();
				transform.position += (slide * .025f);
			}
				if(other.tag.Contains("Zombie")){
					// The zombie component is searched for on the collider, then its parents, then
					// its children.
					Zombie otherZombie = other.GetComponent<Zombie>();
					if(!otherZombie){
						otherZombie = other.gameObject.GetComponentInParent<Zombie>();

					}
					if(!otherZombie){
						otherZombie = other.gameObject.GetComponentInChildren<Zombie>();

					}
					if(otherZombie != null && otherZombie != this){
						Vector3 slide = this.transform.position - otherZombie.transform.position;
						slide.Normalize ();
						// Pushes this zombie away from the other by 2 units per second.
						transform.position += (slide * Time.deltaTime * 2f);
					}
				}else{
					Player player = other.GetComponent<Player>();
					if(!player){
						player = other.gameObject.GetComponentInParent<Player>();

					}
					if(!player){
						player = other.gameObject.GetComponentInChildren<Player>();

					}
					if(player != null && !player._invulnerable && !spawner.game.player._camo){
						soundManager.Play ("bite");
						player.Bitten (this);
						if(!_attack){
							int attackType = Random.Range (1, 4);
							if(attackType < 4) anim.SetBool ("attack" + attackType, true);
						}
						// A dead player leaves the zombie feasting; otherwise it rests for five
						// seconds.
						if(!player._alive){
							anim.SetBool ("feast", true);
						}
						else{
							Rest ();
						}

						// For one second the zombie ignores further trigger contacts and does not
						// move.
						killTimeout = 1f;
					}
				}
		}
		}
	}
	public void SetSound(bool set){
		soundManager.SetSound (set);
	}
}
