using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Keeps per-planet prop states keyed by planet seed. Ids are handed out in setupProp call order,
/// so saved states match the right props only if props are set up in the same order on each visit.
/// </summary>
public class propSaveSystem : MonoBehaviour
{
    public static propSaveSystem sys;

    private List<propId.propStats> currentPropStats;


    private planetProps[] allProps;

    private int currentSeed;
    private int idCount = 0;

    internal bool inited;

    // Version 1 save key, with old event system.
    private const string PLAYER_PREFS_KEY_V1 = "PlanetProps";
    // Version 2 save key, with new event system.
    private const string PLAYER_PREFS_KEY_V2 = "PlanetPropsV2";

    // Keep this const in sync with planetPropsSaveData version.
    private const int SAVE_VERSION = 1;

    // Use this for initialization
    void OnEnable()
    {
        // The first enabled instance becomes sys; later instances still load data into their own
        // fields.
        if (!sys) { sys = this; }
        currentPropStats = new List<propId.propStats>();
        loadAllData();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P)) {
            deleteSave();
        }
    }

    /// <summary>
    /// inited goes false on any scene load and only returns to true after loadCurrentPlanet.
    /// </summary>
    void OnLevelWasLoaded(int lvl)
    {
        inited = false;
    }

    /// <summary>
    /// Call before any setupProp on a planet. It resets the counter so ids start at 1 again for
    /// this seed, and starts from no states unless the seed has saved ones.
    /// </summary>
    public void newPlanetSetup(int seed)
    {
        currentSeed = seed;
        idCount = 0;
        currentPropStats = new List<propId.propStats>();
        loadCurrentPlanet();
    }

    //PropId will pass the tgt
    public void setupProp(GameObject tgt)
    {
        //Determine which data to load this prop with them pass it to the object

        //Grab prop id object, grab serial number and game version
        propId.propStats newStats = new propId.propStats();

        idCount++;
        newStats.id = idCount;

        // Load in previously saved Prop States
        for (int i = 0; i < currentPropStats.Count; i++)
        {
            // If several saved entries share this id, the last one wins.
            if (currentPropStats[i].id == newStats.id)
            {
                // Assign existing info
                newStats.destroyed = currentPropStats[i].destroyed;
                newStats.scanned = currentPropStats[i].scanned;
                newStats.activated = currentPropStats[i].activated;
            }
            else { /*not found, first time setup */}
        }

        // Feed the a propId.propStats object to the function in propID, so that state can be determined by local script
        propId propIdRef = tgt.GetComponent<propId>();
        // A target without propId gets one added before its status is set.
        if (!propIdRef)
        {
            tgt.AddComponent<propId>(); // This item wasn't set up to have serial number, but was flagged as one, add prop if the prefab isn't updated.
        }
        tgt.GetComponent<propId>().setPropStatus(newStats);
    }

    /// <summary>
    /// Updates every entry with this id or appends a new one, then rewrites the save for all
    /// planets on every call.
    /// </summary>
    public void updateProp(propId.propStats stats)
    {
        bool dataChanged = false;
        if (currentPropStats != null)
        {
            for (int i = 0; i < currentPropStats.Count; i++) // for all known props
            {
                if (currentPropStats[i].id == stats.id)
                {
                    currentPropStats[i].destroyed = stats.destroyed;
                    currentPropStats[i].scanned = stats.scanned;
                    currentPropStats[i].activated = stats.activated;
                    dataChanged = true;
                }
                else { /* hasn't been found yet */ }
            }
        }
        else { Debug.LogWarning("no current prop stats found"); }

        if (!dataChanged)
        {
            // The new entry copies the fields; the passed object is not stored.
            currentPropStats.Add(new propId.propStats());
            int selection = currentPropStats.Count - 1; // zero-based list

            currentPropStats[selection].id = stats.id;
            currentPropStats[selection].destroyed = stats.destroyed;
            currentPropStats[selection].scanned = stats.scanned;
            currentPropStats[selection].activated = stats.activated;
        }

        saveAllData();
    }

    /// <summary>
    /// On a first visit the seed is saved at once and each of the three exploration achievements
    /// gets one step of progress.
    /// </summary>
    private void loadCurrentPlanet()
    {
        bool found = false;
        if (allProps != null)
        {
            for (int i = 0; i < allProps.Length; i++)
            {
                if (allProps[i].planetSeed == currentSeed)
                {
                    found = true;
                    List<propId.propStats> activeProps = new List<propId.propStats>();
                    for (int x = 0; x < allProps[i].allPropStats.Length; x++)
                    {
                        // The list shares the stats objects with the stored array, so updateProp
                        // changes them in both.
                        activeProps.Add(allProps[i].allPropStats[x]);
                    }
                    currentPropStats = activeProps;

                }
            }
        }
        // Set even when the seed was not found.
        inited = true;

        // First time encountering planet, and it was just created
        if (!found)
        {
            // Save Planet Data
            saveAllData();

            // New planet found for the first time
            achievements.UpdateAchievementStatus(achievements.AchievementID.EXPLORER, 1);
            achievements.UpdateAchievementStatus(achievements.AchievementID.NOMAD, 1);
            achievements.UpdateAchievementStatus(achievements.AchievementID.WANDERER, 1);
        }
    }

    /// <summary>
    /// V1 data is deleted, not converted. With no V2 key, allProps becomes an empty array so
    /// saveAllData can append to it.
    /// </summary>
    private void loadAllData()
    {
        // Delete V1 data
        if (saveManager.HasKey(PLAYER_PREFS_KEY_V1))
        {
            saveManager.DeleteKey(PLAYER_PREFS_KEY_V1);
        }

        // If saved data exists.
        if (saveManager.HasKey(PLAYER_PREFS_KEY_V2))
        {
            // Parse the data back into our format.
            planetPropsSaveData loadedData = saveManager.GetUnitySerializableObject<planetPropsSaveData>(PLAYER_PREFS_KEY_V2);
            allProps = loadedData.m_Data;
            Debug.Log("Just loaded [" + allProps.Length + "] planet props.");
        }
        else {
            Debug.LogWarning("No save prop file exists.");
            allProps = new planetProps[0];
        }
    }

    /// <summary>
    /// Writes currentPropStats into the entry for currentSeed, or appends a new entry, then stores
    /// the whole planet array under the V2 key. Three stored planets plus a new seed give four
    /// entries.
    /// </summary>
    private void saveAllData()
    {
        bool foundExisting = false;
        for (int i = 0; i < allProps.Length; i++)
        {
            if (allProps[i].planetSeed == currentSeed)
            {
                // A new array each time, but it holds the same stats objects as the list.
                allProps[i].allPropStats = new propId.propStats[currentPropStats.Count];
                for (int x = 0; x < currentPropStats.Count; x++)
                {
                    allProps[i].allPropStats[x] = currentPropStats[x];
                }
                Debug.Log("Found existing prop to save over! - " + allProps[i].allPropStats.Length);
                foundExisting = true;
            }
            else { } //No need for an else - statement, because if it is found, it is simply overwritten. We may need to store old data down the line, like if something is focible removed from an active bookshelf.
        }

        // Slot in a new planet into the prop saves
        if (!foundExisting)
        {
            //Resize the current prop array to fit the new planet prop data:
            int oldsize = allProps.Length;
            // Grows by one per new planet, copying every earlier entry.
            planetProps[] tempData = new planetProps[oldsize + 1];
            for (int i = 0; i < allProps.Length; i++)
            {
                tempData[i] = allProps[i];
            }

            tempData[allProps.Length] = new planetProps();
            tempData[allProps.Length].planetSeed = currentSeed;
            propId.propStats[] newpropidstats = new propId.propStats[currentPropStats.Count];
            for (int i = 0; i < currentPropStats.Count; i++)
            {
                newpropidstats[i] = currentPropStats[i];
            }
            tempData[allProps.Length].allPropStats = newpropidstats;

            allProps = tempData;
        }

        if (allProps != null)
        {
            planetProps[] planetPropsToSave = allProps;
            planetPropsSaveData savedObj = new planetPropsSaveData();
            savedObj.m_Data = planetPropsToSave;
            saveManager.SetUnitySerializableObject(PLAYER_PREFS_KEY_V2, savedObj);
            Debug.Log("Should have saved planet prop data! Data length: " + planetPropsToSave.Length);
        }
        else
        {
            Debug.LogWarning("No content available to save for prop data!");
        }
    }

    /// <summary>
    /// True when seed s has saved data; setting i to Length ends the loop at the first match.
    /// </summary>
    public bool checkPlanetExists(int s)
    {
        bool temp = false;
        for (int i = 0; i < allProps.Length; i++)
        {
            if (allProps[i].planetSeed == s) { temp = true; i = allProps.Length; }
        }
        return temp;
    }

    //Debug
    public void deleteSave()
    {
        saveManager.DeleteKey(PLAYER_PREFS_KEY_V2);
    }

    #region Unity Serializable Objects
    /// <summary>
    /// Format: int version, int count (-1 for null), then each planetProps in order.
    /// </summary>
    public class planetPropsSaveData : IUnitySerializable
    {
        public planetProps[] m_Data;

        /// <summary>
        /// Constructor.
        /// </summary>
        public planetPropsSaveData() { }

        /// <summary>
        /// Serialization function.
        /// </summary>
        public void Serialize(UnitySerializer a_UnitySerializer)
        {
            a_UnitySerializer.Serialize(SAVE_VERSION);

            // Are we serializing a null list?
            if (m_Data == null)
            {
                a_UnitySerializer.Serialize(-1);
            }
            // Or, do we have some data?
            else
            {
                // Serialize data size.
                a_UnitySerializer.Serialize(m_Data.Length);

                for (int i = 0; i < m_Data.Length; ++i)
                {
                    planetProps thisData = m_Data[i];
                    thisData.Serialize(a_UnitySerializer);
                }
            }
        }

        /// <summary>
        /// De-serialization function.
        /// </summary>
        public void Deserialize(UnitySerializer a_UnitySerializer)
        {
            try
            {
                // version is read but not checked, so the layout must match Serialize exactly.
                int version = a_UnitySerializer.DeserializeInt();
                        int dataSize = a_UnitySerializer.DeserializeInt();

                        // Any negative count gives null, matching the -1 written for a null array.
                        if (dataSize < 0)
                        {
                            m_Data = null;
                        }
                        else
                        {
                            m_Data = new planetProps[dataSize];

                            for (int i = 0; i < dataSize; ++i)
                            {
                                planetProps planetPropsClass = new planetProps();
                                planetPropsClass.Deserialize(a_UnitySerializer);
                                m_Data[i] = planetPropsClass;
                            }
                        }
            }
            catch (System.Exception e)
            {
                // Errors are only logged. If the failure comes after the array is made, later
                // slots stay null.
                Debug.LogError("Exception deserializing planet props data [" + e + "].");
            }
        }
    }

    /// <summary>
    /// Per planet: int seed, int count (-1 for null), then each propStats in order.
    /// </summary>
    [System.Serializable]
    public class planetProps : IUnitySerializable
    {
        public int planetSeed;
        public propId.propStats[] allPropStats;

        /// <summary>
        /// Serialization function.
        /// </summary>
        public void Serialize(UnitySerializer a_UnitySerializer)
        {
            a_UnitySerializer.Serialize(planetSeed);

            // Are we serializing a null list?
            if (allPropStats == null)
            {
                a_UnitySerializer.Serialize(-1);
            }
            // Or, do we have some data?
            else
            {
                // Serialize data size.
                a_UnitySerializer.Serialize(allPropStats.Length);

                for (int i = 0; i < allPropStats.Length; ++i)
                {
                    propId.propStats thisData = allPropStats[i];
                    thisData.Serialize(a_UnitySerializer);
                }
            }
        }

        /// <summary>
        /// De-serialization function.
        /// </summary>
        public void Deserialize(UnitySerializer a_UnitySerializer)
        {
            try
            {
                planetSeed = a_UnitySerializer.DeserializeInt();

                int dataSize = a_UnitySerializer.DeserializeInt();

                if (dataSize < 0)
                {
                    allPropStats = null;
                }
                else
                {
                    allPropStats = new propId.propStats[dataSize];

                    for (int i = 0; i < dataSize; ++i)
                    {
                        propId.propStats propStatsClass = new propId.propStats();
                        propStatsClass.Deserialize(a_UnitySerializer);
                        allPropStats[i] = propStatsClass;
                    }
                }
            }
            catch (System.Exception e)
            {
                // Errors are only logged, so the caller gets whatever fields were read before the
                // failure.
                Debug.LogError("Exception deserializing planetProps [" + e + "].");
            }
        }
    }
    #endregion
}
