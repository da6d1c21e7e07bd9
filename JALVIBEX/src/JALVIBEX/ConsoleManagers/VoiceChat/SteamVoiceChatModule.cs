/*
 * Captures microphone audio through the Steam voice API, sends it peer to peer to the other
 * members of the current Steam multiplayer session, and plays what they send back through one
 * AudioSource per sender. The owning manager calls Initialise first, then StartVoiceChat, then
 * UpdateLoop every frame. While a session is set, UpdateLoop both sends and receives; outside a
 * session it only measures the microphone level for the manager. The send, receive and level paths
 * all convert into the one shared m_RawVoiceChatData array, so each result is used before the next
 * conversion overwrites it. Talk times, audio sources and mute flags are kept per player ID
 * string, and EndVoiceChat clears all three.
 */
using UnityEngine;
using System.Collections.Generic;
using JALVIBEX.ConsoleManagers.MPSession;
using Steamworks;

namespace JALVIBEX.ConsoleManagers.VoiceChat
{
	public class SteamVoiceChatModule : IVoiceChatModule 
	{
		/// <summary>
		/// Set by Initialise. UpdateLoop reads its open-mic threshold and writes its level, so
		/// Initialise must run before the first update.
		/// </summary>
		private VoiceChatManager m_VoiceChatManager = null;

		/// <summary>
		/// Compressed voice output of GetVoice. The array is replaced by a larger one when Steam
		/// reports it too small, and it is never shrunk.
		/// </summary>
		private const uint VOICE_CHAT_BUFFER_SIZE = 8192;
		private byte[] m_VoiceChatBuffer = new byte[VOICE_CHAT_BUFFER_SIZE];
		private uint m_NumVoiceChatBytesWritten = 0;
		/// <summary>
		/// This is a byte count, so the number of 16-bit samples is half of it.
		/// </summary>
		private uint m_NumUncompressedVoiceChatBytesWritten = 0;	// can be used to write/retrieve raw PCM audio 16 bit, little endian (signed) at 11025 Hz.

		/// <summary>
		/// Holds one incoming P2P packet at a time. It is grown to the packet size when a bigger
		/// packet arrives.
		/// </summary>
		private const uint INCOMING_DATA_BUFFER_SIZE = 8192;
		private byte[] m_IncomingDataBuffer = new byte[INCOMING_DATA_BUFFER_SIZE];
		private uint m_NumIncomingDataBytes = 0;

		/// <summary>
		/// 22 * 1024 = 22528 bytes. That is more than the 22050 bytes of one second of 16-bit mono
		/// audio at 11025 Hz, which is all that CalculateFloatArrayFromBytes ever reads.
		/// </summary>
		private const uint VOICE_CHAT_DECOMPRESSED_BUFFER_SIZE = 22 * 1024;
		private byte[] m_VoiceChatDecompressedBuffer = new byte[VOICE_CHAT_DECOMPRESSED_BUFFER_SIZE];

		/// <summary>
		/// One second of samples at 11025 Hz. This matches the length of each playback clip, so
		/// SetData fills the whole clip.
		/// </summary>
		private float[] m_RawVoiceChatData = new float[11025];
		/// <summary>
		/// Uncompressed copy of the local capture, used only to measure how loud the speaker is.
		/// </summary>
		private byte[] m_UnCompressedBuffer = new byte[VOICE_CHAT_DECOMPRESSED_BUFFER_SIZE];


		/// <summary>
		/// Each AudioSource is created the first time a packet arrives from that sender and lives
		/// until EndVoiceChat.
		/// </summary>
		private Dictionary<string, AudioSource> m_VoiceChatAudioSources = new Dictionary<string, AudioSource>();			// This is a dictionary of possible AudioSources that we play output data to for other players in the game.
		private Dictionary<string, float> m_LastReceivedVoiceDataFromPlayers = new Dictionary<string, float>();				// This is a dictionary of player unique IDs and the last time we received voice chat data from that player.
		private Dictionary<string, bool> m_MutedPlayersDictionary = new Dictionary<string, bool>();

		/// <summary>
		/// Null outside a Steam session, and UpdateLoop then skips sending and receiving.
		/// </summary>
		private SteamMultiplayerSession m_CurrentSteamMultiplayerSession = null;
		/// <summary>
		/// Holding the Callback object keeps the registration made in Initialise alive.
		/// </summary>
		protected Callback<P2PSessionRequest_t> m_P2PSessionRequest;
		/// <summary>
		/// Set through SetHasPushedToTalk. While it is false, nothing is captured for sending.
		/// </summary>
		private bool m_IsPushToTalkDown = false;

		private bool m_ChatIsOn = false;	// used so that we can still grab spectrum data when the microphone is still open even if we are not currently multiplayer.

		/// <summary>
		/// Time.time of the last capture loud enough to pass the open-mic threshold. Sending
		/// carries on for 2 seconds after it.
		/// </summary>
		private float m_LastOpenMicAllowedTime = 0.0f;




		//____________________
		public void Initialise (MonoBehaviour a_VoiceChatManagerMB)
		{
			// Looks up the manager on the GameObject that was passed in.
			m_VoiceChatManager = a_VoiceChatManagerMB.GetComponent<VoiceChatManager>();

			// Accepting incoming session requests is what lets other peers' voice packets reach
			// the receive loop.
			m_P2PSessionRequest = Callback<P2PSessionRequest_t>.Create(OnP2PSessionRequest);
		}

		//___________
		public void Shutdown ()
		{
			
		}

		//_________________________________________
		public void StartVoiceChat (System.Action a_OnVoiceChatStarted)
		{
			// A Steam exception is swallowed and m_ChatIsOn then stays false. The callback below
			// still runs, so callers can't tell whether recording started.
			try
			{
				SteamUser.StartVoiceRecording ();	// NOTE: To avoid allocation, GetVoice should be called frequently while voice is actively being recorded.

				// Lets UpdateLoop measure the level even when no session is set.
				m_ChatIsOn = true;
			}
			catch(System.Exception)
			{
			}

			if(a_OnVoiceChatStarted != null)
			{
				a_OnVoiceChatStarted();
			}
		}

		//________________
		public void EndVoiceChat ()
		{
			// If stopping the recording throws, all the cleanup below is skipped as well.
			try
			{
				SteamUser.StopVoiceRecording ();

				m_ChatIsOn = false;

				foreach(KeyValuePair<string, AudioSource> l_Entry in m_VoiceChatAudioSources)
				{
					if(l_Entry.Value != null)
					{
						// Destroys only the AudioSource components added by SetupNewAudioSource,
						// not the manager's GameObject.
						GameObject.Destroy (l_Entry.Value);
					}
				}
				m_VoiceChatAudioSources.Clear();

				m_LastReceivedVoiceDataFromPlayers.Clear();

				// Mutes are forgotten too, so a restarted chat hears everyone.
				m_MutedPlayersDictionary.Clear();
			}
			catch(System.Exception)
			{
			}
		}


		//____________________
		public void UpdateLoop ()
		{
			try
			{
				if(m_CurrentSteamMultiplayerSession != null)
				{
					EVoiceResult l_Result;

					//-----------------------------------------------
					// SEND - If you are in a multiplayer session.
					if(m_IsPushToTalkDown)
					{
						// Asks for both the compressed data to send and the uncompressed data to
						// measure loudness, at 11025 Hz.
						l_Result = SteamUser.GetVoice (true, m_VoiceChatBuffer, VOICE_CHAT_BUFFER_SIZE, out m_NumVoiceChatBytesWritten, true, m_UnCompressedBuffer, VOICE_CHAT_DECOMPRESSED_BUFFER_SIZE, out m_NumUncompressedVoiceChatBytesWritten, 11025);	// NOTE: To avoid allocation, GetVoice should be called frequently while voice is actively being recorded.

						if(l_Result == EVoiceResult.k_EVoiceResultBufferTooSmall)
						{
							// Grows each buffer to the larger of the byte count GetVoice wrote
							// back and its current length, so no buffer shrinks, then retries
							// once. If the retry also fails, the switch does nothing and no audio
							// is sent this frame.
							m_VoiceChatBuffer = new byte[System.Math.Max(m_NumVoiceChatBytesWritten, (uint)m_VoiceChatBuffer.Length)];
							m_UnCompressedBuffer = new byte[System.Math.Max(m_NumUncompressedVoiceChatBytesWritten, (uint)m_UnCompressedBuffer.Length)];

							l_Result = SteamUser.GetVoice (true, m_VoiceChatBuffer, (uint)m_VoiceChatBuffer.Length, out m_NumVoiceChatBytesWritten, true, m_UnCompressedBuffer, (uint)m_UnCompressedBuffer.Length, out m_NumUncompressedVoiceChatBytesWritten, 11025);	// NOTE: To avoid allocation, GetVoice should be called frequently while voice is actively being recorded.
						}

						switch(l_Result)
						{
						case EVoiceResult.k_EVoiceResultOK:
							{
								CalculateFloatArrayFromBytes (m_UnCompressedBuffer, m_NumUncompressedVoiceChatBytesWritten);

								// The decibel value is divided by 10 before this comparison,
								// whereas the level path below stores it undivided.
								float l_LastDBLevel = AudioMeasure.GetDBValue(m_RawVoiceChatData) / 10.0f;
								// Sends while loud enough, and for 2 seconds after the last loud
								// capture. For example, if the threshold was passed at Time.time
								// 5.0, a quiet capture at 6.5 is still sent but one at 7.1 is not.
								if(l_LastDBLevel >= m_VoiceChatManager.m_OpenMicMinimumPercentage || Time.time - m_LastOpenMicAllowedTime < 2.0f)
								{
									// Records the local user as talking, so the same talking check
									// works for the local player.
									UpdateLastTimeTalkingForPlayer (MonoBehaviourSingletonPersistent<JALVIBEX.ConsoleManagers.User.ConsoleUserManager>.Instance.PrimaryUser.UserUniqueID);

									// Builds fresh user wrappers from the session on every send.
									List<JALVIBEX.ConsoleManagers.VoiceChat.IVoiceChatUser> l_UsersInChannel = GetVoiceChatUsers ();
									for (int i = 0; i < l_UsersInChannel.Count; i++)
									{
										JALVIBEX.ConsoleManagers.VoiceChat.SteamVoiceChatUser l_VoiceChatUser = l_UsersInChannel[i] as JALVIBEX.ConsoleManagers.VoiceChat.SteamVoiceChatUser;
										if(l_VoiceChatUser != null)
										{
											// Skips the local player, so nobody sends to
											// themselves.
											if(MonoBehaviourSingletonPersistent<JALVIBEX.ConsoleManagers.User.ConsoleUserManager>.Instance.PrimaryUser.UserUniqueID != l_VoiceChatUser.UserUniqueID)
											{
												// Unreliable, no-delay sends on channel 0, the same
												// channel the receive loop reads. A lost packet is
												// just a gap in the audio.
												SteamNetworking.SendP2PPacket (l_VoiceChatUser.SteamIDPlayer, m_VoiceChatBuffer, m_NumVoiceChatBytesWritten, EP2PSend.k_EP2PSendUnreliableNoDelay, 0);
											}
										}
									}

									if(l_LastDBLevel >= m_VoiceChatManager.m_OpenMicMinimumPercentage)
									{
										// Only a capture above the threshold refreshes the
										// 2-second window. Captures sent during the window don't
										// extend it.
										m_LastOpenMicAllowedTime = Time.time;
									}
								}
							}
							break;

						case EVoiceResult.k_EVoiceResultNotInitialized:
							break;

						default:
							break;
						}
					}
						
					//----------
					// RECEIVE
					while(SteamNetworking.IsP2PPacketAvailable (out m_NumIncomingDataBytes, 0))
					{
						// Grows the buffer to the packet size. It never shrinks.
						if(m_IncomingDataBuffer.Length < m_NumIncomingDataBytes)
						{
							m_IncomingDataBuffer = new byte[m_NumIncomingDataBytes];
						}

						uint l_BytesRead = 0;

						CSteamID l_PlayerSteamID;
						if(SteamNetworking.ReadP2PPacket (m_IncomingDataBuffer, m_NumIncomingDataBytes, out l_BytesRead, out l_PlayerSteamID, 0))
						{
							// Senders are keyed by the decimal form of their 64-bit Steam ID, the
							// same string SteamVoiceChatUser.UserUniqueID produces.
							string l_CSteamIDString = l_PlayerSteamID.m_SteamID.ToString();

							// A muted sender's packet is still read, which removes it from the
							// queue, but it is not decompressed or played.
							if(!GetIsPlayerMuted(l_CSteamIDString))
							{
								uint l_DecompressedBufferSize = 0;
								EVoiceResult l_DecompressResult = SteamUser.DecompressVoice (m_IncomingDataBuffer, l_BytesRead, m_VoiceChatDecompressedBuffer, (uint)m_VoiceChatDecompressedBuffer.Length, out l_DecompressedBufferSize, 11025);
								if(l_DecompressResult == EVoiceResult.k_EVoiceResultBufferTooSmall)
								{
									// Replaced by an array of the size DecompressVoice wrote back,
									// then decompressed once more.
									m_VoiceChatDecompressedBuffer = new byte[l_DecompressedBufferSize];

									l_DecompressResult = SteamUser.DecompressVoice (m_IncomingDataBuffer, l_BytesRead, m_VoiceChatDecompressedBuffer, (uint)m_VoiceChatDecompressedBuffer.Length, out l_DecompressedBufferSize, 11025);
								}


								if(l_DecompressResult == EVoiceResult.k_EVoiceResultOK)
								{
									CalculateFloatArrayFromBytes (m_VoiceChatDecompressedBuffer, l_DecompressedBufferSize);

									UpdateLastTimeTalkingForPlayer (l_CSteamIDString);

									AudioSource l_PlayerVoiceSource = GetAudioSourceForPlayer(l_CSteamIDString);
									// Each packet overwrites the one-second clip from its start
									// and restarts playback. A new packet therefore cuts off
									// whatever was still playing from that sender.
									l_PlayerVoiceSource.clip.SetData (m_RawVoiceChatData, 0);
									l_PlayerVoiceSource.Play();
								}
							}
						}
					}
				}
				else if(m_ChatIsOn)
				{
					// Passing false skips the compressed output. Only uncompressed audio is
					// requested here, to measure the level.
					EVoiceResult l_Result = SteamUser.GetVoice (false, null, 0, out m_NumVoiceChatBytesWritten, true, m_UnCompressedBuffer, VOICE_CHAT_DECOMPRESSED_BUFFER_SIZE, out m_NumUncompressedVoiceChatBytesWritten, 11025);	// NOTE: To avoid allocation, GetVoice should be called frequently while voice is actively being recorded.

					if(l_Result == EVoiceResult.k_EVoiceResultBufferTooSmall)
					{
						m_UnCompressedBuffer = new byte[System.Math.Max(m_NumUncompressedVoiceChatBytesWritten, (uint)m_UnCompressedBuffer.Length)];

						l_Result = SteamUser.GetVoice (false, null, 0, out m_NumVoiceChatBytesWritten, true, m_UnCompressedBuffer, (uint)m_UnCompressedBuffer.Length, out m_NumUncompressedVoiceChatBytesWritten, 11025);	// NOTE: To avoid allocation, GetVoice should be called frequently while voice is actively being recorded.
					}

					switch(l_Result)
					{
					case EVoiceResult.k_EVoiceResultOK:
						{
							CalculateFloatArrayFromBytes (m_UnCompressedBuffer, m_NumUncompressedVoiceChatBytesWritten);

							// Stored undivided, unlike the value compared in the send path.
							m_VoiceChatManager.m_LastDBLevel = AudioMeasure.GetDBValue(m_RawVoiceChatData);
						}
						break;

					case EVoiceResult.k_EVoiceResultNotInitialized:
						break;
					}
				}
			}
			catch(System.Exception)
			{
			}
		}

		//__________________________________________________
		private void CalculateFloatArrayFromBytes (byte[] a_VoiceBytes, uint a_NumBytes)
		{
			// Always fills all 11025 entries and reads at most 22050 bytes. a_NumBytes is a byte
			// count, not a sample count.
			for (int i = 0; i < m_RawVoiceChatData.Length; i++)
			{
				// Reads little-endian signed 16-bit samples and scales them to [-1, 1). For
				// example, bytes 0x00,0x80 give -32768, which becomes -1.0. Bytes 0xFF,0x7F give
				// 32767, which becomes about 0.99997. The cast to short is what makes the sign
				// right; without it, 0x8000 would be read as 32768. Samples past the bytes just
				// written are silence, so no earlier audio is played or measured again.
				m_RawVoiceChatData [i] = i * 2 + 1 < a_NumBytes ? (short)(a_VoiceBytes [i * 2] | a_VoiceBytes [i * 2 + 1] << 8) / 32768.0f : 0.0f;		// NOTE: Converts the data to a float.
			}
		}

		//______________________________________________________________
		public List<IVoiceChatUser> GetVoiceChatUsers ()
		{
			// Returns an empty list, never null, when there is no session. Session users that
			// aren't Steam users are left out.
			List<IVoiceChatUser> l_VoiceChatUsers = new List<IVoiceChatUser>();

			if(m_CurrentSteamMultiplayerSession != null)
			{
				List<JALVIBEX.ConsoleManagers.MPSession.IMultiplayerSessionUser> l_SessionUsers = m_CurrentSteamMultiplayerSession.MultiplayerSessionUsers;

				for (int i = 0; i < l_SessionUsers.Count; i++)
				{
					SteamMultiplayerSessionUser l_SteamPlayer = l_SessionUsers[i] as SteamMultiplayerSessionUser;
					if(l_SteamPlayer != null)
					{
						SteamVoiceChatUser l_VoiceChatUser = new SteamVoiceChatUser (l_SteamPlayer.SteamIDPlayer, this);
						l_VoiceChatUsers.Add (l_VoiceChatUser);
					}
				}
			}

			return l_VoiceChatUsers;
		}

		//_________________________________________________________________________________________
		public void MultiplayerSessionUpdated (JALVIBEX.ConsoleManagers.MPSession.IMultiplayerSession a_MultiplayerSession)
		{
			// The as cast leaves the field null for a session of any other type, which turns off
			// sending and receiving.
			m_CurrentSteamMultiplayerSession = a_MultiplayerSession as SteamMultiplayerSession;
		}

		//________________________________________________________________________________________________________________________________
		public void AddUserToChatChannel (JALVIBEX.ConsoleManagers.User.IConsoleUser a_ConsoleUser, int a_ChatChannel, System.Action a_OnUserAddedCallback)
		{
			// Channels are not used by this module; the callback is simply run.
			if(a_OnUserAddedCallback != null)
			{
				a_OnUserAddedCallback();
			}
		}

		//____________________________________________________________________________________________________________________________________
		public void RemoveUserFromChatChannel (JALVIBEX.ConsoleManagers.User.IConsoleUser a_ConsoleUser, int a_ChatChannel, System.Action a_OnUserRemovedCallback)
		{
			if(a_OnUserRemovedCallback != null)
			{
				a_OnUserRemovedCallback();
			}
		}

		//___________________________________________________________________________________________________________________________________________
		public void RemoveUserFromAllChatChannels (JALVIBEX.ConsoleManagers.User.IConsoleUser a_ConsoleUser, System.Action<List<int>> a_OnUserRemovedCallback)
		{
			if(a_OnUserRemovedCallback != null)
			{
				// Passes null instead of a list of channels.
				a_OnUserRemovedCallback(null);
			}
		}



		//_______________________________________________________________________________
		private void OnP2PSessionRequest (P2PSessionRequest_t a_Callback)
		{
			Debug.Log ("["+ErrorCodes.eConsoleManagersErrorCodes.Steam_VoiceChatManager_PossibleMemoryLeak+" - P2PSessionRequest] - "+a_Callback.m_steamIDRemote);

			// we'll accept a connection from anyone. This should all be handled on MM, so should be safe.
			SteamNetworking.AcceptP2PSessionWithUser(a_Callback.m_steamIDRemote);
		}




		//_________________________________________________________________________________________________
		private AudioSource GetAudioSourceForPlayer (string a_PlayerUniqueID)
		{
			// Creates one AudioSource per sender on first use, and it stays until EndVoiceChat.
			if(!m_VoiceChatAudioSources.ContainsKey(a_PlayerUniqueID))
			{
				m_VoiceChatAudioSources[a_PlayerUniqueID] = SetupNewAudioSource();
			}

			return m_VoiceChatAudioSources [a_PlayerUniqueID];
		}

		//______________________________________________________
		private AudioSource SetupNewAudioSource ()
		{
			// Added to the manager's own GameObject, so each new sender adds another component
			// there.
			AudioSource l_NewAudioSource = m_VoiceChatManager.gameObject.AddComponent<AudioSource>();

			l_NewAudioSource.dopplerLevel = 0.0f;
			l_NewAudioSource.loop = false;
			// With spatialBlend 0 and doppler at 0, the voice plays as plain 2D sound regardless
			// of position.
			l_NewAudioSource.spatialBlend = 0.0f;

			// One-second mono clip at 11025 Hz, not streamed, with the same length as
			// m_RawVoiceChatData.
			l_NewAudioSource.clip = AudioClip.Create ("VoiceChat", 11025, 1, 11025, false);

			return l_NewAudioSource;
		}

		//__________________________________________________________________________
		private void UpdateLastTimeTalkingForPlayer (string a_PlayerUniqueID)
		{
			// Uses realtimeSinceStartup, the clock that SteamVoiceChatUser.IsPlayerTalking
			// compares against. The open-mic window uses Time.time instead.
			m_LastReceivedVoiceDataFromPlayers [a_PlayerUniqueID] = Time.realtimeSinceStartup;
		}

		//___________________________________________________________________________________________
		public float GetLastTimeTalkingForPlayer (string a_PlayerUniqueID)
		{
			if(m_LastReceivedVoiceDataFromPlayers.ContainsKey (a_PlayerUniqueID))
			{
				return m_LastReceivedVoiceDataFromPlayers [a_PlayerUniqueID];
			}

			// -1 means nothing has been heard from this player yet. IsPlayerTalking tests for it.
			return -1;
		}

		//_____________________________________________________________________________________
		public void SetIsPlayerMuted (string a_PlayerUniqueID, bool a_IsMuted)
		{
			m_MutedPlayersDictionary [a_PlayerUniqueID] = a_IsMuted;
		}

		//_______________________________________________________
		public bool GetIsPlayerMuted (string a_PlayerUniqueID)
		{
			if(m_MutedPlayersDictionary.ContainsKey (a_PlayerUniqueID))
			{
				return m_MutedPlayersDictionary [a_PlayerUniqueID];
			}

			// A player with no entry counts as unmuted.
			return false;
		}

		//_________________________________________________
		public void SetHasPushedToTalk (bool a_PushToTalk)
		{
			// A single flag for the local microphone, shared by all users and not kept per player.
			m_IsPushToTalkDown = a_PushToTalk;
		}
	}
}
