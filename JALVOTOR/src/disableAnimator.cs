/*
 * Freezes this object's Animator by disabling it delay seconds after Start, through a one-shot
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class disableAnimator : MonoBehaviour {

    public float delay = 1;

	// Use this for initialization
	void Start () {
        StartCoroutine(doDestroy());
	}
	
	IEnumerator doDestroy()
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Animator>().enabled = false;
    }
}
