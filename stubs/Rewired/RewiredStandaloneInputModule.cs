// Stand-in for Rewired's UI input module (Rewired.Integration.UnityUI.RewiredStandaloneInputModule).
// The game only holds one in a serialized field; here it is a plain component, since the UI is driven
// by the game's own code through EventSystem and the Rewired player.
using UnityEngine;

namespace Rewired.Integration.UnityUI
{
    public class RewiredStandaloneInputModule : MonoBehaviour { }
}
