/*
 * Shows a fading notification once, delay seconds after this component starts, using the
 * configured two lines, time on screen, fade speed and sound.
 */
using UnityEngine;
using System.Collections;

public class weaponAcquireText : MonoBehaviour
{



    public float delay;
    public AudioClip acquireSound;
    public string topLine = "Weapon Acquired";
    public string bottomLine = "Weapon Name";
    public float timeOnScreen = 2.5f;
    public float fadeSpeed = 1.0f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(delayShow());
    }

    IEnumerator delayShow()
    {
        yield return new WaitForSeconds(delay);
        fadingNotification.notify.showNotification(topLine, bottomLine, timeOnScreen, fadeSpeed, acquireSound);
    }
}
