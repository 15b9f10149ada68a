/*
 * Keeps a pool of obstacles, each an instance of a randomly chosen prefab, and recycles them
 * rather than creating new ones. Reset places every obstacle, and each physics step any obstacle
 * whose z has passed 10 is placed again. Placement picks an x between the game's low and high
 * bounds, a z from -60 to -20 and a fall power of 1 to 3, since the integer Random.Range excludes
 * its upper end.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObsticleSpawner : MonoBehaviour {

	public GameController game;
	public GameObject[] obsticlePrefabs;
	public int count;
	private List<TripCollider> obsticles = new List<TripCollider> ();

	void Start ()
	{
		Reset ();
	}

	public void Reset ()
	{
		// The pool is built only on the first Reset; later resets re-place the same objects.
		if (obsticles.Count == 0) {
			for (int i = 0; i < count; i++) {
				GameObject obj = Instantiate (obsticlePrefabs [Random.Range (0, obsticlePrefabs.Length)]) as GameObject;
				TripCollider trip = obj.GetComponent<TripCollider> ();
				trip.SetSpawner (this);
				obsticles.Add (trip);
			}
		}
		foreach (TripCollider trip in obsticles) {
			Place (trip);
		}
	}

	void FixedUpdate ()
	{
		foreach (TripCollider trip in obsticles) {
			if (trip.transform.position.z > 10) {
				Place (trip);
			}
		}
	}

	private void Place (TripCollider trip)
	{
		trip.transform.position = new Vector3 (Random.Range (game.boundsLow.transform.position.x, game.boundsHigh.transform.position.x), 0, Random.Range (-60f, -20f));
		trip.SetFall (Random.Range (1, 4));
	}
}
