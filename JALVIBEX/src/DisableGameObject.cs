/*
 * When enabled, either hides its own GameObject, first activating m_AlternateObject in its place
 * and then deactivating and/or destroying itself according to m_Disable and m_Destroy, or, if
 * nothing was hidden and m_Destroy is set, destroys the alternate object instead. Split-screen
 * state comes from a static delegate shared by every instance.
 */
using UnityEngine;
using System;

public class DisableGameObject : MonoBehaviour
{
    public bool m_Disable = true;
    public bool m_Destroy = false;
    public bool m_HideOnIOS = false;
    public bool m_HideOnTVOS = false;
    public bool m_HideOnAndroid = false;
    public bool m_HideOnShield = false;
    public bool m_HideOnPC = false;
    public bool m_HideOnWebPlayer = false;
    public bool m_HideOnConsole = false;
    public bool m_HideOnPS4 = false;
    public bool m_HideOnXB1 = false;
    public bool m_HideOnWiiU = false;
    public bool m_HideOnSwitch = false;
    public bool m_HideOnWindows10 = false;
    public bool m_HideOnVR = false;
    public bool m_HideOnPSVR = false;
    public bool m_HideOnOculusVR = false;
    public bool m_HideOnSteamVR = false;
    public bool m_HideOnSplitScreen = false;
    public bool m_HideOnPerfLow = false;
    public bool m_HideOnPerfStandard = false;
    public bool m_HideOnPerfHigh = false;
    public bool m_HideOnPerfUltra = false;
    public GameObject m_AlternateObject = null;

    /// <summary>
    /// Static and assigned from outside; while it is null, split screen always reads as off.
    /// </summary>
    public static Func<bool> m_IsInSplitScreenMode = null;

    /// <summary>
    /// An exception thrown by the delegate is swallowed and treated as not being in split screen.
    /// </summary>
    bool ShouldHideOnSplitScreen()
    {
        if(m_HideOnSplitScreen)
        {
            bool isInSplitScreenMode = false;
            if(m_IsInSplitScreenMode != null)
            {
                try
                {
                    isInSplitScreenMode = m_IsInSplitScreenMode();
                }
                catch(Exception)
                {
                    isInSplitScreenMode = false;
                }
            }

            return isInSplitScreenMode;
        }

        return false;
    }

    /// <summary>
    /// Runs on every enable, so the check is repeated each time the object is re-activated.
    /// </summary>
    void OnEnable()
    {
        if(m_HideOnPC)
        {
            HideOrDestroyObject();
        }
        else if(ShouldHideOnSplitScreen())
        {
            HideOrDestroyObject();
        }

        // Destroy the alternate object if nothing was hidden
        else if(m_AlternateObject != null && m_Destroy)
        {
            UnityEngine.Object.Destroy(m_AlternateObject);
        }
    }

    /// <summary>
    /// The alternate object is activated before this one is turned off. Object.Destroy is deferred
    /// until the end of the frame, so with both flags set the object is deactivated now and removed
    /// later.
    /// </summary>
    private void HideOrDestroyObject()
    {
        if(m_AlternateObject != null)
        {
            m_AlternateObject.SetActive(true);
        }

        if(m_Disable)
        {
            gameObject.SetActive(false);
        }

        if(m_Destroy)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
