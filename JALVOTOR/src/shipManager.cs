using UnityEngine;

/// <summary>
/// The ship's fuel and hull on the starmap, with their maxima.
/// </summary>
public class shipManager : MonoBehaviour {
	public static float fuelMax = 100f;
	public static float fuel = 100f;
	public static float hullMax = 10f;
	public static float hullHealth = 10f;
}
