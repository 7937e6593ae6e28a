/*
 * Loads a scene by build index after an optional delay. It first fires the child Animator's "Load"
 * trigger and waits 0.5 s so the transition can play.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour {

	/// <summary>
	/// Points to the most recently awakened loader.
	/// </summary>
	public static LevelLoader instance;

	Animator anim;

	void Awake() {
		instance = this;
		anim = GetComponentInChildren<Animator>();
	}

	public void LoadLevel(int index) {
		StartCoroutine(LoadWithTransition(0, index));
	}

	public void DelayLoad(float delay, int index) {
		StartCoroutine(LoadWithTransition(delay, index));
	}

	IEnumerator LoadWithTransition(float delay, int index) {
		yield return new WaitForSeconds(delay);
		anim.SetTrigger("Load");
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene(index);
	}
}
