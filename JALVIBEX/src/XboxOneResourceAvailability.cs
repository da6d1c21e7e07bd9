/// <summary>
/// Resource availability levels, where zero, the enum's default value, is Full.
/// </summary>
public enum XboxOneResourceAvailability
{
	Full							= 0,
	Contrained						= 1,
	FullWithExtendedSystemReserve	= 2,
}
