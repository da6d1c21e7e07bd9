using JALVIBEX.ConsoleManagers.MPSession;
using JALVIBEX.ConsoleManagers.User;
using System.Collections.Generic;
using System;

namespace JALVIBEX.ConsoleManagers.VoiceChat
{
	/// <summary>
	/// The interface for console voice communications
	/// </summary>
	public interface IVoiceChatModule : IModularModuleBase
	{
		/// <summary>
		/// Called when the game client is ready to show the voice chat interface
		/// </summary>
		/// <param name="a_OnVoiceChatStarted">This is called once VoiceChat has started</param>
		void StartVoiceChat(Action a_OnVoiceChatStarted);
		
		/// <summary>
		/// Called when the game is closed and the voice chat needs to shutdown
		/// </summary>
		void EndVoiceChat();
		
		/// <summary>
		/// Called whenever the game needs to update the voice chat (per game-loop basis)
		/// </summary>
		void UpdateLoop();
		
		/// <summary>
		/// Gets all of the available members signed in to the voice chat channel
		/// </summary>
		/// <returns>A list containing all users PLUS the voice chat enabled.</returns>
		List<IVoiceChatUser> GetVoiceChatUsers();
		
		/// <summary>
		/// Called when an update to the multiplayer session occurs (and thus changes VOIP users)
		/// </summary>
		/// <param name="a_MultiplayerSession">The updated session data</param>
		void MultiplayerSessionUpdated(IMultiplayerSession a_MultiplayerSession);

		/// <summary>
		/// Adds the specified console user to the chat channelindex
		/// </summary>
		/// <param name="a_ConsoleUser">The user to be added</param>
		/// <param name="a_ChatChannel">The chat channel index stored on the server</param>
		/// <param name="a_OnUserAddedCallback">Gives a callback for the user being successfully added</param>
		void AddUserToChatChannel(IConsoleUser a_ConsoleUser, int a_ChatChannel, Action a_OnUserAddedCallback);
		
		/// <summary>
		/// Removes the specified console user from the specified voice chat channel
		/// </summary>
		/// <param name="a_ConsoleUser">The user to remove</param>
		/// <param name="a_ChatChannel">The chat channel to be removed from on the server</param>
		/// <param name="a_OnUserRemovedCallback">Gives a callback for the user being successfully removed</param>
		void RemoveUserFromChatChannel(IConsoleUser a_ConsoleUser, int a_ChatChannel, Action a_OnUserRemovedCallback);
		
		/// <summary>
		/// Removes the specified console user from all voice chat channels (used for leaving a session and the user must be removed from all of their chat channels vs the one they are not using)
		/// </summary>
		/// <param name="a_ConsoleUser">The user to remove</param>
		/// <param name="a_OnUserRemovedCallback">Gives a callback for the user being successfully removed</param>
		void RemoveUserFromAllChatChannels(IConsoleUser a_ConsoleUser, Action<List<int>> a_OnUserRemovedCallback);
	}
}
