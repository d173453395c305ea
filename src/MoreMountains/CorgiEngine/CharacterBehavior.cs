/*
 * Declares an empty component with no fields or behavior.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine {

	public class CharacterBehavior : MonoBehaviour { }
}
