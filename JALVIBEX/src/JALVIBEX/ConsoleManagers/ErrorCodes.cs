namespace JALVIBEX.ConsoleManagers
{
	/// <summary>
	/// Codes that the console managers print in their logs, so a log line can be traced to its place.
	/// </summary>
	public static class ErrorCodes
	{
		public enum eConsoleManagersErrorCodes
		{
			Steam_VoiceChatManager_PossibleMemoryLeak,
		}
	}
}
