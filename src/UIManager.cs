/*
 * Holds the scene's UI references: stars, level slots, panels and the score popup prefab. Start
 * hides shapeCamera after 0.1 s and clears the shape-touch flag. Each update method maps a game
 * value onto those objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public static UIManager instance;
	public Animator scoreAnim;

	// Class Variable
	[Space]
	public Star[] stars;
	public LevelProgress[] levelsUI;

	// Panel Variable
	[Space]
	public GameObject tipPanel;
	public GameObject buttons;
	public GameObject shapeCamera;
	public GameObject bonusTip;
	public GameObject gameOverPanel;
	public GameObject smootherBtn;

	[Header("Score")]
	public GameObject scorePopup;
	public Transform canvas;

	private void Awake() {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	private void Start() {
		Invoke("DeactivateShapeCamera", 0.1f);
		PlayerController.isTouchingShape = false;
	}

	void DeactivateShapeCamera() {
		shapeCamera.SetActive(false);
	}

	/// <summary>
	/// Lights the first value stars and turns off the rest, so a value of 2 lights stars 0 and 1
	/// and turns star 2 off. Values outside 0 to 3 are logged and ignored.
	/// </summary>
	public void UpdateStars(int value) {
		if (value > 3 || value < 0) {
			Debug.Log("Can't update stars to value " + value);
			return;
		}

		for (int i = 1; i <= 3; i++) {

			if (i <= value) {
				stars[i - 1].TurnOn();
				continue;
			}

			stars[i - 1].TurnOff();
		}
	}

	public void UpdateScore(int value) {
		scoreAnim.SetTrigger("Update");
	}

	public void UpdateLevel(int level) {

	}

	public void HideTip() {
		tipPanel.SetActive(false);
		buttons.SetActive(true);
	}

	/// <summary>
	/// Maps level onto five slots using level % 5, with 0 mapped to 5. For level 7, slot 1 shows
	/// done, slot 2 shows current and slots 3 to 5 are plain. Level 10 marks slot 5 as current.
	/// </summary>
	public void UpdateLevelProgress(int level) {
		int curLvl = level % 5;
		if (curLvl == 0) curLvl = 5;

		for (int i = 1; i <= 5; i++) {
			if (i < curLvl) {
				levelsUI[i-1].UpdateState(3);
			} else if (curLvl == i) {
				levelsUI[i-1].UpdateState(2);
			} else {
				levelsUI[i-1].UpdateState(1);
			}
		}
	}

	/// <summary>
	/// The popup flies from spawnPos to the score, which gets its point when it arrives.
	/// </summary>
	public void InstantiateScorePopup(Vector3 spawnPos) {
		// The popup is parented to canvas.
		GameObject popup = Instantiate(scorePopup, spawnPos, Quaternion.identity, canvas);
		popup.GetComponent<CollectedPopup>().target = scoreAnim.transform;
	}
}
