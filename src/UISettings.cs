/*
 * Toggles a mixer parameter named settingName on or off and saves the state in PlayerPrefs, where
 * a missing key counts as on. On sets the parameter to 0 and applies activeColor, while off sets
 * it to -80 and applies inactiveColor. settingName must therefore match a parameter exposed on the
 * mixer.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettings : MonoBehaviour {

	public Image targetImage;
	public Color activeColor;
	public Color inactiveColor;
	public string settingName;
	public bool isActive = true;

	// Start is called before the first frame update
	void Start() {

		if (PlayerPrefs.GetInt(settingName, 1) == 1) {
			isActive = true;
		} else {
			isActive = false;
		}

		UpdateState();
	}

	void UpdateState() {
		if (isActive == true) {
			targetImage.color = activeColor;
			SoundManager.instance.mainMixer.SetFloat(settingName, 0);
		} else {
			targetImage.color = inactiveColor;
			SoundManager.instance.mainMixer.SetFloat(settingName, -80);
		}
	}

	public void SetSettings() {
		// Flips the state, saves it and then applies it.
		isActive = !isActive;

		if (isActive) {
			PlayerPrefs.SetInt(settingName, 1);
		} else {
			PlayerPrefs.SetInt(settingName, 0);
		}
		UpdateState();
	}

}
