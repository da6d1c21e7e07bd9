/*
 * Waits until the target pickup becomes active in the hierarchy, then hands it this object's
 * transform as its position target, once only.
 */
using UnityEngine;

public class moveMorphite : MonoBehaviour
{
	public GameObject targetMorphite;

	private bool activated;

	private void Update()
	{
		if (!activated && targetMorphite.activeInHierarchy)
		{
			activateMorphite();
		}
	}

	private void activateMorphite()
	{
		activated = true;
		targetMorphite.GetComponent<morphitePickup>().setPositionTarget(transform);
	}
}
