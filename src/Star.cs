/*
 * Shows a star as lit or unlit by toggling its first child.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	GameObject on;

	private void Awake() {
		on = transform.GetChild(0).gameObject;
	}

	public void TurnOn() {
		on.SetActive(true);
	}

	public void TurnOff() {
		on.SetActive(false);
	}
}
