using UnityEngine;

/// <summary>
/// Picks a palette set by planet temperature and applies it to the shared materials and render
/// settings. The chosen colours are also kept in static fields so the reapply methods can restore
/// them later.
/// </summary>
public class colorManager : MonoBehaviour
{
    //Colors by Climate

    [System.Serializable]
    public class colorPalette
    {
        public Color foliageColor;
        public Color barkColor;
        public Color rockColor;
        public Color groundColor;
        public Color groundColor2;
        public Color wallColor;
        public Color cameraColor;
        public Color fogColor;
        public Color ambientColor;
        public Color glowColor;
        public bool test;
    }

    [System.Serializable]
    public class tempRange
    {
        public float min;
        public float max;
    }

    public colorPalette[] extremeColdColors;
    public tempRange extremeColdRange;
    public colorPalette[] coldColors;
    public tempRange coldRange;

    public colorPalette[] neutralColors;
    public tempRange neutralRange;

    public colorPalette[] warmColors;
    public tempRange warmRange;

    public colorPalette[] hotColors;
    public tempRange hotRange;
    public colorPalette[] extremeHotColors;
    public tempRange extremeHotRange;


    //Variables

    public Material foliageMaterial;
    public Material barkMaterial;
    public Material rockMaterial;
    public Material groundMaterial;
    public Material groundMandelMaterial;
    public Material wallMaterial;
    public Material glowMaterial;
    public Renderer skyRenderer;

    public Camera cam;

    public enemyColorManager enemyColor;

    public Color showG1;
    public Color showG2;
    public static Color groundColor;
    public static Color groundColor2;
    public static Color wallColor;
    public static Color foliageColor;
    public static Color barkColor;
    public static Color rockColor;
    public static Color fogColor;
    public static Color ambientColor;
    public static Color cameraColor;
    public static Color glowColor;

    private colorPalette[] targetPalette;
    private float temp;
    private float pressure;
    private float lerpStep;
    private string colorType;

    private void OnEnable()
    {
        if (cam)
        {
            // cameraColor is static and only set in swapApply, so until palettes are set up again
            // this applies the last planet's camera colour.
            cam.backgroundColor = cameraColor;
        }
    }

    //The palettes are a color set at 6 different spots, the hot time, shortly after, mid-day, dusk, dawn, and before/post dawn
    //Temperature pulls a palette from a colder setting to warmer setting
    //Atmosphere Density choose between the palettes in a set with the forementioned times
    //Lerpstep is target to lerp to, which is determined by temperature division, since it was decided that higher temp = higher pressure
    //The lerp is simply: inputColor + lerpStep:(targetColor-inputColor)
    //The lerp step was originally determined by ((temp-a.min)/(a.max-a.min)), thus the lerp goes from a temperature division to the next increment
    //These can be set to specific values so the color changes are more instantaneous and smooth out the color transitions

    public void setupPaletteColors()
    {
        Debug.Log("Color palette being set up.");
        temp = atmosphereManager.planetTemperature;
        pressure = atmosphereManager.atmosphereDensity;

        tempRange chosenRange = extremeColdRange; // Default to some range to avoid unassigned variable usage.

        // These checks run in order with no else, so if ranges overlap the last match wins. Min is
        // inclusive and max exclusive, except extreme hot, whose max is inclusive. If nothing
        // matches, targetPalette keeps its previous value and chosenRange stays extremeColdRange.
        if (temp >= extremeColdRange.min && temp < extremeColdRange.max)
        {
            colorType = "Extreme Cold";
            targetPalette = extremeColdColors;
            chosenRange = extremeColdRange;
        }
        if (temp >= coldRange.min && temp < coldRange.max)
        {
            colorType = "Cold";
            targetPalette = coldColors;
            chosenRange = coldRange;
        }
        if (temp >= neutralRange.min && temp < neutralRange.max)
        {
            colorType = "Neutral";
            targetPalette = neutralColors;
            chosenRange = neutralRange;
        }
        if (temp >= warmRange.min && temp < warmRange.max)
        {
            colorType = "Warm";
            targetPalette = warmColors;
            chosenRange = warmRange;
        }
        if (temp >= hotRange.min && temp < hotRange.max)
        {
            colorType = "Hot";
            targetPalette = hotColors;
            chosenRange = hotRange;
        }
        if (temp >= extremeHotRange.min && temp <= extremeHotRange.max)
        {
            colorType = "Extreme Hot";
            targetPalette = extremeHotColors;
            chosenRange = extremeHotRange;
        }
        // Example: temp 30 in a 20..40 range gives lerpStep 0.5. A range whose min equals its max
        // divides by zero.
        lerpStep = (temp - chosenRange.min) / (chosenRange.max - chosenRange.min);
        swapApply();
        if (enemyColor)
        {
            enemyColor.setupColors();
        }

    }

    void swapApply()
    {
        Debug.Log("Color manager applying colors.");
        // This overwrites the temperature-based lerpStep. Only applyPaletteColors reads lerpStep.
        lerpStep = Random.Range(0f, 0.99f);
        // Integer Random.Range excludes the max, so any index into a non-empty array is valid. An
        // empty palette array throws below.
        int palStep = Random.Range(0, targetPalette.Length);


        foliageMaterial.color = targetPalette[palStep].foliageColor;
        foliageColor = foliageMaterial.color;
        barkMaterial.color = targetPalette[palStep].barkColor;
        barkColor = barkMaterial.color;
        rockMaterial.color = targetPalette[palStep].rockColor;
        rockColor = rockMaterial.color;

        groundMaterial.color = targetPalette[palStep].groundColor;
        groundColor = groundMaterial.color;
        groundMandelMaterial.SetColor("InnerColor", targetPalette[palStep].groundColor);
        groundMandelMaterial.SetColor("OuterColor1", targetPalette[palStep].groundColor2);
        groundMandelMaterial.SetFloat("stepRnd", Random.Range(0f,1f));
        groundMandelMaterial.SetFloat("shapeRnd", Random.Range(0f,1f));
        groundColor2 = targetPalette[palStep].groundColor2;
        wallMaterial.color = targetPalette[palStep].wallColor;
        wallColor = wallMaterial.color;
        glowMaterial.color = targetPalette[palStep].glowColor;
        glowColor = glowMaterial.color;

        //Part that randomly chooses between the different types of color schemes possible (due to differing times of day on the planet).
        // Adjusted how this works so there are a more natural amount of scenes you will see that are night/dawn.

        int timeStep = Random.Range(0, targetPalette.Length);
        // Time of day 2 dims camera, fog and ambient to two thirds, and 3 dims them to one third.
        // Any other value keeps full brightness. Multiplying a Color also scales its alpha.
        float timeShift = 1.0f;

        // That is; 0 is what we treat as noon. Each new number after that gets passed the timeShift var which determines how "intense" the 
        // difference in colors is from the noon colors. It also "remaps" the single digit to a multiple for the renderer and light settings.
        if (atmosphereManager.timeOfDay == 2)
        {
            timeShift = .6667f;
        }
        if (atmosphereManager.timeOfDay == 3)
        {
            timeShift = .3334f;
        }
        
        // After the target palette is chosen (arrays withing seperate scenes), the colors of the scene are set. This is affected by temperature. This also contains
        // a failsafe for stationary planets. If the story manager states we're on a stationary planet, we do not apply any temperature changes.

        cameraColor = targetPalette[timeStep].cameraColor * timeShift;
        if (cam)
        {
            cam.backgroundColor = cameraColor;
        }
        // The seed is made non-negative before the static-planet lookup, e.g. -1234 becomes 1234.
        int cPlanetId = saveManager.GetInt("currentPlanetSeed");
        if (cPlanetId < 0)
        {
            cPlanetId = -cPlanetId;
        }
        if (!storyManager.story.isStaticPlanet(cPlanetId))
        {
            fogColor = targetPalette[timeStep].fogColor * timeShift;
        }
        else
        {
            // On story planets the fog comes from storyManager instead of the palette.
            fogColor = storyManager.currentFogColor;
        }
        RenderSettings.fogColor = fogColor;
        updateFogDistance();
        // Ambient uses palStep while camera and fog use timeStep, so they can come from different
        // palettes of the same set.
        ambientColor = targetPalette[palStep].ambientColor * timeShift;
        RenderSettings.ambientSkyColor = ambientColor;
        Color skyColor = new Color(1, 1, 1, 1);
        if (skyRenderer)
        {
            skyRenderer.material.SetColor("_TintColor", skyColor);
        }
        if (cutscenePlanet.planet != null)
        {
            // The cutscene planet is given the final fog colour, including the story-planet case.
            cutscenePlanet.planet.updatePlanetColors(RenderSettings.fogColor);
        }
    }

    //this reapplies scene specific colors because certain scenes change the fog color through other means (like the wind trigger for frozen floods)

    public void reapplySceneColors()
    {
        // Restores the stored fog and ambient colours and the fog distance without rolling a new
        // palette.
        RenderSettings.fogColor = fogColor;
        updateFogDistance();
        RenderSettings.ambientSkyColor = ambientColor;

        Color skyColor = new Color(1, 1, 1, 1);
        if (skyRenderer)
        {
            skyRenderer.material.SetColor("_TintColor", skyColor);
        }
    }

    /// <summary>
    /// Overrides the two random ground shader parameters that the palette methods roll.
    /// </summary>
    public void forceSetMandelValues(float s, float h)
    {        
    groundMandelMaterial.SetFloat("stepRnd", s);
	groundMandelMaterial.SetFloat("shapeRnd", h);
    }

    /// <summary>
    /// Pushes the stored static colours back onto the materials and camera. Fog and ambient are
    /// left untouched here.
    /// </summary>
    public void reapplyTerrainColors()
    {
        groundMaterial.color = groundColor;
        showG1 = groundColor;
        showG2 = groundColor2;
        groundMandelMaterial.SetColor("InnerColor", groundColor);
        groundMandelMaterial.SetColor("OuterColor1", groundColor2);
        wallMaterial.color = wallColor;
        rockMaterial.color = rockColor;
        foliageMaterial.color = foliageColor;
        barkMaterial.color = barkColor;
        glowMaterial.color = glowColor;
        if (cam)
        {
            cam.backgroundColor = cameraColor;
        }

    }
    //Applies palettes based on temperature
    void applyPaletteColors()
    {
        Debug.Log("Applied Palette Colors");
        // Clamped below 1 so the floor never reaches Length, e.g. 4 palettes at 0.999 give index
        // 3.
        lerpStep = Mathf.Clamp(lerpStep, 0f, 0.999f);
        int palStep = Mathf.FloorToInt(targetPalette.Length * lerpStep);
        Debug.Log("Colors set to " + colorType + " Palette at ID: " + palStep);

        foliageMaterial.color = targetPalette[palStep].foliageColor;
        foliageColor = foliageMaterial.color;
        barkMaterial.color = targetPalette[palStep].barkColor;
        barkColor = barkMaterial.color;
        rockMaterial.color = targetPalette[palStep].rockColor;
        rockColor = rockMaterial.color;

        groundMaterial.color = targetPalette[palStep].groundColor;
        groundColor = groundMaterial.color;
        Debug.Log("GROUND MATERIAL SHOULD BE SET FOR MANDEL HERE");
        groundMandelMaterial.SetColor("InnerColor", targetPalette[palStep].groundColor);
        groundMandelMaterial.SetColor("OuterColor1", targetPalette[palStep].groundColor2);
        groundMandelMaterial.SetFloat("stepRnd", Random.Range(0f,1f));
        groundMandelMaterial.SetFloat("shapeRnd", Random.Range(0f,1f));
        groundColor2 = targetPalette[palStep].groundColor2;
        wallMaterial.color = targetPalette[palStep].wallColor;
        wallColor = wallMaterial.color;
        if (cam)
        {
            cam.backgroundColor = targetPalette[palStep].cameraColor;
        }
        RenderSettings.fogColor = targetPalette[palStep].fogColor;
        updateFogDistance();
        RenderSettings.ambientSkyColor = targetPalette[palStep].ambientColor;
        Color skyColor = new Color(1, 1, 1, 1);
        // Unlike the other methods, this one requires skyRenderer to be assigned.
        skyRenderer.material.SetColor("_TintColor", skyColor);
        if (cutscenePlanet.planet != null)
        {
            cutscenePlanet.planet.updatePlanetColors(RenderSettings.fogColor);
        }
        else
        {
            Debug.Log("did not find cutscenePlanet");
        }
    }

    //used to adjust the fog distance based on atmosphere density
    //Used more to adjust how far you can see based on the atmosphere at lower densities
    public void updateFogDistance()
    {
        // With augmentedClarity set, or density at most 50, fog runs from 50 to 250. Above 50,
        // density 100 gives start 85.7 - 75 + 6.25 = 16.95 and end 250 - 170 = 80. At 51 the start
        // is already 47.575, not 50.
        float pressure = atmosphereManager.atmosphereDensity;
        if (saveManager.GetInt("augmentedClarity") == 0)
        {
            if (pressure <= 50)
            {
                RenderSettings.fogStartDistance = 50;
                RenderSettings.fogEndDistance = 250;
            }
            else
            {
                RenderSettings.fogStartDistance = 85.7f - (pressure*0.75f) + ((pressure - 50) * 0.125f);
                RenderSettings.fogEndDistance = 250 - ((pressure - 50) * 3.4f);
            }
        }
        else
        {
            RenderSettings.fogStartDistance = 50;
            RenderSettings.fogEndDistance = 250;
        }
    }
}
