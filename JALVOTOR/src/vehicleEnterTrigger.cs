/*
 * Calls playerEnter on the linked vehicle when a collider both tagged and named "Player" enters
 * this trigger.
 */
using UnityEngine;

public class vehicleEnterTrigger : MonoBehaviour
{
    public basicVehicle vehicle;

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player" && other.name == "Player")
        {
            vehicle.playerEnter();
        }
    }

}
