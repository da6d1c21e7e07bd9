using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class staticLandingPoint : MonoBehaviour
{
    private podManager target;
    public Vector3 landRotation = new Vector3(0, 90, 0);

    //Uses coroutine to find the drop pod because it doesn't register instance of the pod before the dropPoint is setup occasionally
    void Start()
    {
        StartCoroutine(findDropPod());
    }

    IEnumerator findDropPod()
    {
        int counter = 0;
        // Polls once per frame for up to 500 frames. If no pod appears, the drop point is never
        // set.
        while (!target && counter < 500)
        {
            target = podManager.pod;
            counter++;
            yield return new WaitForEndOfFrame();
        }

        if (target)
        {
            target.setDropPoint(transform.position, landRotation, false);
        }
    }
}
