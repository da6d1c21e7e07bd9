/*
 * Lends this spot to an NPC that enters the trigger. The NPC needs the "NPC" tag and an
 * interactiveNPC component. The spot stays in use if setToWork returned true, until
 * setWorkingState clears it.
 */
using UnityEngine;

public class npcWorkObject : MonoBehaviour
{
	public Transform workPosition;

	public Transform workTarget;

	private bool inUse;

	public string workAnimation = string.Empty;

	private void OnTriggerEnter(Collider other)
	{
		if (!inUse && other.tag == "NPC")
		{
			checkSetup(other.transform);
		}
	}

	private void checkSetup(Transform other)
	{
		interactiveNPC npc = other.GetComponent<interactiveNPC>();
		if (npc)
		{
			inUse = npc.setToWork(workAnimation, workPosition, workTarget, this);
		}
	}

    public void setWorkingState(bool state)
	{
		inUse = state;
	}
}
