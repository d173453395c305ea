using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class KillPlayerOnTouch : MonoBehaviour
    {
        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            // Shown before any check, so an ad appears for every collider that enters, player or
            // not.
            Advertisements.Instance.ShowInterstitial(null);
            CharacterBehavior character = collider.GetComponent<CharacterBehavior>();
            if (character == null)
            {
                return;
            }

            // we check that the object we're colliding with is tagged "Player"
            if (collider.tag != "Player")
            {
                return;
            }

            // we kill the player
            LevelManager.Instance.KillPlayer();
        }
    }
}
