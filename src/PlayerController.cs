/*
 * Runs per-frame tool and game-state logic through static flags and timers shared with
 * DiscManager, GameManager and UIManager. Awake resets these statics, because statics would
 * otherwise keep their values across scene reloads. Update drives the erase particles and the
 * star-losing contact timer, and it starts Painting once no furnish is left.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	public Transform touchVisualizer;
	public ParticleSystem eraseParticles;

	public float power = 1f;
	public float radius = 0.2f;
	[Space]
	public float safeTime = 0.5f;
	[Tooltip("The amount of time needed for player to get a point by erasing")]
	public float pointTime = 0.1f;
	public Vector3 deformationVector = new Vector3(1, 0, 1);

	Vector3 mousePos;
	Camera mainCamera;

	public static PlayerController instance { get; set; }

	public static bool isTool;
	public static bool isEmpty;
	public static bool isFurnished;
	public static bool isPaint;

	public GameObject paint;
	public GameObject smoother;
	public GameObject text;
	public GameObject next;
	public GameObject input;
	bool oneTime;

	public static float safeTimeTimer;
	public static float pointTimeTimer;
	public static float timeWithoutDisc;

	// Events states
	public static bool isTouchingShape;
	public static bool thereIsADisc;
	public static bool erase;

	private void Awake() {
		mainCamera = Camera.main;
		instance = this;
		isTouchingShape = false;
		isTool = false;
		isEmpty = false;
		isFurnished = false;
		isPaint = false;
		oneTime = true;
	}

	void Update() {
		// Erase particles play while timeWithoutDisc stays below 0.12 s and stop once it reaches
		// that.
		timeWithoutDisc += Time.deltaTime;
		if (isFurnished) {
			DiscManager.shp.SetActive(false);
			DiscManager.shp1.SetActive(true);
		}
		UIManager.instance.smootherBtn.SetActive(isEmpty);
		if (GameManager.isSmoother) {
			UIManager.instance.buttons.SetActive(false);
		}
		// Painting runs only once the furnish count has dropped to 0 or below while both the tool
		// and empty flags are set.
		if (DiscManager.furnishLeft <= 0 && isTool && isEmpty) {
			Painting();
		}
		if (isTool) {
			if (timeWithoutDisc < 0.12f) {
				if (eraseParticles.isStopped) {
					eraseParticles.Play();
				}
			} else eraseParticles.Stop();

			if (GameManager.instance.gameState == GameManager.GameState.PreGame || GameManager.instance.gameState == GameManager.GameState.Game) {
				if (erase) Erase();

				// Contact with the shape builds safeTimeTimer. Reaching safeTime (0.5 s) loses a
				// star and sets the timer to -0.5, so the next loss needs 1 s more of contact.
				if (isTouchingShape) {
					safeTimeTimer += Time.deltaTime;
				}

				if (safeTimeTimer >= safeTime) {
					safeTimeTimer = -0.5f;
					GameManager.instance.LoseAStar();
				}
			} else safeTimeTimer = 0;
		}
	}

	/// <summary>
	/// oneTime makes this run once per scene. When shp1's name lacks "White", the paint object
	/// shows and Next reveals the next button 15 s later. Otherwise the level is won at once.
	/// </summary>
	void Painting() {
		print(oneTime);
		if (oneTime && DiscManager.shp1.name.Contains("White") == false) {
			oneTime = false;
			isTool = false;
			isEmpty = false;
			isFurnished = true;
			isPaint = true;
			paint.SetActive(true);
			smoother.SetActive(false);
			text.SetActive(false);
			Invoke("Next",15);
		} else if (oneTime && DiscManager.shp1.name.Contains("White") == true) {
			print("ELSE WON");
			oneTime = false;
			isTool = false;
			isEmpty = false;
			isFurnished = true;
			isPaint = true;
			smoother.SetActive(false);
			text.SetActive(false);
			GameManager.instance.Won();
		}
	}

	void Next() {
		next.SetActive(true);
	}

	/// <summary>
	/// pointTimeTimer builds only while a disc is present.
	/// </summary>
	void Erase() {
		if (thereIsADisc) {
			pointTimeTimer += Time.deltaTime;
		}
	}

	// For debugging purpose only
	void OnDrawGizmos() {
		Gizmos.DrawSphere(mousePos, radius);
	}

	/// <summary>
	/// The first touch in PreGame starts the game.
	/// </summary>
	public void BeginErase() {
		if (GameManager.instance.gameState == GameManager.GameState.PreGame) {
			GameManager.instance.StartGame();
		}
	}

	public void EndErase() {
		if (touchVisualizer.gameObject.activeSelf) {
			touchVisualizer.gameObject.SetActive(false);
		}
		safeTimeTimer = 0;
	}

	public void ToolActive() {
		isTool = true;
	}
}
