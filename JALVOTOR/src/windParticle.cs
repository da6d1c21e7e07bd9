/*
 * Sets up a wind particle system from the shared atmosphere values when enabled and again after a
 * level loads, and keeps its rotation fixed to the world axes every frame.
 */
using UnityEngine;

public class windParticle : MonoBehaviour {
	public ParticleSystem system;
	public Transform particlePos;

	void OnEnable () {
		// Example: wind speed 50 gives start speed 5 and a constant 500 particles per second.
		system.startSpeed = atmosphereManager.windSpeed / 10;
        float em = atmosphereManager.windSpeed * 10f;
        ParticleSystem.MinMaxCurve emiss = system.emission.rate;
        emiss.mode = ParticleSystemCurveMode.Constant;
        emiss.constantMin = em;
        emiss.constantMax = em;
        ParticleSystem.EmissionModule emission = system.emission;
        emission.rate = emiss;
        // Multiplying a Color by a float scales alpha too, so density 50 gives the foliage color
        // at half brightness and half opacity.
        system.startColor = (colorManager.foliageColor * (atmosphereManager.atmosphereDensity / 100f));
	}	

	void OnLevelWasLoaded(int level)
    {
		system.startSpeed = atmosphereManager.windSpeed / 10;
        float em = atmosphereManager.windSpeed * 10f;
        ParticleSystem.MinMaxCurve emiss = system.emission.rate;
        emiss.mode = ParticleSystemCurveMode.Constant;
        emiss.constantMin = em;
        emiss.constantMax = em;
        ParticleSystem.EmissionModule emission = system.emission;
        emission.rate = emiss;
        system.startColor = (colorManager.foliageColor * (atmosphereManager.atmosphereDensity / 100f));
    }

	// Update is called once per frame
	void Update () {
		// Resetting each frame keeps the emitter aligned with the world axes however its parent
		// turns.
		transform.rotation = Quaternion.Euler (0f, 0f, 0f);
	}
}
