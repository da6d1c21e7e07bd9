/*
 * Capping the node hides an optional object; gizmo rays show its facing in the editor.
 */
using UnityEngine;

public class nodeManager : MonoBehaviour
{
    public GameObject disableWhenCapped;
    public void nodeCapped()
    {
        if (disableWhenCapped)
        {
            disableWhenCapped.SetActive(false);
        }
    }

    void OnDrawGizmos()
    {
        // Red ray 10 units forward, green rays 3 units to each side.
        Debug.DrawRay(transform.position, transform.forward * 10, Color.red);
        Debug.DrawRay(transform.position, transform.right * 3, Color.green);
        Debug.DrawRay(transform.position, -transform.right * 3, Color.green);
    }

}
