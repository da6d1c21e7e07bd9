/*
 * Makes an object scannable: about 1.5 seconds after start it fills a catalogPage.scanInfo either
 * from tree data or with a generated name, data type, value and possible rarity. startScan puts
 * one copy of scanMaterial into every slot of the listed renderers, and stopScan puts the stored
 * arrays back. finishScan records serialized visual state and ambient lighting, advances the saved
 * scan counter that can force a rare result, hands the scan to the catalog and returns the message
 * to show. The species string and saved upgrade keys decide names, types and rare types.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scannableObject : MonoBehaviour
{
    public bool isSpecial;
    public Renderer[] objectRenderers;
    public Material scanMaterial;
    public scanModelSetup cameraSetup;
    public bool isTree;
    public int treeId;
    /// <summary>
    /// Maps each swapped renderer to a copy of its materials from before the swap; null means
    /// nothing is currently swapped.
    /// </summary>
    private Dictionary<Renderer, Material[]> originalMaterials;
    /// <summary>
    /// One scan material instance, made on the first swap and shared by every slot of every
    /// renderer.
    /// </summary>
    private Material appliedScan;
    public bool rare;
    private bool scanned;
    private bool setUp;
    /// <summary>
    /// Result of catalog.createNewScan in finishScan; it selects the already-owned message.
    /// </summary>
    private bool owned;
    private catalogPage.scanInfo scan;
    private string[] consonants;
    private string[] consonants2;
    private string[] vowels;
    private string[] vowels2;
    private string[] prefixes;
    public string staticName = string.Empty;
    public string species = "Animal";
    public bool hasUsefulData = true;
    public string specialAttribute = string.Empty;
    public int specialValue = 1;
    public string completeMessage = string.Empty;
    private string nameSuffix = "Hound";
    private string type = "Aggression";
    private string use = "Sell";
    private int value = 50;
    /// <summary>
    /// Cleared by setAsScanned and enemyDied so that startScan no longer swaps materials.
    /// </summary>
    private bool scanState = true;

    protected void Start()
    {
        // Renamed so the name tables, the rare type rules and the botanist achievement, which
        // check for Flora, all apply.
        if (species == "Plant")
            species = "Flora";
        StartCoroutine(checkSetup());
    }

    void OnBecameVisible()
    {
        // Toggling enabled only affects per-frame callbacks; the setup coroutine and the public
        // methods keep working while off screen.
        enabled = true;
    }

    void OnBecameInvisible()
    {
        enabled = false;
    }

    IEnumerator checkSetup()
    {
        yield return new WaitForSeconds(1.5f);
        // Trees copy their data through setScan when treeScanCreator.creator exists, replacing any
        // scan made earlier.
        if (isTree)
        {
            if (treeScanCreator.creator != null)
            {
                setScan(treeScanCreator.creator.getTreeDataById(treeId));
                setUp = true;
            }
        }
        // Reached for every non-tree object and for trees without a creator, unless setScan or
        // setupScanInfo already ran during the wait; the random info then includes a rarity roll.
        if (setUp == false)
            setupScanInfo(true);
    }

    public void setupScanInfo(bool setRandomRare)
    {
        scan = new catalogPage.scanInfo();
        nameSuffix = getScannableName();
        // An empty name means the species matched no name table; the species is then changed to
        // Flora for good and the name made again, so the type and achievement below also use
        // Flora.
        if (string.IsNullOrEmpty(nameSuffix))
        {
            species = "Flora";
            nameSuffix = getScannableName();
        }
        if (staticName == string.Empty)
            scan.name = nameSuffix;
        else
            scan.name = staticName;
        scan.species = species;
        type = getRandomType();
        scan.dataType = type;
        scan.use = use;
        // Int Range excludes the maximum: 10 to 29 for common objects, 200 to 299 for rare ones;
        // specialValue overrides both.
        if (rare == false)
            value = Random.Range(10, 30);
        else
            value = Random.Range(200, 300);
        if (isSpecial)
            value = specialValue;
        scan.value = value;
        // An object already marked rare always gets a rare type; a common one rolls for rarity
        // only when setRandomRare is true, and otherwise stays common.
        if (rare == false)
        {
            if (setRandomRare == true)
                setRandomRarity();
            else
                scan.rare = false;
        }
        else
            setRareType();
        setUp = true;
    }

    /// <summary>
    /// Copies the given scan field by field into a new scanInfo, keeping staticName when set, then
    /// rolls rarity, which can overwrite rare, dataType, use and value.
    /// </summary>
    public void setScan(catalogPage.scanInfo newScan)
    {
        scan = new catalogPage.scanInfo();
        if (staticName == string.Empty)
            scan.name = newScan.name;
        else
            scan.name = staticName;
        scan.species = newScan.species;
        scan.dataType = newScan.dataType;
        scan.value = newScan.value;
        scan.rare = newScan.rare;
        scan.use = newScan.use;
        setRandomRarity();
        setUp = true;
    }

    public void setRandomRarity()
    {
        // Range excludes 17 and 20, so the roll hits 0 one time in 17 when the trinketDoll key is
        // above zero and one time in 20 otherwise; special objects always become rare.
        int rareScan = 1;
        if (saveManager.GetInt("trinketDoll") > 0)
            rareScan = Random.Range(0, (10+7));
        else
            rareScan = Random.Range(0, (10+10));
        if (rareScan == 0 || isSpecial)
            setRareType();
    }

    public catalogPage.scanInfo getScan()
    {
        return scan;
    }

    public string getScanName()
    {
        return scan.name;
    }

    public void startScan()
    {
        // When the catalog already holds this scan, the player's scanner is told to stop
        // completely and the materials are left unchanged.
        if (checkForScanned())
        {
            playerControls.player.GetComponent<playerScanner>().doCompleteStop();
        }
        else
        {
            if (scanState == true && scanned == false)
                swapToScanMaterials();
        }
    }

    public void stopScan()
    {
        restoreMaterials();
    }

    void swapToScanMaterials()
    {
        // Create a new dictionary to store the original materials
        if (originalMaterials == null)
            originalMaterials = new Dictionary<Renderer, Material[]>();
        // Unity's object-to-bool conversion makes this true when the material was never made or
        // has been destroyed.
        if (appliedScan == false)
            appliedScan = new Material(scanMaterial);

        for (int i = 0; i < objectRenderers.Length; i++)
        {
            if (objectRenderers[i] != null)
            {
                // Renderers already stored are skipped so a repeated call cannot replace the saved
                // originals with scan materials.
                if (originalMaterials.ContainsKey(objectRenderers[i]))
                    continue;
                if (objectRenderers[i].materials == null || objectRenderers[i].materials.Length == 0)
                    continue;

                // Store a reference to the original material array
                Material[] originalMats = objectRenderers[i].materials;
                // The copy is needed because the array below is overwritten with the scan
                // material; writing into it changes nothing on the renderer until it is assigned
                // back.
                Material[] originalMatsCopy = new Material[originalMats.Length];
                for (int m = 0; m < originalMats.Length; m++)
                    originalMatsCopy[m] = originalMats[m];
                originalMaterials[objectRenderers[i]] = originalMatsCopy;

                // Assign new materials to all submaterial slots
                for (int j = 0; j < originalMats.Length; j++)
                    originalMats[j] = appliedScan;
                objectRenderers[i].materials = originalMats;
            }
        }
    }


    void restoreMaterials()
    {
        if (originalMaterials != null)
        {
            // Renderers destroyed since the swap compare equal to null and are skipped.
            foreach (KeyValuePair<Renderer, Material[]> entry in originalMaterials)
            {
                if (entry.Key != null)
                    entry.Key.materials = entry.Value;
            }

            originalMaterials = null;
        }
    }

    public string finishScan()
    {
        // Grab the extra information for this scan.
        try
        {
            // Any exception leaves visualData null, which deserializeVisualState accepts by
            // returning early.
            scan.visualData = serializeVisualState();
        }
        catch (System.Exception)
        {
            scan.visualData = null;
        }
        scan.populatePrefabNameFromGameobject(gameObject);

        // Grab the current lighting parameters
        scan.lighting = new catalogPage.scanInfo.EnvironmentLighting(RenderSettings.ambientMode, RenderSettings.ambientIntensity, RenderSettings.ambientLight, RenderSettings.ambientGroundColor,
            RenderSettings.ambientEquatorColor, RenderSettings.ambientSkyColor);

        //script counter for rare scans
        int scanCount = saveManager.GetInt("scanCounter");
        // Example: with the counter at 9 and the foundRareScan key still 0, this tenth scan is
        // made rare before it reaches the catalog; only the exact value 10 triggers it.
        scanCount++;
        saveManager.SetInt("scanCounter", scanCount);
        //set rare on the tenth scan if no rare scan was found yet
        if (scanCount == 10 && saveManager.GetInt("foundRareScan") == 0)
        {
            setRareType();
        }
        // Also true when rarity came from setup or from the tenth-scan rule above, so finding any
        // rare scan turns that rule off.
        if (rare == true)
        {
            saveManager.SetInt("foundRareScan", 1);
        }

        scanned = true;

        propId prop = GetComponent<propId>();
        if (prop != null)
        {
            prop.propScanned();
        }

        if (hasUsefulData)
            owned = catalogPage.catalog.createNewScan(scan);
        // Materials are restored before any return, whatever the outcome.
        stopScan();

        if (hasUsefulData)
        {
            if (owned == false)
            {
                // Achievements are counted only for scans the catalog reports as new.
                checkForAchievement();
                return completeMessage;
            }
            else
                return "ALREADY OWN SCAN.";
        }
        else
        {
            if (completeMessage == string.Empty)
                return "NO USEFUL DATA FOUND.";
            else
                return completeMessage;
        }
    }

    /// <summary>
    /// Matches the species string exactly; Insect, Fossil and any other species award nothing.
    /// </summary>
    void checkForAchievement()
    {
        if (species == "Tech")
            achievements.UpdateAchievementStatus(achievements.AchievementID.TECH_FARMER, 1);

        if (species == "Flora")
            achievements.UpdateAchievementStatus(achievements.AchievementID.BOTANIST, 1);

        if (species == "Mineral")
            achievements.UpdateAchievementStatus(achievements.AchievementID.GEOLOGIST, 1);

        if (species == "Animal")
            achievements.UpdateAchievementStatus(achievements.AchievementID.ZOOLOGIST, 1);
    }

    public bool checkForScanned()
    {
        return catalogPage.catalog.checkForExist(scan);
    }

    public bool isAlreadyOwned()
    {
        return owned;
    }

    public void setAsScanned()
    {
        scanState = false;
        scanned = true;
    }

    public bool isScanned()
    {
        return scanned;
    }

    public void enemyDied()
    {
        scanState = false;
    }

    /// <summary>
    /// Rebuilds the letter tables and picks species prefixes on every call, then returns a prefix,
    /// a space and two or three generated syllables; Tech names always have two syllables plus one
    /// of the listed suffixes. Any other species leaves the name empty.
    /// </summary>
    public string getScannableName()
    {
        consonants = new string[] { "q", "w", "r", "t", "p", "s", "d", "f", "g", "h", "j", "k", "l", "z", "x", "c", "v", "b", "n", "m" };

        consonants2 = new string[] { "th", "ng", "ps", "sp", "ch", "sh", "sk", "st", "ts", "sc", "ll" };
        vowels = new string[] { "a", "e", "u", "i", "o", "y" };

        vowels2 = new string[] { "a", "e", "u", "i", "o" };

        prefixes = new string[] { string.Empty };

        string[] suffix = new string[] { "ator", "izer", "ioner", "order", "one", "raph", "itor", "bot" };

        string nme = string.Empty;
        if (species == "Animal" || species == "Flora" || species == "Insect")
        {
            prefixes = new string[] { "Young", "Weathered", "Old", "Injured", "Sturdy", "Healthy", "Diseased", "Strong", "Weak", "Fragile" };
            nme = generateName(Random.Range(2, 4));
        }
        else if (species == "Mineral" || species == "Fossil")
        {
            prefixes = new string[] { "Hardened", "Soft", "Brittle", "Damaged", "Weathered", "Worn", "Polished", "Eroded", "Malleable", "Ancient", "Pristine" };
            nme = generateName(Random.Range(2, 4));
        }
        else if (species == "Tech")
        {
            prefixes = new string[] { "Rusty", "Broken", "Corroded", "Pristine", "Dusty", "Durable", "Shiny", "Damaged", "Wrecked", "Working", "Outdated" };
            nme = generateName(2) + suffix[Random.Range(0, suffix.Length)];
        }
        nme = checkBadBoyWords(nme);
        return nme;
    }

    /// <summary>
    /// Replaces each listed word with the replacement at the same index, in list order and
    /// case-sensitively, so a capitalized first letter is not matched and a later entry can match
    /// text an earlier replacement produced.
    /// </summary>
    private string checkBadBoyWords(string nme)
    {
        string[] badBoyWords = new string[] { "shit", "fuck", "bitch", "cunt", "bastard", "piss", "ass", "damn", "penis", "vagina", "cock", "dick", "puss", "fag", "nigger", "nig", "chink", "kike", "boob", "tit" };
        string[] goodBoyWords = new string[] { "shot", "funk", "butch", "punt", "bossard", "pass", "ess", "domn", "denis", "falina", "pock", "deck", "pass", "bag", "bigger", "big", "blink", "bike", "moon", "fit" };
        for (int i = 0; i < badBoyWords.Length; i++)
        {
            if (nme.Contains(badBoyWords[i]))
                nme = nme.Replace(badBoyWords[i], goodBoyWords[i]);
        }
        return nme;
    }

    /// <summary>
    /// Needs prefixes, consonants, consonants2, vowels and vowels2 to be set, which
    /// getScannableName does first.
    /// </summary>
    public string generateName(int syllableLength)
    {
        // Example with two syllables: prefix Old, first consonant K, vowel a, then consonant r,
        // vowels e and o, and end cluster st give Old Kareost.
        string name = prefixes[Random.Range(0, prefixes.Length)] + " ";

        bool specialPrefix = true;

        for (int i = 0; i < syllableLength; i++)
        {
            // Int ranges exclude the maximum: numVowels is 1 or 2 and consonantType is 0, 1 or 2.
            int numVowels = Random.Range(1, 3);
            int consonantType = Random.Range(0, 3);
            if (i == 0)
            {
                // Chance to have no consonant before it starts
                int noBeginningConsonantChance = Random.Range(0, 3);
                {
                    // One time in three the name starts with an uppercase vowel, and specialPrefix
                    // then suppresses the first-syllable consonant.
                    if (noBeginningConsonantChance == 0)
                    {
                        name += vowels2[Random.Range(0, vowels2.Length)].ToUpper();
                        specialPrefix = false;
                    }
                }
            }

            // Add the consonant or the two letter consonants
            if (i == 0 || consonantType != 0)
            {
                // The first syllable always comes through this single-consonant branch; later
                // syllables take a single consonant two times in three and a two-letter cluster
                // one time in three.
                if (i == 0)
                {
                    if (specialPrefix == true)
                        name += consonants[Random.Range(0, consonants.Length)].ToUpper();
                }
                else
                {
                    name += consonants[Random.Range(0, consonants.Length)];
                }
            }
            else
            {
                if (i == 0)
                {
                    if (specialPrefix == true)
                        name += consonants2[Random.Range(0, consonants2.Length)].ToUpper();
                }
                else
                {
                    name += consonants2[Random.Range(0, consonants2.Length)];
                }
            }
            // Add the 1 or 2 vowels
            string vowelToAdd = vowels[Random.Range(0, vowels.Length)];
            name += vowelToAdd;

            // A second vowel follows only when rolled, when the first is not y and the name has
            // fewer than three syllables, so three-syllable names never get one.
            if (numVowels > 1 && vowelToAdd != "y" && syllableLength < 3)
            {
                name += vowels2[Random.Range(0, vowels2.Length)];
            }

            // If this is the last syllable, maybe add some end consonants
            if (i == syllableLength - 1)
            {
                // Half the time the last syllable ends in a two-letter cluster; Tech names never
                // do.
                int endConsonantsChance = Random.Range(0, 2);
                if (species == "Tech")
                    endConsonantsChance = 1;
                if (endConsonantsChance == 0)
                {
                    name += consonants2[Random.Range(0, consonants2.Length)];
                }
            }
        }
        return name;
    }

    /// <summary>
    /// Marks the scan rare and picks its data type from saved upgrades: without the heatResistance
    /// key it is always Heat Resistance, and when checkForHover succeeds it is Physics Distortion.
    /// Otherwise Animal and Insect get one of the first three choices, Flora and Mineral get
    /// Tempered Nanocells or a resistance, other special objects get specialAttribute, and Tech or
    /// Fossil get any of the four. Use becomes Upgrade Suit, and value becomes 200 to 299, or
    /// specialValue for special objects.
    /// </summary>
    void setRareType()
    {
        scan.rare = true;
        string[] typeChoices = new string[] { "Survival Instinct", "Enhanced Retina", "Tempered Nanocells", "Resistance" };
        if (saveManager.GetInt("heatResistance") > 0)
        {
            bool hoverable = checkForHover();
            if (hoverable == false)
            {
                if (isSpecial == false)
                {
                    if (species == "Animal" || species == "Insect")
                        scan.dataType = typeChoices[Random.Range(0, 3)];
                    if (species == "Flora" || species == "Mineral")
                    {
                        string resist = typeChoices[Random.Range(2, 4)];
                        if (resist == "Resistance")
                        {
                            // Above 40 degrees planet temperature a resistance becomes Heat
                            // Resistance; 40 or below it becomes Cold Resistance.
                            if (atmosphereManager.planetTemperature > 40f)
                                resist = "Heat Resistance";
                            else
                                resist = "Cold Resistance";
                        }
                        scan.dataType = resist;
                    }
                }
                else
                    scan.dataType = specialAttribute;
                if (species == "Tech" || species == "Fossil")
                {

                    scan.dataType = typeChoices[Random.Range(0, typeChoices.Length)];
                    if (scan.dataType == "Resistance")
                    {
                        if (atmosphereManager.planetTemperature > 40f)
                            scan.dataType = "Heat Resistance";
                        else
                            scan.dataType = "Cold Resistance";
                    }
                }
            }
            else
            {
                scan.dataType = "Physics Distortion";
            }
        }
        else
            scan.dataType = "Heat Resistance";
        scan.use = "Upgrade Suit";
        rare = true;
        if (isSpecial == false)
        {
            scan.value = Random.Range(200, 300);
        }
        else
        {
            scan.value = specialValue;
        }
    }

    /// <summary>
    /// True only when each of the eleven ability keys is nonzero and the playerHover key is zero.
    /// </summary>
    bool checkForHover()
    {
        //check if player has all sensor and resist upgrades
        bool hoverable = true;
        string[] abilities = new string[] { "longDistanceTargeting", "lifeformDetection", "augmentedClarity", "coldResistance", "extremeColdResistance", "heatResistance", "extremeHeatResistance", "toxinResistance", "damageReduction", "runSpeed", "playerStealth" };
        for (int i = 0; i < abilities.Length; i++)
        {
            if (saveManager.GetInt(abilities[i]) == 0)
            {
                hoverable = false;
                // Setting i to the length ends the loop at the first missing ability.
                i = abilities.Length;
            }
        }
        if (saveManager.GetInt("playerHover") > 0)
        {
            hoverable = false;
        }
        return hoverable;
    }

    /// <summary>
    /// Picks a data type from the species table and also stores it in type; an unknown species logs
    /// a warning and returns an empty string.
    /// </summary>
    string getRandomType()
    {
        string[] choices = new string[] { };
        if (species == "Animal")
        {
            choices = new string[] { "Bone Density", "Blood Flow", "Aggression", "Instinct", "Vision", "Cognition", "Reflex", "Joints", "Respiration", "Survival", "Hardiness", "Stress", "Evolution" };
        }
        if (species == "Flora" || species == "Plant")
        {
            choices = new string[] { "Toxin", "Cell Growth", "Cell Structure", "Nutrition", "Medicinal", "Sunlight", "Hardiness", "Survival", "Evolution", "Size" };
        }
        if (species == "Mineral" || species == "Fossil")
        {
            choices = new string[] { "Structure", "Rigidity", "Formation", "Refraction", "Heat Transfer", "Conductivity", "Erosion", "Solubility", "Radioactivity", "Malleability" };
        }
        if (species == "Insect")
        {
            choices = new string[] { "Exoskeleton", "Protective", "Instinct", "Vision", "Cognition", "Flexibility", "Respiration", "Survival", "Nesting", "Colonization", "Evolution", "Reflex" };
        }
        if (species == "Tech")
        {
            choices = new string[] { "Circuitry", "Databasing", "Storage", "Durability", "Hydrolics", "Processing", "Rendering", "Power Consumption", "Efficiency", "Communications" };
        }
        if (choices == null || choices.Length == 0)
        {
            Debug.LogWarning(gameObject.name + " was not able to determine a species. Species set to: " + species);
            return string.Empty;
        }
        type = (choices[Random.Range(0, choices.Length)]);
        return type;
    }

    const byte SAVE_VERSION = 1;

    /// <summary>
    /// Layout: the version, a count of visual components, then each component's own data in array
    /// order; deserializeVisualState reads them back in the same order.
    /// </summary>
    private byte[] serializeVisualState()
    {
        UnitySerializer l_Serializer = new UnitySerializer();
        l_Serializer.Serialize(SAVE_VERSION);

        // A null array writes a count of zero, so loading then calls no component.
        if (visualSerializerComponents == null)
        {
            l_Serializer.SerializeIntAsSingleByte(0);
        }
        else
        {
            l_Serializer.SerializeIntAsSingleByte(visualSerializerComponents.Length);
            // Each entry must implement IScanVisualSerializer, since the as cast gives null
            // otherwise.
            for (int i = 0; i < visualSerializerComponents.Length; ++i)
            {
                (visualSerializerComponents[i] as IScanVisualSerializer).serializeVisualState(l_Serializer);
            }
        }

        return l_Serializer.ByteArray;
    }

    public void deserializeVisualState(byte[] a_Bytes) {
        if (a_Bytes == null)
            return;

        UnitySerializer l_Serializer = new UnitySerializer(a_Bytes, 0);

        int l_Version = l_Serializer.DeserializeIntAsSingleByte();
        // Only versions from 1 up to SAVE_VERSION are read; anything else is logged and nothing is
        // restored.
        if (l_Version <= 0 || l_Version > SAVE_VERSION)
        {
            Debug.LogError("scannableObject:deserializeVisualState - Can't deserialize data. Invalid save version [ " + l_Version + " ] detected!");
        }
        else
        {
            // The stored count indexes the current array, so it must hold at least that many
            // components, in the order they had when the scan was saved.
            int l_SerializerComponentLength = l_Serializer.DeserializeIntAsSingleByte();
            if (l_SerializerComponentLength > 0)
            {
                for (int i = 0; i < l_SerializerComponentLength; ++i)
                {
                    (visualSerializerComponents[i] as IScanVisualSerializer).deserializeVisualState(l_Serializer);
                }
            }
        }
    }

    [Header("This is the array of components that are needed to serialize the visual state of this entity.This is used for recreating scanned entities again when viewing them in the scan preview window.Do not change the order this array after the first version of the game has been shipped as it will break scans.If any of the following components exist on this gameobject, or any children gameobjects, add them to this array. - Mesh Manager - Tree ManagerYou can shortcut this by right clicking on this component and select")]
    public Component[] visualSerializerComponents;
}
