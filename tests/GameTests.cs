/*
 * Drives the game through Program.Play and checks the listed objects, the console output and the
 * saved prefs. The constructor runs before every test and resets the shared static state. It
 * captures the console and deletes the prefs, so each test is a first start. It also resets time
 * scale, replaces the ad object and rebuilds the scene.
 */
using System;
using System.IO;
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

public class GameTests {
	StringWriter output = new StringWriter ();

	public GameTests () {
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Advertisements.Instance = new Advertisements ();
		Program.LoadGame ();
	}

	[Fact]
	public void ConsentPopupShowsOnTheFirstStartOnly () {
		// Opening the link logs its address once and keeps the popup up. Answering No hides it,
		// and a fresh LoadGame, which keeps the prefs, must not show it again.
		Assert.Contains ("GDPRPopup", Program.Play ("GDPRPopup OpenTabU https://example.org/privacy"));
		Assert.Equal ("https://example.org/privacy\n", output.ToString ());
		Assert.DoesNotContain ("GDPRPopup", Program.Play ("GDPRPopup NoButtonPressed"));
		Program.LoadGame ();
		Assert.DoesNotContain ("GDPRPopup", Program.Play (""));
	}

	[Fact]
	public void AdsShowOnceInitialized () {
		// No ad lines are expected before consent, and after Yes the banner and video ads are
		// logged. Once debug is off, the video logs its ad with no Completed line after it.
		Program.Play ("Main ShowBanner");
		Program.Play ("Main ShoRewardedVideo");
		Program.Play ("GDPRPopup YesButtonPressed");
		Program.Play ("Main ShowBanner");
		Program.Play ("Main ShoRewardedVideo");
		Advertisements.Instance.debug = false;
		Program.Play ("Main ShoRewardedVideo");
		Assert.Equal ("Completed False\nCompleted False\nAd: banner TOP\nAd: rewarded video\nCompleted True\nCompleted True\nAd: rewarded video\n", output.ToString ());
	}

	[Fact]
	public void SpikesTakeAHeartFromThePlayerOnly () {
		Program.Play ("GDPRPopup YesButtonPressed");
		// Neither an untagged enemy nor a bare crate may cost a heart or log anything; a touch by
		// the player then hides Heart3 and logs an interstitial.
		GameObject enemy = new GameObject ("Enemy");
		enemy.AddComponent<CharacterBehavior> ();
		GameObject spikes = GameObject.Find ("Spikes");
		spikes.SendMessage ("OnTriggerEnter2D", enemy.AddComponent<Collider2D> ());
		spikes.SendMessage ("OnTriggerEnter2D", new GameObject ("Crate").AddComponent<Collider2D> ());
		Assert.Contains ("Heart3", Program.Play (""));
		Assert.Equal ("", output.ToString ());
		Assert.EndsWith ("Player Spikes UI Timer=60 Coins=0 CoinResult= Heart1 Heart2 Stars= Enemy Crate", Program.Play ("touch Spikes"));
		Assert.Equal ("Ad: interstitial\n", output.ToString ());
	}

	[Fact]
	public void LastHeartOffersThePaidRetry () {
		// Saved before LoadGame so that GameManager.Awake starts with 15 coins.
		PlayerPrefs.SetInt ("Coin", 15);
		Program.LoadGame ();
		Program.Play ("touch Spikes");
		Program.Play ("touch Spikes");
		Assert.DoesNotContain ("Player", Program.Play ("touch Spikes"));
		Assert.Contains ("Mask Retrieve", Program.Play ("wait 1"));
		// The third hit leaves Mask and Retrieve showing; retrying spends 10 of the 15 coins,
		// restores the player with one heart and lets the timer run on from 59.
		Assert.EndsWith ("Player Spikes UI Timer=59 Coins=5 CoinResult= Heart1 Stars=", Program.Play ("UI Retrieve"));
		Assert.Contains ("Timer=58", Program.Play ("wait 1"));
	}

	[Fact]
	public void RunningOutOfTimeEndsTheGame () {
		// Sixty seconds is 480 frames; at 0 the music switches, and one second later GameOver
		// shows.
		Assert.Contains ("Timer=0", Program.Play ("wait 60"));
		Assert.True (AudioManager.Instance.mainMusic.mute);
		Assert.True (AudioManager.Instance.outOfTime.isPlaying);
		Assert.EndsWith ("Mask GameOver Stars=", Program.Play ("wait 1"));
		PlayerPrefs.SetInt ("Coin", 15);
		Program.LoadGame ();
		Program.Play ("wait 60");
		Program.Play ("wait 1");
		// With coins, Retrieve resets the timer to 60 and all three hearts; running out again with
		// 5 coins is expected to end in GameOver.
		Assert.EndsWith ("Timer=60 Coins=5 CoinResult= Heart1 Heart2 Heart3 Stars=", Program.Play ("UI Retrieve"));
		Program.Play ("wait 60");
		Assert.EndsWith ("Mask GameOver Stars=", Program.Play ("wait 1"));
	}

	[Fact]
	public void PauseStopsTheTimer () {
		Program.Play ("UI Pause");
		Assert.Contains ("Timer=60", Program.Play ("wait 1"));
		Program.Play ("UI Resume");
		Assert.Contains ("Timer=59", Program.Play ("wait 1"));
	}

	[Fact]
	public void LevelClearSavesStarsAndUnlocksFromTheHighestLevelOnly () {
		foreach (int star in new [] { 3, 2, 1 }) {
			Program.Play ("UI Replay");
			// Waits of 14, 29 and 44 seconds leave 46, 31 and 16 of the 60, and the expected stars
			// are 3, 2 and 1. Keys Star0 to Star2 show each clear saved one level higher.
			Program.Play ("wait " + (59 - 15 * star));
			GameManager._gotCoin = star;
			Program.Play ("UI LevelClear");
			Assert.EndsWith ("CoinResult=" + star + " Heart1 Heart2 Heart3 Mask LevelClear Stars=" + star, Program.Play ("wait 1"));
			Assert.Equal (star, PlayerPrefs.GetInt ("Star" + (3 - star)));
			Assert.Equal (star, PlayerPrefs.GetInt ("Coin"));
		}
		// Clearing level 1 again moves CurrentLevel to 2 but leaves Level at the 3 reached before.
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		Program.Play ("UI Replay");
		Program.Play ("UI LevelClear");
		Program.Play ("wait 1");
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void ButtonsLoadTheirLevelsWithTimeRunning () {
		foreach (string button in new [] { "Replay", "Back", "QuitToHome" }) {
			Program.LoadGame ();
			Program.Play ("UI Pause");
			// Only Replay reloads Game, which Play rebuilds; the other buttons load Home. Every
			// button must undo the pause's time scale.
			Assert.StartsWith (button == "Replay" ? "Game: GDPRPopup Main Game Player" : "Home: ", Program.Play ("UI " + button));
			Assert.Equal (1, Time.timeScale);
		}
	}

	[Fact]
	public void NextLevelStartsWithTimeRunning () {
		Program.Play ("UI LevelClear");
		Program.Play ("wait 1");
		Program.Play ("UI NextLevel");
		Assert.Contains ("Timer=59", Program.Play ("wait 1"));
	}
}
