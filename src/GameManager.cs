using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public static bool isSmoother;

	public enum GameState { PreGame, Game, Over }
	public GameState gameState = GameState.PreGame;

	int stars = 3;
	int score;

	private void Awake() {
		instance = this;
		isSmoother = false;
	}

	private void Start() {
		UIManager.instance.UpdateLevelProgress(PlayerPrefs.GetInt("Level", 1));
	}

	public void StartGame() {
		gameState = GameState.Game;
	}

	/// <summary>
	/// A level has three stars; losing the last one ends it with the game-over panel.
	/// </summary>
	public void LoseAStar() {
		stars--;
		UIManager.instance.UpdateStars(stars);
		if (stars == 0) {
			gameState = GameState.Over;
			UIManager.instance.gameOverPanel.SetActive(true);
		}
	}

	public void AddScore() {
		score++;
		UIManager.instance.UpdateScore(score);
	}

	/// <summary>
	/// Saves the next level and loads the scene again for it.
	/// </summary>
	public void Won() {
		gameState = GameState.Over;
		PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level", 1) + 1);
		LevelLoader.instance.LoadLevel(SceneManager.GetActiveScene().buildIndex);
	}

	public void SmootherActive() {
		isSmoother = true;
	}
}
