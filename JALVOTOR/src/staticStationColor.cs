/*
 * Gives a scene randomly picked colors. Each nonempty array supplies one entry to the matching
 * static colorManager value, with skyColor feeding cameraColor, and the atmosphere manager is then
 * refreshed.
 */
using UnityEngine;
using System.Collections;

public class staticStationColor : MonoBehaviour {

    /// <summary>
    /// Each holds one black entry by default, so without setup the fog, ambient and camera colors
    /// become black.
    /// </summary>
    public Color[] fogColor = new Color[]{Color.black};
    public Color[] skyColor = new Color[]{ Color.black };
    public Color[] ambientColor = new Color[]{ Color.black };

    /// <summary>
    /// Empty by default, so these three colorManager values keep what they held unless colors are
    /// assigned.
    /// </summary>
    public Color[] rockColor = new Color[0];
    public Color[] groundColor = new Color[0];
    public Color[] wallColor = new Color[0]; 

	void Start () {
        StartCoroutine(delayChange());
    }

    IEnumerator delayChange() {
        // Colors are written 0.1 s after Start, then updateTerrainColors and resetGameColors apply them.
        yield return new WaitForSeconds(0.1f);

        if (fogColor.Length > 0)
        {
            // Integer Random.Range excludes the length; for example, Length 3 gives index 0, 1 or
            // 2.
            colorManager.fogColor = fogColor[(Random.Range(0, fogColor.Length))];
        }
        if (ambientColor.Length > 0)
        {
            colorManager.ambientColor = ambientColor[(Random.Range(0, ambientColor.Length))];
        }
        if (skyColor.Length > 0)
        {
            colorManager.cameraColor = skyColor[(Random.Range(0, skyColor.Length))];
        }


        if (rockColor.Length > 0)
        {
            colorManager.rockColor = rockColor[(Random.Range(0, rockColor.Length))];
        }
        if (groundColor.Length > 0)
        {
            colorManager.groundColor = groundColor[(Random.Range(0, groundColor.Length))];
        }
        if (wallColor.Length > 0)
        {
            colorManager.wallColor = wallColor[(Random.Range(0, wallColor.Length))];
        }
        atmosphereManager.atmosphere.updateTerrainColors();
        atmosphereManager.atmosphere.resetGameColors();
    }
}
