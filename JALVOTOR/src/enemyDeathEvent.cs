/*
 * Only the first enemyDied call broadcasts callEvent to targetEvent and its children. Later calls
 * do nothing, even if targetEvent was missing the first time.
 */
using UnityEngine;

public class enemyDeathEvent : MonoBehaviour {
    public GameObject targetEvent;
    bool used;

	public void enemyDied() {
        if (!used)
        {
            used = true;
            if (targetEvent)
            {
                targetEvent.BroadcastMessage("callEvent", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
