/*
 * Enumerates session attribute value kinds, integer or string, and the named maximum attribute
 * sizes.
 */
namespace JALVIBEX.ConsoleManagers.PS4
{
	public enum PS4SessionAttributeType {
		INT					= 0,
		STRING				= 1
	}

	public enum PS4SessionAttributeMaxSize {
		MAX_SIZE_12			= 2,
		MAX_SIZE_28			= 4,
		MAX_SIZE_60			= 8,
		MAX_SIZE_124		= 16,
		MAX_SIZE_252		= 32
	}
}
