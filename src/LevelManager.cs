/*
 * KillPlayer hides the player, takes a heart and updates the UI. It respawns the player while
 * hearts remain and otherwise starts the game-over coroutine. GameManager._UIManager must be set
 * before any kill.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public static LevelManager Instance;
	public GameObject player;

	void Awake () {
		Instance = this;
	}

	public void KillPlayer () {
		player.SetActive (false);
		GameManager._heart--;
		GameManager._UIManager.SetHeart (GameManager._heart);
		if (GameManager._heart > 0) {
			SpawnPlayer ();
		} else {
			StartCoroutine (GameManager._UIManager.GameOver ());
		}
	}

	public void SpawnPlayer () {
		player.SetActive (true);
	}
}
