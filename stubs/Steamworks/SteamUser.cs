// Stand-in for Steam's SteamUser: the id of the user the process acts as (SteamHost.CurrentUser)
// and voice. The microphone hears only what SteamHost.Speak gives it; GetVoice hands all of that
// out at once, or answers k_EVoiceResultBufferTooSmall with the sizes needed. Voice here travels
// uncompressed (16-bit PCM), so the compressed and uncompressed copies are the same bytes and
// DecompressVoice copies them as they are.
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
		internal static byte[] m_Heard = new byte[0];	// heard while recording, not yet given by GetVoice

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
			m_Heard = new byte[0];
		}

		public static EVoiceResult GetVoice(bool a_WantCompressed, byte[] a_DestBuffer, uint a_DestBufferSize, out uint a_BytesWritten, bool a_WantUncompressed, byte[] a_UncompressedDestBuffer, uint a_UncompressedDestBufferSize, out uint a_UncompressedBytesWritten, uint a_UncompressedSampleRate)
		{
			uint _Size = (uint)m_Heard.Length;
			a_BytesWritten = a_WantCompressed ? _Size : 0;
			a_UncompressedBytesWritten = a_WantUncompressed ? _Size : 0;
			if (!m_IsRecording || _Size == 0)
			{
				a_BytesWritten = a_UncompressedBytesWritten = 0;
				return m_IsRecording ? EVoiceResult.k_EVoiceResultNoData : EVoiceResult.k_EVoiceResultNotRecording;
			}
			if ((a_WantCompressed && (a_DestBufferSize < _Size || a_DestBuffer.Length < _Size)) || (a_WantUncompressed && (a_UncompressedDestBufferSize < _Size || a_UncompressedDestBuffer.Length < _Size)))
			{
				return EVoiceResult.k_EVoiceResultBufferTooSmall;
			}
			if (a_WantCompressed)
			{
				System.Array.Copy(m_Heard, a_DestBuffer, _Size);
			}
			if (a_WantUncompressed)
			{
				System.Array.Copy(m_Heard, a_UncompressedDestBuffer, _Size);
			}
			m_Heard = new byte[0];
			return EVoiceResult.k_EVoiceResultOK;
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
