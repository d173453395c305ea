// Stand-in for the ads plugin: there is no ad network here, so each ad that it would show is logged.
using System;
using UnityEngine;

public enum BannerPosition { TOP }

public class Advertisements {
	public static Advertisements Instance = new Advertisements ();
	public bool debug;
	bool initialized;

	public void SetUserConsent (bool consent) {
		PlayerPrefs.SetInt ("UserConsent", consent ? 1 : 0);
	}

	public bool UserConsentWasSet () {
		return PlayerPrefs.HasKey ("UserConsent");
	}

	public void Initialize () {
		initialized = true;
	}

	public void ShowBanner (BannerPosition position) {
		Show ("banner " + position);
	}

	public void ShowInterstitial (Action callback = null) {
		Show ("interstitial");
		callback?.Invoke ();
	}

	public void ShowRewardedVideo (Action<bool> completeMethod) {
		Show ("rewarded video");
		completeMethod (initialized);
	}

	void Show (string ad) {
		if (initialized)
			Debug.Log ("Ad: " + ad);
	}
}

namespace MobileAds {

	public static class ScreenWriter {
		public static void Write (string message) {
			Debug.Log (message);
		}
	}
}
