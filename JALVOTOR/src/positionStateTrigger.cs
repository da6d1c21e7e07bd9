/*
 * On callEvent, puts an objectPositionState into the state named by setToState.
 */
using UnityEngine;

public class positionStateTrigger : MonoBehaviour {

    public objectPositionState targetState;

    [Header("Does not use trigger colliders. Requires callEvent from a puzzle script.")]
    public string setToState = "state1";

    public void callEvent()
    {
        if (targetState)
        {
            targetState.setState(setToState);
        }
        else
        {
            // Without an assigned target, it falls back to an objectPositionState on this object
            // and logs an error if there is none.
            objectPositionState st = GetComponent<objectPositionState>();

            if(st)
            {
                st.setState(setToState);
            }
            else
            {
                Debug.LogError("No objectPositionState found to use for positionStateTrigger!", gameObject);
            }
        }
    }
}
