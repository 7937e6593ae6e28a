/*
 * Keeps the first Music object alive across scene loads and destroys later copies, so only one
 * persists.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	public static Music instance;

	private void Awake() {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}
}
