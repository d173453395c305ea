using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class KillPlayerOnTouch : MonoBehaviour
    {
        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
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
            Advertisements.Instance.ShowInterstitial(null);
            LevelManager.Instance.KillPlayer();
        }
    }
}
