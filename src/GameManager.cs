/*
 * Holds the game's shared static state; Awake reads saved coins from the Coin pref and resets
 * hearts and game-over.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static UIManager _UIManager;
	public static int _gotCoin, _heart;
	public static bool isGameOver;

	void Awake () {
		_gotCoin = PlayerPrefs.GetInt ("Coin");
		_heart = 3;
		isGameOver = false;
	}
}
