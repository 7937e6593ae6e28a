/*
 * Shows a level slot's marker from a state number: 3 shows activated, 2 shows selected, and any
 * other value hides both.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelProgress : MonoBehaviour {

	public GameObject activated;
	public GameObject selected;

	public void UpdateState(int stateID) {
		if (stateID == 3) {
			activated.SetActive(true);
			selected.SetActive(false);
			return;
		} else if (stateID == 2) {
			activated.SetActive(false);
			selected.SetActive(true);
			return;
		} else {
			activated.SetActive(false);
			selected.SetActive(false);
			return;
		}
	}
}
