/*
 * Plays the game from text commands: LoadGame builds the Game scene by hand, and Play turns each
 * line into timed frames, a touch with the player's collider, or a message to a named object. Play
 * then rebuilds the scene if a load emptied it while still on Game. It then runs one zero-length
 * frame and lists the active objects.
 */
using System;
using System.Linq;
using System.Reflection;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;

public class Program {

	static void Main () {
		LoadGame ();
		// The first pass uses the empty line, so the starting state is printed before any input is
		// read.
		for (string line = ""; line != null; line = Console.ReadLine ())
			Console.WriteLine (Play (line));
	}

	public static void LoadGame () {
		Application.LoadLevel ("Game");
		Advertisements.Instance.debug = true;
		GameObject popup = new GameObject ("GDPRPopup");
		popup.AddComponent<GDPRPopup> ();
		MainGameScript main = new GameObject ("Main").AddComponent<MainGameScript> ();
		// The popup is held in a non-public field, so it is set by reflection; if that field is
		// missing, GetField returns null and SetValue throws.
		typeof (MainGameScript).GetField ("GDPRPopup", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (main, popup);

		GameObject game = new GameObject ("Game");
		game.AddComponent<GameManager> ();
		AudioManager audio = game.AddComponent<AudioManager> ();
		audio.mainMusic = game.AddComponent<AudioSource> ();
		audio.outOfTime = game.AddComponent<AudioSource> ();
		GameObject player = new GameObject ("Player") { tag = "Player" };
		player.AddComponent<Collider2D> ();
		player.AddComponent<CharacterBehavior> ();
		game.AddComponent<LevelManager> ().player = player;
		new GameObject ("Spikes").AddComponent<KillPlayerOnTouch> ();

		UIManager ui = new GameObject ("UI").AddComponent<UIManager> ();
		ui.timeMax = 60;
		// A retry costs this many coins: the tests expect 15 saved coins to drop to 5.
		ui.coinToRetrieve = 10;
		ui.timerText = new GameObject ("Timer").AddComponent<Text> ();
		ui.coinValueText = new GameObject ("Coins").AddComponent<Text> ();
		ui.coinResultValue = new GameObject ("CoinResult").AddComponent<Text> ();
		ui.heart = new [] { new GameObject ("Heart1"), new GameObject ("Heart2"), new GameObject ("Heart3") };
		ui.maskPanel = Panel ("Mask");
		ui.pausePanel = Panel ("Pause");
		ui.retrievePanel = Panel ("Retrieve");
		ui.gameOverPanel = Panel ("GameOver");
		ui.levelClearPanel = Panel ("LevelClear");
		ui.starSpr = new [] { new Sprite { name = "1" }, new Sprite { name = "2" }, new Sprite { name = "3" } };
		ui.starImg = new GameObject ("Stars").AddComponent<Image> ();
	}

	/// <summary>
	/// Panels start inactive, so Find skips them and Play's listing leaves them out until they are
	/// shown.
	/// </summary>
	static GameObject Panel (string name) {
		GameObject panel = new GameObject (name);
		panel.SetActive (false);
		return panel;
	}

	public static string Play (string line) {
		string[] words = line.Split (' ');
		GameObject player = GameObject.Find ("Player");
		// Time passes in 0.125-second frames until the count reaches zero or below, so wait 1 runs
		// eight frames and wait 0.1 runs one.
		if (words[0] == "wait") {
			for (float t = float.Parse (words[1]); t > 0; t -= 0.125f)
				MonoBehaviour.Frame (0.125f);
		} else if (words[0] == "touch" && player != null) {
			GameObject.Find (words[1])?.SendMessage ("OnTriggerEnter2D", player.GetComponent<Collider2D> ());
		} else if (words.Length > 1) {
			// Calls the method on every component of the named object, with the third word, or
			// null if there is none, as its argument.
			GameObject.Find (words[0])?.SendMessage (words[1], words.ElementAtOrDefault (2));
		}
		if (GameObject.scene.Count == 0 && Application.loadedLevelName == "Game")
			LoadGame ();
		MonoBehaviour.Frame (0);
		// Lists the active objects in creation order, so a Text shows as Timer=60 and an Image
		// with no sprite as Stars=.
		return Application.loadedLevelName + ": " + string.Join (" ", GameObject.scene.Where (o => o.activeSelf).Select (o =>
			o.name + (o.GetComponent<Text> () is Text text ? "=" + text.text : "") + (o.GetComponent<Image> () is Image image ? "=" + image.sprite?.name : "")));
	}
}
