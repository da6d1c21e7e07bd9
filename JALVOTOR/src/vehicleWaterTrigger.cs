using UnityEngine;

public class vehicleWaterTrigger : MonoBehaviour
{
    public basicVehicle targetVehicle;
    public interactionTypes interactionType;

    // Use this for initialization
    void Start()
    {
        //try to find target vehicle.
        if (!targetVehicle)
        {
            // Assumes a parent exists; a root object throws here.
            targetVehicle = transform.parent.GetComponent<basicVehicle>();
            if (!targetVehicle)
            {
                //if we can't find the target vehicle, then destroy this. Kind of seems like the appropriate behaviour.
                Object.Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Water")
        {
            if (interactionType == interactionTypes.floatAbove)
            {
                targetVehicle.enteredWater();
            }
            if (interactionType == interactionTypes.destroy)
            {
                // Destroying this trigger stops a second destruction call from further water
                // contacts.
                targetVehicle.vehicleDestroyed();
                Object.Destroy(gameObject);
            }
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Water")
        {
            if (interactionType == interactionTypes.floatAbove)
            {
                targetVehicle.exitedWater();
            }
        }
    }


    [System.Serializable]
    public enum interactionTypes
    {
        floatAbove,
        destroy
    };

}
