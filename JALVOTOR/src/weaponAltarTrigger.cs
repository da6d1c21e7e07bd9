/*
 * Runs a one-shot altar sequence when an object tagged Player enters this trigger. It can freeze
 * player movement, then sends the morphite pickup to a target and activates the altar. After that
 * it either shows dialogue following a delay or waits 5 seconds. Movement is restored by doFinish,
 * reached from that timer or from an outside call to finishedDialogue.
 */
using UnityEngine;
using System.Collections;

public class weaponAltarTrigger : MonoBehaviour
{
    public morphitePickup morphite;
    public Transform morphiteTarget;
    public morphiteAltar altar;
    public GameObject dialogueObject;
    public float dialogueDelay;
    public bool stopPlayer = true;

    /// <summary>
    /// Set on the first player entry and never cleared, so later entries do nothing.
    /// </summary>
    bool used;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!used)
            {
                used = true;
                if (stopPlayer)
                {
                    setPlayerMove(false);
                }
                doActivation();
            }
        }
    }

    void doActivation()
    {
        morphite.setSpecialTarget(morphiteTarget, null);
        altar.doActivation();
        if (dialogueObject)
        {
            // With dialogue, movement comes back only through finishedDialogue; without it, after
            // a fixed 5 seconds.
            StartCoroutine(activateDialogue());
        }
        else
        {
            StartCoroutine(delayFinish());
        }
    }

    IEnumerator delayFinish()
    {
        yield return new WaitForSeconds(5);
        doFinish();
    }

    IEnumerator activateDialogue()
    {
        yield return new WaitForSeconds(dialogueDelay);
        dialogueObject.SetActive(true);
        // DontRequireReceiver lets this broadcast pass without error when nothing under the
        // dialogue object handles forceStartDialogue.
        dialogueObject.BroadcastMessage("forceStartDialogue", SendMessageOptions.DontRequireReceiver);
    }

    void setPlayerMove(bool state)
    {
        Debug.Log("Set player movement to: " + state);
        // Reaches the player through the static playerControls.player field.
        playerControls.player.GetComponent<playerControls>().playerCanMove(state);
    }

    public void finishedDialogue()
    {
        doFinish();
    }

    void doFinish()
    {
        // Movement comes back only where the trigger stopped it.
        if (stopPlayer)
        {
            setPlayerMove(true);
        }
    }
}
