namespace JALVIBEX.ConsoleManagers.ProfanityFilter
{
	/// <summary>
	/// Profanity checks have no manager here: only the request type that IProfanityFilterModule takes.
	/// </summary>
	public class ProfanityFilterManager
	{
		public class ProfanityRequestItem
		{
		}
	}
}
