/*
 * Shows a weapon-acquired notification when the object is enabled, optionally after delay seconds,
 * or when it is disabled, depending on triggerType. The used flag limits it to one showing for the
 * life of this component, and the flag is spent even when no notification instance exists.
 */
using UnityEngine;
using System.Collections;

public class weaponAcquireTrigger : MonoBehaviour
{
    public trigger triggerType;
    public float delay;
    public AudioClip sound;

    bool used = false;

    public string topText = "Weapon Acquired";
    public string bottomText = "Charged Laser";

    void OnEnable()
    {
        if (triggerType == trigger.onEnable)
        {

            //do we have a delay?
            if (delay > 0)
            {
                // The coroutine runs on this object, so deactivating the GameObject before the
                // delay elapses stops it.
                StartCoroutine(delayEvent());
            }
            else
            {
                doEvent();
            }
        }
    }

    void OnDisable()
    {
        if (triggerType == trigger.onDisable)
        {
            doEvent();
        }
    }

    IEnumerator delayEvent()
    {
        yield return new WaitForSeconds(delay);
        doEvent();
    }

    void doEvent()
    {
        if (!used)
        {
            used = true;
            if (fadingNotification.notify)
            {
                // Time on screen and fade speed are fixed at 2.5 and 1 here.
                fadingNotification.notify.showNotification(topText, bottomText, 2.5f, 1, sound);
            }
        }
    }

    [System.Serializable]
    public enum trigger
    {
        onEnable,
        onDisable
    };
}
