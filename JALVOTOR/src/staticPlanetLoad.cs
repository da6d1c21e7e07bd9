/*
 * Sets up a fixed story planet: at Start it clears landing nodes, fades to black and shows the
 * loading screen, then half a second later restores colors, fades in, and copies the story's
 * climate values and name into the shared atmosphere and name statics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class staticPlanetLoad : MonoBehaviour
{
    public static staticPlanetLoad load;
    public int storyId;
    public bool autoColorPlanet = true;

    void OnEnable()
    {
        load = this;
    }

    void OnDisable()
    {
        // Clears the static handle so it doesn't point at a disabled instance.
        load = null;
    }

    void Start()
    {
        if(scenePropsManager.props)
        {
            scenePropsManager.props.clearLandingNodes();
        }
        if(faderManager.fader)
        {
            faderManager.fader.setToFaded();
        }
        if(loadingScreen.screen)
        {
            loadingScreen.screen.turnOnLoading();
        }
        StartCoroutine(delayLoad());
    }

    IEnumerator delayLoad()
    {
        yield return new WaitForSeconds(.5f);
        if (autoColorPlanet)
        {
            // Runs before the story values below are written, so it sees the values held at that
            // moment.
            atmosphereManager.atmosphere.resetGameColors();
        }
        if (faderManager.fader)
        {
            faderManager.fader.doFadeIn();
        }
        if(loadingScreen.screen)
        {
            loadingScreen.screen.turnOffLoading();
        }
        storyManager.staticPlanet story = storyManager.story.getPlanetStory(storyId);
        atmosphereManager.planetTemperature = story.planetTemp;
        atmosphereManager.atmosphereDensity = story.planetAtmosphere;
        atmosphereManager.livability = story.planetLivability;
        atmosphereManager.windSpeed = story.planetWindspeed;
        nameGenerator.planetName = story.planetName;
        if(podManager.pod)
        {
            podManager.pod.resetDisplay();
        }
    }
}
