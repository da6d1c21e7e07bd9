/*
 * Chooses and runs weather effects for a planet. doPlanetWeather picks a type whose temperature
 * range holds the planet temperature, sets the light target, then turns it on with about a 60%
 * chance. staticPlanetWeather makes the same pick but forces on or off, and setSpecificWeather
 * picks by name. Each path calls stopAllWeather first. Audio fade coroutines share fading, which
 * pauses Update's volume sync, and curSource, which decides whether a delayed fade-in plays.
 */
using UnityEngine;
using System.Collections;

public class weatherManager : MonoBehaviourSingleton<weatherManager> {

    /// <summary>
    /// minTemp and maxTemp are inclusive bounds against the planet temperature; name drives
    /// selection and the wind and light cases.
    /// </summary>
    [System.Serializable]
    public class weatherType
    {
        public string name = string.Empty;
        public ParticleSystem particle;
        public AudioSource audioSrc;
        public float minTemp;
        public float maxTemp = 100;
        public GameObject activateObject;
    }
	
	public static weatherManager weatherSys
	{
		get{ return MonoBehaviourSingleton<weatherManager>.Instance; }	
	}

    public weatherType[] weather;
    public ambienceManager ambience;

    int curWeather;
    bool canUseWeather;
    AudioSource curSource;
    bool fading;
    /// <summary>
    /// Seconds a fade-in holds the source silent before playing it.
    /// </summary>
    internal float audioDelay = 10;

    void Update () {
        if (curSource && !fading && curSource.volume != optionsManager.sfxValue) {
            curSource.volume = optionsManager.sfxValue;
        }
    }

    public void doPlanetWeather() {
        Debug.Log("Checking to start weather!");
        setCurrentWeather();
        weatherRandomChance();
    }

    /// <summary>
    /// Each exact name match turns weather on, and turnOnWeather stops everything first, so with
    /// duplicate names the last match wins; no match changes nothing.
    /// </summary>
    public void setSpecificWeather(string name) {
        for (int i=0;i<weather.Length;i++) {
            if (weather[i].name == name) {
                curWeather = i;
                canUseWeather = true;
                turnOnWeather();
            }
        }
    }

    public void staticPlanetWeather(bool useWeather) {
        setCurrentWeather();

        if (useWeather) {
            canUseWeather = true;
            turnOnWeather();
        }
        else {
            canUseWeather = false;
            weatherLight.intensity = 1f;
            turnOffWeather();
        }
    }

    public void turnOnWeather() {
        stopAllWeather();
        if (canUseWeather) {

            // Clouds are switched only when timeOfDay is 2, both here and in stopAllWeather.
            if (atmosphereManager.timeOfDay == 2){
                ambience.setCloudState(true);
            }

            Debug.Log("Weather started!");
            weather[curWeather].particle.Play();
            if (weather[curWeather].audioSrc) {
                curSource = weather[curWeather].audioSrc;
                // StartCoroutine needs an active object, so when this object is inactive the
                // source is recorded but never played.
                if (gameObject.activeInHierarchy) {
                    StartCoroutine(fadeInAudio(weather[curWeather].audioSrc));
                }

            }
            if (weather[curWeather].activateObject) {
                weather[curWeather].activateObject.SetActive(true);
            }
        }
        else {
            turnOffWeather();
        }
    }

    public void turnOffWeather() {
        Debug.Log("Weather was turned off.");
        stopAllWeather();
    }

    void setCurrentWeather() {
        stopAllWeather();
        float temp = atmosphereManager.planetTemperature;
        // Collects every in-range type by growing the array one slot per match. With temperature
        // 20, Rain 5–30, Snow -20–0 and Wind 0–100, the list is Rain, Wind.
        weatherType[] weatherList = new weatherType[0];

        for (int i=0;i<weather.Length;i++) {
            if (weather[i].minTemp <= temp && weather[i].maxTemp >= temp) {
                weatherType[] weatherListT = weatherList;
                weatherList = new weatherType[weatherListT.Length+1];
                if (weatherListT.Length > 0) {
                    for (int u=0;u<weatherList.Length;u++) {
                        if (u<weatherList.Length-1)
                            weatherList[u] = weatherListT[u];
                        else
                            weatherList[u] = weather[i];
                    }
                }
                else {
                    weatherList[0] = weather[i];
                }
            }
        }

        // With no type in range, curWeather and the light target keep their old values. Otherwise
        // Random.Range excludes its upper bound, giving 0 or 1 for two candidates.
        if (weatherList.Length > 0) {
            //Choose weather
            int choose = Random.Range(0,weatherList.Length);
            for (int i=0;i<weather.Length;i++) {
                // The pick maps back to weather by name, so duplicate names resolve to the first
                // entry; setting i to weather.Length ends the loop after this pass.
                if (weatherList[choose].name == weather[i].name) {
                    curWeather = i;
                    i = weather.Length;
						
						//wind
						if (weather[curWeather].name == "Wind")
							atmosphereManager.windSpeed = Random.Range(50f,100f);
						
						//Light
						switch (weather[curWeather].name) 
						{ 
							case "Heavy Rain":
							weatherLight.intensity = 0.3f;
							break;
							
							case "Rain":
							weatherLight.intensity = 0.6f;
							break; 
							
							default : 
							weatherLight.intensity = 1f;
                            break;
                     }  
                }
            }
        }
    }

    void weatherRandomChance() {
        stopAllWeather();
        // A float in 0–100 below 60 turns weather on, about a 60% chance.
        float chance = Random.Range(0f,100f);

        if (chance < 60) {
            canUseWeather = true;
            turnOnWeather();
        }
        else {
            canUseWeather = false;
            weatherLight.intensity = 1f;
            turnOffWeather();
        }
    }

    /// <summary>
    /// curSource is cleared on each pass, so a fade-in still in its delay will not start playing. A
    /// source already at zero volume skips the fade loop and stops at once.
    /// </summary>
    void stopAllWeather() {
        Debug.Log("All weather was stopped");
        if (atmosphereManager.timeOfDay == 2){
            ambience.setCloudState(false);
        }
        for (int i=0;i<weather.Length;i++) {
            weather[i].particle.Stop();
            curSource = null;
            if (weather[i].audioSrc) {
                // The fade-out stops the source when it ends.
                if (gameObject.activeInHierarchy) {
                    StartCoroutine(fadeOutAudio(weather[i].audioSrc));
                }
                else {
                    weather[i].audioSrc.Stop();
                }
                
            }
            if (weather[i].activateObject) {
                weather[i].activateObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Holds the volume at 0 for audioDelay seconds and plays only if the source is still current.
    /// It then raises the volume by half the frame time until it reaches the SFX option, about two
    /// seconds from 0 to 1. Any sfxSetting on the source is disabled during the fade.
    /// </summary>
    IEnumerator fadeInAudio(AudioSource audioSrc)
    {
        sfxSetting getSfx = audioSrc.transform.GetComponent<sfxSetting>();
        if (getSfx)
            getSfx.disabled = true;
        fading = true;

        float t = 0f;
        while (t < audioDelay){
            audioSrc.volume = 0f;
            fading = true; // a fade-out ending meanwhile would clear it
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Weather stopped or changed during the delay leaves this source silent.
        if (curSource == audioSrc)
            audioSrc.Play ();
        float curAudio = audioSrc.volume;
        while (curAudio < optionsManager.sfxValue) {
            curAudio+= Time.deltaTime/2;
            audioSrc.volume = curAudio;
            fading = true;
            yield return new WaitForEndOfFrame();
        }
     
        fading = false;
        if (getSfx)
            getSfx.disabled = false;
    }

    /// <summary>
    /// Lowers the volume by half the frame time each frame, about two seconds from 1, then stops
    /// the source.
    /// </summary>
    IEnumerator fadeOutAudio(AudioSource audioSrc)
    {
        sfxSetting getSfx = audioSrc.transform.GetComponent<sfxSetting>();
        if (getSfx)
            getSfx.disabled = true;
        fading = true;

        float curAudio = audioSrc.volume;
        while (curAudio > 0f) {
            curAudio-= Time.deltaTime/2;
            audioSrc.volume = curAudio;
            yield return new WaitForEndOfFrame();
        }
        audioSrc.Stop();
        
        fading = false;
        if (getSfx)
            getSfx.disabled = false;
    }
    
}
