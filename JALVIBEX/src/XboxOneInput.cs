using UnityEngine;

/// <summary>
/// Every query returns a fixed zero, false or no-op result, and nothing here ever raises
/// OnGamepadStateChange, so callers see no gamepads.
/// </summary>
public static class XboxOneInput
{
	public delegate void OnGamepadStateChangeEvent(uint ctrlIndex, bool isConnected);
	public static OnGamepadStateChangeEvent OnGamepadStateChange;
    public static ulong GetControllerId(uint joystickId)
    {
        // 0 comes back for every input, so ids cannot tell controllers apart.
        return 0;
    }
	public static uint GetGamepadIndexFromGamepadButton(XboxOneKeyCode key)
	{
        return 0;
    }
	public static uint GetJoystickId(ulong controllerId)
    {
        return 0;
    }
	public static bool GetKey(XboxOneKeyCode key)
	{
        return false;
    }
	public static bool GetKeyDown(XboxOneKeyCode key)
	{
        return false;
    }
	public static bool GetKeyUp(XboxOneKeyCode key)
	{
        return false;
    }
	public static uint GetNumActiveGamepads()
	{
        return 0;
    }
	public static int GetUserIdForGamepad(uint joystickId)
	{
        return 0;
	}
	public static bool IsGamepadActive(uint joystickId)
	{
        return false;
    }
    /// <summary>
    /// Determines whether the specified event kind is enabled
    /// Global speech access allows for "speech to action" on every page of the title,
    /// and unlike other speech commands, it is also supported in game mode.
    /// By default, global speech events are disabled. They are enabled for Kinect devices on application start.
    /// </summary>
    /// <returns>True if the event is enabled; false otherwise</returns>
    /// <param name="eventKind">The kind of event for which to query whther it is enabled</param>
    public static bool IsGlobalSpeechEnabled(XboxOneGlobalSpeechEventKind eventKind)
    {
        // Always false, whatever SetGlobalSpeechEnabled was given, since that call stores nothing.
        return false;
    }
	public static bool RemapGamepadToIndex(uint currentJoystickId, uint newJoystickId)
	{
        return false;
    }
	/// <summary>
	/// Enables or disables an event or group of events
    /// By default, global speech events are disabled. They are enabled for Kinect devices on application start.
    /// If a global speech event is enabled for a game, all future instances of the game, including cloned games, will have global speech commands respected.
    /// </summary>
	/// <param name="eventKind">The kind of event for which to enable global speech access</param>
    /// <param name="isEnabled">True if the event is enabled; false otherwise</param>
    public static void SetGlobalSpeechEnabled(XboxOneGlobalSpeechEventKind eventKind, bool isEnabled)
    {
        return;
    }

    /// <summary>
    /// Fires for a global speech event; see the Tips and Tricks guidance on supported events
    /// This event is valid only in title mode.
    /// </summary>
    /// <param name="eventKind">The enumerated event name</param>
    public delegate void GlobalSpeechEvent(XboxOneGlobalSpeechEventKind eventKind);

    /// <summary>
    /// Fires for a global speech event; see the Tips and Tricks guidance on supported events
    /// This event is valid only in title mode.
    /// </summary>
    public static GlobalSpeechEvent OnGlobalSpeechEvent;

}
