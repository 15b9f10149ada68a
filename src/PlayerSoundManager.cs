/*
 * Plays the first clip whose name matches on the voice source, replacing whatever was playing; an
 * unknown name does nothing, and master sound toggles mute.
 */
using UnityEngine;

public class PlayerSoundManager : MonoBehaviour {

	public AudioSource voiceSource;
	public AudioClip[] clips;

	public void Play (string name)
	{
		foreach (AudioClip c in clips) {
			if (c.name == name) {
				voiceSource.clip = c;
				voiceSource.Play ();
				return;
			}
		}
	}

	public void MasterSoundOn (bool set)
	{
		voiceSource.mute = !set;
	}
}
