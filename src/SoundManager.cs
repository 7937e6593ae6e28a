/*
 * Exposes the main AudioMixer and plays one-shot effects through a single AudioSource. instance
 * points to the last one awakened.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour {
	public static SoundManager instance;

	public AudioMixer mainMixer;
	public AudioSource sfxSource;

	void Awake() {
		instance = this;
	}

	public void PlayClip(AudioClip clip) {
		sfxSource.PlayOneShot(clip);
	}
}
