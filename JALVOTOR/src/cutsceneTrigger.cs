/*
 * Starts a cutscene the first time a Player-tagged collider enters the trigger, and freezes the
 * player for cutsceneDelay seconds; with m_DelayedActivate, entries are ignored until
 * m_ActivateDelay seconds after Awake.
 */
using UnityEngine;
using System.Collections;

public class cutsceneTrigger : MonoBehaviour {

    public GameObject cutsceneManager;
    public float cutsceneDelay = 10;

    private bool activated;
    private bool m_Active = true;

    public bool m_DelayedActivate;
    public float m_ActivateDelay;

    private void Awake() {
        if (m_DelayedActivate) {
            m_Active = false;
            Invoke("ActivateNow", m_ActivateDelay);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (m_Active && other.tag == "Player" && !activated)
        {
            // Set before the coroutine starts, and never reset, so later entries are ignored, even
            // while it runs.
            activated = true;
            StartCoroutine(doCutscene(other.gameObject));
        }
    }

    IEnumerator doCutscene(GameObject other)
    {
        other.BroadcastMessage("playerCanMove", false, SendMessageOptions.DontRequireReceiver);
        cutsceneManager.SendMessage("startCutscene", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(cutsceneDelay);
        other.BroadcastMessage("playerCanMove", true, SendMessageOptions.DontRequireReceiver);
    }

    void ActivateNow() {
        m_Active = true;
    }
}
