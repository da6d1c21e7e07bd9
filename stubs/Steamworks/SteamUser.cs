// Stand-in for Steam's SteamUser: the id of the user the process acts as (SteamHost.CurrentUser)
// and voice. There is no microphone: recording only keeps its state, and GetVoice never has
// data. Voice here travels uncompressed (16-bit PCM), so DecompressVoice copies it as it is.
namespace Steamworks
{
	public enum EVoiceResult
	{
		k_EVoiceResultOK,
		k_EVoiceResultNotInitialized,
		k_EVoiceResultNotRecording,
		k_EVoiceResultNoData,
		k_EVoiceResultBufferTooSmall,
	}

	public static class SteamUser
	{
		internal static bool m_IsRecording = false;

		public static CSteamID GetSteamID()
		{
			return SteamHost.CurrentUser;
		}

		public static void StartVoiceRecording()
		{
			m_IsRecording = true;
		}

		public static void StopVoiceRecording()
		{
			m_IsRecording = false;
		}

		public static EVoiceResult GetVoice(bool a_WantCompressed, byte[] a_DestBuffer, uint a_DestBufferSize, out uint a_BytesWritten, bool a_WantUncompressed, byte[] a_UncompressedDestBuffer, uint a_UncompressedDestBufferSize, out uint a_UncompressedBytesWritten, uint a_UncompressedSampleRate)
		{
			a_BytesWritten = 0;
			a_UncompressedBytesWritten = 0;
			return m_IsRecording ? EVoiceResult.k_EVoiceResultNoData : EVoiceResult.k_EVoiceResultNotRecording;
		}

		public static EVoiceResult DecompressVoice(byte[] a_Compressed, uint a_CompressedSize, byte[] a_DestBuffer, uint a_DestBufferSize, out uint a_BytesWritten, uint a_SampleRate)
		{
			a_BytesWritten = a_CompressedSize;
			if (a_DestBufferSize < a_CompressedSize || a_DestBuffer.Length < a_CompressedSize)
			{
				return EVoiceResult.k_EVoiceResultBufferTooSmall;
			}
			System.Array.Copy(a_Compressed, a_DestBuffer, a_CompressedSize);
			return EVoiceResult.k_EVoiceResultOK;
		}
	}
}
