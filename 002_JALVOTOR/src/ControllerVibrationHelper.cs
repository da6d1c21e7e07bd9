using UnityEngine;
using Rewired;

public class ControllerVibrationHelper : MonoBehaviourSingleton<ControllerVibrationHelper>
{
    Player m_RewiredPlayer;

    /// <summary>
    /// The player is fetched only if Rewired is ready at Start; otherwise m_RewiredPlayer stays
    /// null.
    /// </summary>
    void Start()
    {
        if (ReInput.isReady)
        {
            m_RewiredPlayer = ReInput.players.GetPlayer(0);
        }
    }

    public void DoVibration(float a_Strength, float a_Duration)
    {
        // Vibrates motor 0, and only when the option value is exactly 1.
        if (optionsManager.vibrationValue == 1)
        {
            m_RewiredPlayer.SetVibration(0, a_Strength, a_Duration);
        }
    }
}
