namespace JALVIBEX.ConsoleManagers.ProfanityFilter
{
	/// <summary>
	/// Takes no callback, so the returned bool is the only direct result.
	/// </summary>
	public interface IProfanityFilterModule : IModularModuleBase
	{
		/// <summary>
		/// Called to detect profanity in the supplied text
		/// </summary>
		/// <param name="a_ProfanityRequestItem">A class containing information about the text to check for profanity</param> 
		bool DetectProfanityAsync(ProfanityFilterManager.ProfanityRequestItem a_ProfanityRequestItem);
	}
}
