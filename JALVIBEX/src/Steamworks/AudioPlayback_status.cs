/*
 * Playback states numbered from 0, so Undefined is the enum's default value.
 */
namespace Steamworks
{
	public enum AudioPlayback_Status
	{
		AudioPlayback_Undefined = 0,
		AudioPlayback_Playing = 1,
		AudioPlayback_Paused = 2,
		AudioPlayback_Idle = 3,
	}
}
