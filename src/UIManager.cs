/*
 * Runs one level's HUD and end-of-level panels. Each frame it counts a timer down from timeMax and
 * mirrors the coin total held in GameManager. When time runs out it opens a paid-retry panel or a
 * game-over panel. Pausing and the end panels freeze play by setting Time.timeScale to 0, and
 * resuming, retrying or loading a scene sets it back to 1. Clearing a level scores 1 to 3 stars
 * from the time left and saves stars, unlock progress and coins to PlayerPrefs. The instance
 * stores itself in GameManager._UIManager in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {

	#region public variables
	public GameObject maskPanel;
	public GameObject pausePanel, retrievePanel, gameOverPanel, levelClearPanel;
	public Text timerText;
	public Text coinValueText;
	public float timeMax;
	/// <summary>
	/// Seconds left. Start sets it to timeMax, Retrieve resets it after a timeout, and LevelClearIE
	/// reads it to score stars.
	/// </summary>
	float currentTimer;
	public GameObject[] heart;
	public int coinToRetrieve;
	public Sprite[] starSpr;
	public Image starImg;
	public Text coinResultValue;

	// Use this for initialization
	void Awake () {
		GameManager._UIManager = this;
	}
	#endregion

	void Start () {
		currentTimer = timeMax;
		coinValueText.text = GameManager._gotCoin.ToString ();
		AudioManager.Instance.mainMusic.mute = false;
	}
	
	// Update is called once per frame
	void Update () {

		#region set timer
		// The countdown stops once the rounded-up value hits 0. For example, 0.3 s left still
		// shows "1"; one frame later the value is -0.1, which shows "0", and counting stops.
		if (Mathf.CeilToInt (currentTimer) > 0) {
			currentTimer -= Time.deltaTime;
			timerText.text = Mathf.CeilToInt (currentTimer).ToString();
		}

		// isGameOver lets this branch run only once per timeout, on the frame the countdown stops.
		if (Mathf.CeilToInt (currentTimer) == 0 && GameManager.isGameOver == false) {
			AudioManager.Instance.PlayOutOfTime ();
			GameManager.isGameOver = true;
			StartCoroutine (GameOver ());
		}
		#endregion
		coinValueText.text = GameManager._gotCoin.ToString ();



	}
	#region pause
	public void Pause(){
		Advertisements.Instance.ShowBanner (BannerPosition.TOP);
		Time.timeScale = 0;
		maskPanel.SetActive(true);
		pausePanel.SetActive (true);
	}
	
	public void Resume(){
		Time.timeScale = 1;
		maskPanel.SetActive(false);
		pausePanel.SetActive (false);
		Advertisements.Instance.ShowBanner (BannerPosition.TOP);
	}

	public void Replay(){
		Time.timeScale = 1;
		Application.LoadLevel ("Game");
	}

	public void Back(){
		Time.timeScale = 1;
		Application.LoadLevel ("Home");
		Advertisements.Instance.ShowInterstitial ();
		Advertisements.Instance.ShowBanner (BannerPosition.TOP);
	}
	#endregion

	#region game over
	public IEnumerator GameOver(){
		yield return new WaitForSeconds (1f);
		Advertisements.Instance.ShowInterstitial ();
		Advertisements.Instance.ShowBanner (BannerPosition.TOP);

		// The retry panel is offered only when the coins can pay for it. With coinToRetrieve 5,
		// having exactly 5 coins qualifies.
		if (GameManager._gotCoin >= coinToRetrieve) {
			ShowRetrieve ();
		} else {
			ShowGameOver();
		}

	}

	void ShowRetrieve(){
		Time.timeScale = 0;
		maskPanel.SetActive (true);
		retrievePanel.SetActive (true);
	}

	public void ShowGameOver(){
		Time.timeScale = 0;
		maskPanel.SetActive(true);
		retrievePanel.SetActive (false);
		gameOverPanel.SetActive (true);

		PlayerPrefs.SetInt ("Coin", GameManager._gotCoin);

		Advertisements.Instance.ShowInterstitial ();
		Advertisements.Instance.ShowBanner (BannerPosition.TOP);
	}
	#endregion


	#region GameClear
	public void LevelClear(){
		StartCoroutine(LevelClearIE());
	}

	IEnumerator LevelClearIE(){
		yield return new WaitForSeconds (1f);
		Time.timeScale = 0;
		maskPanel.SetActive (true);
		levelClearPanel.SetActive (true);

		int star = 0;
		// For example, with timeMax 60: 50 s left gives 3 stars (at least 45), 35 s gives 2 (at
		// least 30), and 20 s gives 1. starSpr needs at least three sprites.
		if (currentTimer >= 0.75f * timeMax) {
			star = 3;
			starImg.sprite = starSpr[2];
		} else if (currentTimer >= 0.5f * timeMax && currentTimer < 0.75f * timeMax) {
			star = 2;
			starImg.sprite = starSpr[1];
		} else {
			star = 1;
			starImg.sprite = starSpr[0];
		}
		// The key uses CurrentLevel before it is advanced below, so the stars are stored for the
		// level just cleared.
		PlayerPrefs.SetInt ("Star" + PlayerPrefs.GetInt ("CurrentLevel").ToString (), star);

		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel");
		int levelActive = PlayerPrefs.GetInt ("Level");

		// Only clearing the highest unlocked level unlocks the next one. Replaying an earlier
		// level unlocks nothing, but the next level button still goes on to the next level.
		if (currentLevel == levelActive) {
			PlayerPrefs.SetInt ("Level", currentLevel + 1);
		}
		PlayerPrefs.SetInt ("CurrentLevel", currentLevel + 1);
		PlayerPrefs.SetInt ("Coin", GameManager._gotCoin);

		coinResultValue.text = GameManager._gotCoin.ToString();
	}
	#endregion

	public void Retrieve(){

		AudioManager.Instance.mainMusic.mute = false;
		// After running out of time, the paid retry starts the countdown again.
		if (GameManager.isGameOver) {
			currentTimer = timeMax;
			GameManager.isGameOver = false;
		}
		// Adds one heart, capped at the number of heart icons. For example, 3 + 1 with three icons
		// stays 3.
		GameManager._heart = Mathf.Min (GameManager._heart + 1, heart.Length);
		SetHeart(GameManager._heart);
		// ShowRetrieve only opens this panel when _gotCoin >= coinToRetrieve.
		GameManager._gotCoin -= coinToRetrieve;
		Time.timeScale = 1;
		maskPanel.SetActive (false);
		retrievePanel.SetActive (false);
		LevelManager.Instance.SpawnPlayer ();
	}

	public void QuitToHome(){
		Time.timeScale = 1;
		Application.LoadLevel ("Home");
	}

	public void NextLevel(){
		Time.timeScale = 1;
		Application.LoadLevel ("Game");
		Advertisements.Instance.ShowInterstitial ();
	}

	/// <summary>
	/// Shows the first _heart icons and hides the rest. Any value other than 1 to 3 hides all
	/// three. It indexes heart[0] to heart[2], so at least three icons are required.
	/// </summary>
	public void SetHeart(int _heart){
		if (_heart == 3) {
			Advertisements.Instance.ShowInterstitial ();
			heart [2].SetActive (true);
			heart [1].SetActive (true);
			heart [0].SetActive (true);
		} else if (_heart == 2) {
			heart [2].SetActive (false);
			heart [1].SetActive (true);
			heart [0].SetActive (true);
		} else if (_heart == 1) {
			Advertisements.Instance.ShowInterstitial ();
			heart [2].SetActive (false);
			heart [1].SetActive (false);
			heart [0].SetActive (true);
		} else {
			heart [2].SetActive (false);
			heart [1].SetActive (false);
			heart [0].SetActive (false);
		}
	}
}
