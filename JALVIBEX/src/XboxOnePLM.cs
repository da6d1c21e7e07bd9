using System;
using UnityEngine;

/// <summary>
/// Lifecycle queries return fixed values: never constrained, a Launch activation, the Running state
/// and Full resources. No event here is ever raised.
/// </summary>
public static class XboxOnePLM
{
	public delegate void SuspendingEvent();
	public delegate void ResumingEvent(double secondsSuspended);
	public delegate void ActivationEvent(ActivatedEventArgs args);
	public delegate void ResourceAvailabilityChangedEvent(bool amConstrained);
	public delegate void WindowActivatedChangedEvent(XboxOneCoreWindowActivationState windowActivationState);
	public delegate void GPUAvailabilityChangedEvent(XboxOneResourceAvailability availability);

    /// <summary>
    /// This event is raised when we are about to suspend the application
    /// </summary>
    public static SuspendingEvent OnSuspendingEvent;

    /// <summary>
    /// This event is raised when we are resuming from suspension on the CPU
    /// </summary>
    public static ResumingEvent OnResumingEvent;

    /// <summary>
    /// This event is raised whenever the user launches off of a URI to a title, or through
    /// a voice command or underlined text command
    /// </summary>
    public static ActivationEvent OnActivationEvent;

    /// <summary>
    /// This event is raised when the resource budget available to the application is shifted between the game and the system
    /// While the app is constrained, it should release any resources it can
    /// </summary>
    public static ResourceAvailabilityChangedEvent OnResourceAvailabilityChangedEvent;

    /// <summary>
    /// This event is raised when the application's window is either Activated/when focus is gained by the application
    /// or deactivated/when focus is lost by the application
    /// </summary>
    public static WindowActivatedChangedEvent OnWindowActivatedChangedEvent;

    /// <summary>
    /// This event is raised when the GPU availability is changed for the application
    /// </summary>
    public static GPUAvailabilityChangedEvent OnGPUAvailabilityChangedEvent;

    /// <summary>
    /// Returns true if the application is in a Constrained Execution Environment/
    /// CEE
    /// </summary>
    /// <returns>True if application is in a CEE</returns>
    public static bool AmConstrained() { return false; }

    /// <summary>
    /// Tell the CoreApplication/OS that we are ready to suspend
    /// </summary>
    public static void AmReadyToSuspendNow() { }

	/// <summary>
    /// Get the launch/activation kind
    /// </summary>
    /// <returns>The XboxOneActivationKind</returns>
    public static XboxOneActivationKind GetActivationKind() { return XboxOneActivationKind.Launch; }

	public static XboxOneApplicationExecutionState GetPreviousExecutionState() 
    { 
        // Running comes back every time, so resume-specific paths never trigger through this call.
        return XboxOneApplicationExecutionState.Running; 
    }

    /// <summary>
    /// Get the current ResourceAvailability
    /// </summary>
    /// <returns>Resource Availability - Full or Constrained</returns>
    public static XboxOneResourceAvailability GetResourceAvailability()
    {
        return XboxOneResourceAvailability.Full;
    }

    /// <summary>
    /// The arguments are ignored and OnActivationEvent is not raised.
    /// </summary>
    public static void OnActivatedImpl(int kind, int previousstate, string tileid, string uri, string arguments)
    {
    }
}

/// <summary>
/// The properties are plain settable values with no checks; nothing in this code creates one.
/// </summary>
public class ActivatedEventArgs
{
    /// <summary>
    /// Gets the ActivationKind for this Application activation
    /// </summary>
    public XboxOneActivationKind Kind { get; set; }
    /// <summary>
    /// Gets the ApplicationExecution state for teh Application activation
    /// </summary>
    public XboxOneApplicationExecutionState PreviousExecutionState { get; set; }
}

/// <summary>
/// Specialized Activation arguments for Protocol activations
/// </summary>
public class ProtocolActivatedEventArgs : ActivatedEventArgs
{
    /// <summary>
    /// Gets the URI that was passed to the application
    /// </summary>
    public Uri URI { get; set; }
}
