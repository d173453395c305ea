/*
 * Records the player's yes or no ad consent from the popup's buttons, then initializes advertising
 * and hides the popup.
 */
using UnityEngine;

public class GDPRPopup : MonoBehaviour
{
    public void YesButtonPressed()
    {
        // Consent is set before Initialize in both handlers.
        Advertisements.Instance.SetUserConsent (true);
		Advertisements.Instance.Initialize ();

        this.gameObject.SetActive(false);
    }

    public void NoButtonPressed()
    {
        Advertisements.Instance.SetUserConsent(false);
		Advertisements.Instance.Initialize ();

        this.gameObject.SetActive(false);
    }

    public void OpenTabU(string URL)
    {
        Application.OpenURL(URL);
    }
}
