/*
 * Owns the zombie pool. Reset creates startZombies only once, then places every zombie at a random
 * x between the borders and a z from -40 to -12, turned 180 degrees about y; AddZombie grows the
 * pool by one. The pause, freeze, volume and sound settings are both stored and pushed to every
 * zombie, so zombies created later start with the same settings. Each physics step sets the game's
 * suspense flag when any active, living zombie is walking aimed or charging.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieSpawner : MonoBehaviour {

	public GameController game;
	public Transform borderHigh;
	public Transform borderLow;
	public GameObject zombiePrefab;
	public int startZombies;
	public List<Zombie> zombies = new List<Zombie> ();

	private float volume = 1;
	private bool _soundOn = true;
	private bool _frozen = false;
	private bool _pause = false;

	public void Reset ()
	{
		if (zombies.Count == 0) {
			for (int i = 0; i < startZombies; i++) {
				Create ();
			}
		}
		foreach (Zombie zombie in zombies) {
			Place (zombie);
		}
	}

	public void Relocate (Zombie zombie)
	{
		// A zombie sent back for placement while still alive counts as evaded; dead ones are
		// recycled without credit.
		if (zombie._alive) {
			game.evades++;
		}
		Place (zombie);
	}

	public void AddZombie ()
	{
		Place (Create ());
	}

	public void Disable ()
	{
		foreach (Zombie zombie in zombies) {
			// Zombies are only hidden; Place shows them again.
			zombie.gameObject.SetActive (false);
		}
	}

	public void Bomb ()
	{
		foreach (Zombie zombie in zombies) {
			zombie.Bomb ();
		}
	}

	public void SetFrozen (bool set)
	{
		_frozen = set;
		foreach (Zombie zombie in zombies) {
			zombie.SetFrozen (set);
		}
	}

	public void SetPause (bool set)
	{
		_pause = set;
		foreach (Zombie zombie in zombies) {
			zombie.SetPause (set);
		}
	}

	public void SetVolume (float v)
	{
		volume = v;
		foreach (Zombie zombie in zombies) {
			zombie.SetVolume (v);
		}
	}

	public void SetSoundEnabled (bool set)
	{
		_soundOn = set;
		foreach (Zombie zombie in zombies) {
			zombie.SetSound (set);
		}
	}

	public void GameOver ()
	{
		foreach (Zombie zombie in zombies) {
			zombie._playing = false;
			zombie.Rest ();
		}
	}

	void FixedUpdate ()
	{
		bool suspense = false;
		foreach (Zombie zombie in zombies) {
			if (zombie.gameObject.activeSelf && zombie._alive && (zombie._walkingAimed || zombie._charging)) {
				suspense = true;
			}
		}
		game._suspense = suspense;
	}

	private Zombie Create ()
	{
		GameObject obj = Instantiate (zombiePrefab) as GameObject;
		Zombie zombie = obj.GetComponent<Zombie> ();
		zombie.SetSpawner (this);
		zombie.SetVolume (volume);
		zombie.SetSound (_soundOn);
		// Freeze is pushed only when set, so while the spawner is unfrozen a new zombie keeps its
		// own setting.
		if (_frozen) {
			zombie.SetFrozen (true);
		}
		zombies.Add (zombie);
		return zombie;
	}

	private void Place (Zombie zombie)
	{
		zombie.gameObject.SetActive (true);
		zombie.transform.position = new Vector3 (Random.Range (borderLow.position.x, borderHigh.position.x), 0, Random.Range (-40f, -12f));
		zombie.transform.rotation = Quaternion.Euler (0, 180, 0);
		zombie.Reset ();
		// The spawner's pause state is applied after the zombie's own Reset, so the zombie ends up
		// matching the spawner.
		zombie.SetPause (_pause);
	}
}
