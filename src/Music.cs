using UnityEngine;

public class Music : MonoBehaviour {
	public static Music instane;

	/// <summary>
	/// Keeps the first instance across scene loads; later copies destroy their own object.
	/// </summary>
	private void Awake() {
		if (instane == null) {
			instane = this;
		} else if (instane != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}
}
