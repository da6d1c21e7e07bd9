using UnityEngine;

public class AudioMeasure
{
	/// <summary>
	/// Mean absolute sample times 1024; samples in -1..1 give 0..1024. Example: {0.5, -0.5} gives
	/// 512. An empty array divides by zero and yields NaN.
	/// </summary>
	public static float GetDBValue( float [] a_Samples )
	{
		float v = 0;
		
		// Get absolute value of the sample data.

		foreach( float f in a_Samples )
			v += Mathf.Abs(f);
		
		// Get the average.
		
		v /= a_Samples.Length;
		
		// Scale up so the end result is 0 - 1024 range instead of 0.f - 1.f
		
		return v *= 1024;
	}
}
