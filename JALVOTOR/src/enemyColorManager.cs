using UnityEngine;

/// <summary>
/// Tints the shared enemy materials toward the planet's ground colour once colorManager has
/// applied a palette.
/// </summary>
public class enemyColorManager : MonoBehaviour {
	public Material[] enemyMaterials = new Material[0];
	[Range(0, 1)]
	public float colorBlend = 0.5f;

	public void setupColors() {
		for (int i = 0; i < enemyMaterials.Length; i++) {
			enemyMaterials[i].color = Color.Lerp(Color.white, colorManager.groundColor, colorBlend);
		}
	}
}
