/*
 * Holds the current planet's atmosphere as static values that the light, wind particle and
 * scannable object scripts read, filled either from a seeded Unity Random or from saved values.
 * seedSetupAtmosphere seeds the global generator from the saved planet seed and picks the time of
 * day before calling setupAtmosphere, so generated values repeat for the same seed. generateInfo
 * chooses generating over loading, and the palette refresh on ColorManager runs last.
 */
using UnityEngine;

public class atmosphereManager : MonoBehaviourSingleton<atmosphereManager>{

	public colorManager ColorManager;
	public ParticleSystem clouds;
	public static int livability;
	public static float planetTemperature;
	public static float windSpeed;
	public static float atmosphereDensity = 50f;
	public static float surfaceIntensity;
	public static int timeOfDay;
    public bool generateInfo = true;
    public bool checkStatic = true;

    public static atmosphereManager atmosphere
    {
        get
        {
            return MonoBehaviourSingleton<atmosphereManager>.Instance;
        }
    }

	// Use this for initialization
	public void Start()
    {
        // With checkStatic set, any instance that is not the singleton instance removes its whole
        // GameObject.
        if (checkStatic && MonoBehaviourSingleton<atmosphereManager>.Instance != this)
            Destroy(gameObject);
	}
	
	public void seedSetupAtmosphere()
	{
		//setup the seed
		int seed = saveManager.GetInt ("currentPlanetSeed");
		if (seed < 0)
			seed = -seed;
		Debug.Log("Atmosphere Manager set seed to: " + seed + " Generate Info: " + generateInfo);
		Random.InitState (seed);

		//get timeOfDay
		int thisTime = Random.Range (0, 4);
		timeOfDay = thisTime;
		if (thisTime < 2) {
			Debug.Log("Daytime set.");
			timeOfDay = 0;
		}
		if (thisTime == 2) {
			Debug.Log("Sunset set.");
		}
		if (thisTime == 3) {
			Debug.Log("Night set.");
		}

		setupAtmosphere ();
	}

    public void forceGenerateAtmosphere()
    {
        generateInfo = true;
        setupAtmosphere();
        generateInfo = false;
    }

    public void setupAtmosphere()
    {
        Debug.Log("Set up atmosphere called.");
        //setup the planet temperature
        if (generateInfo)
        {
            planetTemperature = Random.Range(-400f, 1599.9f);
            atmosphereDensity = Random.Range(0f, 100f);
        }
        else
        {
            planetTemperature = saveManager.GetFloat("currentPlanetTemp");
            atmosphereDensity = saveManager.GetFloat("currentPlanetDensity");
        }

        //setup the windspeed
        if (generateInfo)
        {
            // The upper bound equals half the temperature times (1 - density/100): 200 degrees at
            // density 50 gives 0 to 50. A negative temperature gives a negative bound, and the
            // sign flip below makes the result positive.
            windSpeed = Random.Range(0f, planetTemperature * 0.5f - (((planetTemperature / 100f) * atmosphereDensity) * 0.5f));
        }
        else
        {
            windSpeed = saveManager.GetFloat("currentPlanetWindspeed");
        }

        if (windSpeed < 0f)
            windSpeed *= -1f;

        //setup the Livability
        float livability_tempPenalty = 20f - (planetTemperature / 4);
        if (livability_tempPenalty < 0f)
            livability_tempPenalty *= -1f;
        livability_tempPenalty = Mathf.Clamp(livability_tempPenalty, 0f, 99f);
        float livabilty_atmPenalty = atmosphereDensity - livability_tempPenalty;
        livabilty_atmPenalty = Mathf.Clamp(livabilty_atmPenalty, 0f, 99f);
        if (generateInfo)
        {
            // The float range is 99 to 100 inclusive, so this floors to 99 unless exactly 100 is
            // returned.
            livability = Mathf.FloorToInt(Random.Range(99f, 100f));
        }
        else
        {
            livability = saveManager.GetInt("currentPlanetLivability");
        }
        livability = Mathf.Clamp(livability, 10, 100);
        // Computed on every call, loads included, so it is not taken from saved data; livability
        // 99 gives a range of 0 to 0.01.
        surfaceIntensity = Random.Range(0, (100f - livability) / 100f);

        //setup colors
        if (ColorManager != null)
            ColorManager.setupPaletteColors();
    }

    public void setMandelValues(float s, float h)
    {
        if (ColorManager != null)
            ColorManager.forceSetMandelValues(s, h);
    }

	public void resetGameColors()
    {
		if (ColorManager != null)
			ColorManager.reapplySceneColors ();
	}
    
    public void updateTerrainColors()
    {
        if (ColorManager != null)
            ColorManager.reapplyTerrainColors();
    }
}
