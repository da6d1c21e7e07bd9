/*
 * Two single-byte fields in sequential layout with 1-byte packing, so no padding is inserted.
 */
namespace Steamworks
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
	public struct ControllerDigitalActionData_t
	{
		public byte bState;
		public byte bActive;
	}
}
