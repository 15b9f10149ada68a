/*
 * Serializable helper that plays named clips on the audio source handed to it by SetAudioSource,
 * which must be called before any other method touches the source. After Dead stops playback, Play
 * does nothing until Reset, while volume and mute still pass through.
 */
using UnityEngine;

[System.Serializable]
public class ZombieSoundManager {

	public AudioClip[] clips;
	private AudioSource source;
	private ZombieSpawner spawner;
	private bool _dead = false;

	public void SetAudioSource (AudioSource audioSource, ZombieSpawner zombieSpawner)
	{
		source = audioSource;
		spawner = zombieSpawner;
	}

	public void SetVolume (float v)
	{
		source.volume = v;
	}

	public void SetSound (bool set)
	{
		source.mute = !set;
	}

	public void Play (string name)
	{
		if (!_dead) {
			foreach (AudioClip clip in clips) {
				if (clip.name == name) {
					source.clip = clip;
					source.Play ();
					return;
				}
			}
		}
	}

	public void Dead ()
	{
		_dead = true;
		source.Stop ();
	}

	public void Reset ()
	{
		_dead = false;
	}
}
