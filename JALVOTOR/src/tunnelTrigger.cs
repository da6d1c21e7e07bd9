/*
 * Marks the player as inside or outside a tunnel when the player enters a trigger flagged as
 * entrance or exit, turning weather off at entrances and back on at exits. The tunnel flag is set
 * true only while the player is in morphite form; in any other form it is cleared. With
 * forceExitForm set, the player is also forced out of morphite form after the flag is updated.
 */
using UnityEngine;

public class tunnelTrigger : MonoBehaviour
{
    public tTriggerType tunnelTriggerType;
    public bool forceExitForm;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Weather changes whatever form the player is in.
            checkWeather();

            playerControls player = playerControls.player.GetComponent<playerControls>();

            if (player.morphiteForm)
            {
                if (tunnelTriggerType == tTriggerType.entrance)
                {
                    playerControls.inTunnel = true;
                }

                if (tunnelTriggerType == tTriggerType.exit)
                {
                    playerControls.inTunnel = false;
                }
            }
            else //not using morphite, so no tunnel effect.
            {
                playerControls.inTunnel = false;
            }

            if (forceExitForm)
            {
                playerControls.player.GetComponent<playerControls>().setMorphiteFormState(false);
            }
        }
    }

    //weather control added 
    public void checkWeather()
    {
        if (tunnelTriggerType == tTriggerType.exit)
        {
            weatherManager.weatherSys.turnOnWeather();
        }

        if (tunnelTriggerType == tTriggerType.entrance)
        {
            weatherManager.weatherSys.turnOffWeather();
        }
    }

    [System.Serializable]
    public enum tTriggerType
    {
        entrance,
        exit
    };


}
