/*
 * A collectible tied to a saved integer. When the Player enters its trigger, it spawns a break
 * effect, saves the value, activates activateObject and destroys itself. If the save already holds
 * setTo or more at start, the same happens silently, so collected items stay collected.
 */
using UnityEngine;

public class prefPickup : MonoBehaviour {

    public GameObject breakParticle;
    public GameObject activateObject;

    public string pref = string.Empty;

    public int setTo = 1;

    public bool callEventIfAlreadySet = true;

	void Start () {
		// With a saved 2 and setTo 1, the pickup disappears at start without particles.
		if (saveManager.GetInt(pref) >= setTo && callEventIfAlreadySet) {
            doEvent(false);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Player collect it.
        if(other.tag == "Player")
        {
            doEvent(true);
        }
    }

    void doEvent(bool useParticle)
    {
        if (useParticle && breakParticle)
        {
            Instantiate(breakParticle, transform.position, Quaternion.Euler(0, 0, 0));
        }

        // The save value is raised to setTo; a higher one is kept.
        saveManager.SetInt(pref, Mathf.Max(saveManager.GetInt(pref), setTo));

        if(activateObject)
            activateObject.SetActive(true);

        Destroy(gameObject);
    }

}
