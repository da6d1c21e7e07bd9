using UnityEngine;
using Rewired;

public class ControllerVibrationHelper : MonoBehaviourSingleton<ControllerVibrationHelper>
{
    Player m_RewiredPlayer;

    /// <summary>
    /// The player is fetched at Start if Rewired is ready; otherwise DoVibration fetches it once
    /// Rewired is.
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
        if (m_RewiredPlayer == null && ReInput.isReady)
        {
            m_RewiredPlayer = ReInput.players.GetPlayer(0);
        }
        // Vibrates motor 0, and only when the option value is exactly 1 and input is ready.
        if (optionsManager.vibrationValue == 1 && m_RewiredPlayer != null)
        {
            m_RewiredPlayer.SetVibration(0, a_Strength, a_Duration);
        }
    }
}
