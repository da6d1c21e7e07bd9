/*
 * Component that only holds a reference to a UI Text, broadcastText.
 */
using UnityEngine;
using UnityEngine.UI;

public class iosReplayKit : MonoBehaviour {

	public Text broadcastText;
}
