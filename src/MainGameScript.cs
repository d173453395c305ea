using UnityEngine;

public class MainGameScript : MonoBehaviour
{
    [SerializeField]
    private GameObject GDPRPopup;

    private void Start ()
    {
        // if the user hasn't given their GDPR consent before we'll want to show them a popup to do so
        if (!Advertisements.Instance.UserConsentWasSet ()) {
            GDPRPopup.SetActive (true);

        // if not, we'll want to initialize our SDK immediately
        } else {
            Advertisements.Instance.Initialize ();
            GDPRPopup.SetActive (false);
        }

    }
        
	public void ShowBanner()
	{		
        Advertisements.Instance.ShowBanner(BannerPosition.TOP);
	}

	public void ShowInterstitial()
	{	
		Advertisements.Instance.ShowInterstitial();
	}

	public void ShoRewardedVideo()
	{	
        // CompleteMethod is called back with whether the player finished the video.
        Advertisements.Instance.ShowRewardedVideo(CompleteMethod);
	}

	/// <summary>
	/// the result is only reported while debug is on, both to the console and on screen.
	/// </summary>
	private void CompleteMethod(bool completed)
	{
		if (Advertisements.Instance.debug) {
			print ("Completed " + completed);
			MobileAds.ScreenWriter.Write ("Completed " + completed);
		}
	}
}
