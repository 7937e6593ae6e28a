using UnityEngine;

public class DiscManager : MonoBehaviour {

	public static GameObject shp;
	public static GameObject shp1;
	public static int furnishLeft;

	public GameObject shape;
	public GameObject furnishedShape;
	[Tooltip("The smoother touches needed once every disc is carved")]
	public int furnishCount = 3;
	bool emptied;

	private void Awake() {
		shp = shape;
		shp1 = furnishedShape;
		furnishLeft = furnishCount;
	}

	/// <summary>
	/// Once in a level, when every disc is carved down, the shape is empty and ready to smooth.
	/// </summary>
	void Update() {
		if (emptied) {
			return;
		}
		foreach (collisionDetection disc in GetComponentsInChildren<collisionDetection>()) {
			if (disc.transform.localScale.x > 0.01f) {
				return;
			}
		}
		emptied = true;
		PlayerController.isEmpty = true;
	}
}
