/*
 * Acts as an obstacle trigger that trips a player once per SetFall, with the given power. Players
 * with _staminaUp pass through without using up the trip.
 */
using UnityEngine;

public class TripCollider : MonoBehaviour {
	private ObsticleSpawner spawner;
	private ObjectMover mover;
	public int power = 1;
	public bool _canTrip = true;

	void Awake()
	{
		mover = gameObject.GetComponent<ObjectMover> ();
	}

	public void SetFall(int fallPower)
	{
		power = fallPower;
		_canTrip = true;
	}

	void OnTriggerEnter(Collider other){
		// The Player may be on the collided object, a parent or a child, so each is tried in turn.
		if(_canTrip && other.tag != "SwipePlane"){
			Player p = other.gameObject.GetComponent<Player>();
			if(!p){
				p = other.gameObject.GetComponentInParent<Player>();
			}
			if(!p){
				p = other.gameObject.GetComponentInChildren<Player>();
			}
			if(p){
				if(!p._staminaUp){
					p.Trip(power);
					_canTrip = false;
				}
			}
		}
	}

	public void SetSpawner(ObsticleSpawner obsticleSpawner)
	{
		spawner = obsticleSpawner;
		if (spawner) {
			// mover is set in Awake, so this must run after Awake.
			mover.SetGame (spawner.game);
		}
	}
}
