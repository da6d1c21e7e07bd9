using UnityEngine;

public static class FloatExtensions
{
    /// <summary>
    /// Remaps float from ranges
    /// </summary>
    /// <returns>The remaped value.</returns>
    /// <param name="value">The value to remap.</param>
    /// <param name="from1">Range 1 Low</param>
    /// <param name="to1">Range 1 High</param>
    /// <param name="from2">Range 2 Low</param>
    /// <param name="to2">Range 2 High</param>
	public static float Remap(this float value, float from1, float to1, float from2, float to2) 
    {
		// No clamping: Remap(15, 0, 10, 0, 100) gives 150. Equal from1 and to1 divide by zero.
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}
}
