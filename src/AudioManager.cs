/*
 * Holds the last-awakened instance in a static field; PlayOutOfTime mutes the main music and plays
 * the out-of-time source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager Instance;
	public AudioSource mainMusic, outOfTime;

	void Awake () {
		Instance = this;
	}

	public void PlayOutOfTime () {
		mainMusic.mute = true;
		outOfTime.Play ();
	}
}
