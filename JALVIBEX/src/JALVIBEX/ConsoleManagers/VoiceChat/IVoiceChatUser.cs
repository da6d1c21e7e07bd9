namespace JALVIBEX.ConsoleManagers.VoiceChat
{
	/// <summary>
	/// The interface for a user in a voice communication session
	/// </summary>
	public interface IVoiceChatUser
	{
		/// <summary>
		/// Gets the user ID of this voice chat user
		/// </summary>
		string UserUniqueID {
			get;
		}

		/// <summary>
		/// Returns TRUE if this player is current talking (so the game can show an icon or something)
		/// </summary>
		bool IsPlayerTalking {
			get;
		}

		/// <summary>
		/// Returns TRUE if this player is muted (so the game can update UI, such as a mute icon)
		/// </summary>
		bool IsPlayerMuted {
			// Mute changes only through ToggleMutePlayer, so read this first; toggling twice
			// restores the original state.
			get;
		}

		/// <summary>
		/// Toggles the voice chat mute for this player
		/// </summary>
		void ToggleMutePlayer();

		/// <summary>
		/// If this TRUE, the game only hears this multiplayer user if they've pressed the PTT. Ensures that other players can't hear them at all times
		/// </summary>
		bool HasPlayerPushedToTalk
		{
			// Set-only, so callers cannot read it back and must keep their own copy if they need
			// it.
			set;
		}
	}
}
