using UnityEngine;

public class treeScanCreator : MonoBehaviour
{
    public static treeScanCreator creator;

    catalogPage.scanInfo[] treeScans;
    string[] consonants;
    string[] consonants2;
    string[] vowels;
    string[] vowels2;
    string[] prefixes;

    public int creationLimit = 3;
    string species = "Flora"; //incoming.
    string use = "Sell";

    void Start()
    {
        creator = this;
    }

    public void createTreeScans()
    {
        // The array length follows creationLimit; a limit of zero leaves an empty array, which
        // getTreeDataById then indexes at -1.
        treeScans = new catalogPage.scanInfo[creationLimit];

        for (int i = 0; i < treeScans.Length; i++)
        {
            treeScans[i] = new catalogPage.scanInfo();

            string nme = getScannableName();
            treeScans[i].name = nme;
            treeScans[i].species = species;
            string dtt = getRandomType();
            treeScans[i].dataType = dtt;
            treeScans[i].use = use;
            treeScans[i].rare = false;
            treeScans[i].value = Random.Range(10, 30);
        }
    }

    /// <summary>
    /// Out-of-range ids are clamped to the nearest end rather than rejected, so id 7 with three
    /// scans returns scans[2]. Null until createTreeScans has run.
    /// </summary>
    public catalogPage.scanInfo getTreeDataById(int id)
    {
        if (treeScans != null)
        {
            //sanitize the id value
            if (id >= treeScans.Length)
            {
                id = treeScans.Length - 1;
            }

            if (id < 0)
            {
                id = 0;
            }

            return treeScans[id];
        }
        else //no scans
        {
            return null;
        }
    }

    public string getScannableName()
    {
        // The letter tables are rebuilt on every call because generateName reads these fields, so
        // this must run before it.
        consonants = new string[] { "q", "w", "r", "t", "p", "s", "d", "f", "g", "h", "j", "k", "l", "z", "x", "c", "v", "b", "n", "m" };
        consonants2 = new string[] { "th", "ng", "ps", "sp", "ch", "sh", "sk", "st", "ts", "sc", "ll" };
        vowels = new string[] { "a", "e", "u", "i", "o", "y" };
        vowels2 = new string[] { "a", "e", "u", "i", "o" };
        prefixes = new string[] { string.Empty}; //none for tech.


        //suffixes, used exclusively for tech names.
        string[] suffixes = new string[] { "ator", "izer", "ioner", "order", "one", "raph", "itor", "bot" };

        //let the knowledge plants decide their name
        string nme = string.Empty;

        //Animals and Plants have a certain naming structure
        if (species == "Animal" || species == "Flora" || species == "Insect")
        {
            // Random.Range with int bounds excludes the upper bound, so names get 2 or 3
            // syllables.
            prefixes = new string[] { "Young", "Weathered", "Old", "Injured", "Sturdy", "Healthy", "Diseased", "Strong", "Weak", "Fragile" };
            nme = generateName(Random.Range(2, 4));
        }

        //minerals have a different naming structure
        if (species == "Mineral" || species == "Fossil")
        {
            prefixes = new string[] { "Hardened", "Soft", "Brittle", "Damaged", "Weathered", "Worn", "Polished", "Eroded", "Malleable", "Ancient", "Pristine" };
            nme = generateName(Random.Range(2, 4));
        }

        //tech has a different naming structure yet again.
        if (species == "Tech")
        {
            prefixes = new string[] { "Rusty", "Broken", "Corroded", "Pristine", "Dusty", "Durable", "Shiny", "Damaged", "Wrecked", "Working", "Outdated" };
            // Tech names are two syllables plus a suffix, for example a prefix, a space, "Ka",
            // "lo", "st", then "ator".
            nme = generateName(2) + suffixes[Random.Range(0, suffixes.Length)];
        }

        //make sure it doesn't contain bad boy words
        nme = checkBadBoyWords(nme);

        return nme;
    }

    /// <summary>
    /// Replacement is plain, case-sensitive substring matching done in list order, so a capitalised
    /// match at the start of a name is left as is. The two arrays must stay the same length and
    /// paired by index.
    /// </summary>
    string checkBadBoyWords(string nme)
    {
        //check if the name contains any of the bad boy words. if it does switch it up
        string[] badWords = new string[] { "shit", "fuck", "bitch", "cunt", "bastard", "piss", "ass", "damn", "penis", "vagina", "cock", "dick", "puss", "fag", "nigger", "nig", "chink", "kike", "boob", "tit" };
        string[] sanitizedWords = new string[] { "shot", "funk", "butch", "punt", "bossard", "pass", "ess", "domn", "denis", "falina", "pock", "deck", "pass", "bag", "bigger", "big", "blink", "bike", "moon", "fit" };

        for (int i = 0; i < badWords.Length; i++)
        {
            if (nme.Contains(badWords[i]))
            {
                nme = nme.Replace(badWords[i], sanitizedWords[i]);
            }
        }

        return nme;
    }

    public string generateName(int syllableLength)
    {
        // The prefix and a space always lead, so the checks below only ever see the generated part
        // after it.
        string name = prefixes[Random.Range(0, prefixes.Length)] + " ";
        bool isFirst = true;
        for (int i = 0; i < syllableLength; i++)
        {
            //first, we have a % chance of 2 consonants before the vowel
            int chance = Random.Range(1, 3);

            //second, we have a % chance of a 2-letter vowel
            int vChance = Random.Range(0, 3);

            //always start with a consonant
            if (i == 0)
            {

                //chance of a vowel at the start...
                int vChance2 = Random.Range(0, 3);
                // One in three names starts with a capital vowel; isFirst then stops the first
                // consonant being capitalised too.
                if (vChance2 == 0)
                {
                    name += vowels2[Random.Range(0, vowels2.Length)].ToUpper();
                    isFirst = false; //not first anymore!!!!!!
                }
            }

            //second letter COULD be a consonant, but only 1/3 chance
            if (i == 0 || vChance != 0)
            {

                // Both branches hold i == 0, so the first syllable always takes a single
                // consonant, or none after a leading vowel. consonants2 is reached only from the
                // second syllable on, with a one-in-three chance.
                if (i == 0)
                {
                    if (isFirst)
                    {
                        name += consonants[Random.Range(0, consonants.Length)].ToUpper();
                    }
                }
                else
                {
                    name += consonants[Random.Range(0, consonants.Length)];
                }
            }
            else //if we (briefly) did not choose to use a vowel here.
            {
                if (i == 0)
                {
                    if (isFirst)
                    {
                        name += consonants2[Random.Range(0, consonants2.Length)].ToUpper();
                    }
                }
                else
                {
                    name += consonants2[Random.Range(0, consonants2.Length)];
                }
            }

            //always a 1 letter vowel EACH SYLABLE
            string vow1 = vowels[Random.Range(0, vowels.Length)];
            name += vow1;
            // A "y" is never doubled, and doubled vowels only happen in names shorter than three
            // syllables.
            if (chance > 1 && vow1 != "y")
            {
                //if we hit that chance, place a second vowel down.
                if (syllableLength < 3)
                {
                    name += vowels2[Random.Range(0, vowels2.Length)];
                }
            }

            //at the end of the final syllable, chance of 1-2 consonants
            if (i == syllableLength - 1)
            {

                //always consonants for tech.
                int tcheck = Random.Range(0, 2);
                // Tech always ends on a consonant pair; other species do half the time.
                if (species == "Tech")
                {
                    tcheck = 0;
                }

                if (tcheck == 0)
                {
                    name += consonants2[Random.Range(0, consonants2.Length)];
                }
            }
        }

        return name;
    }

    string getRandomType()
    {

        string[] types = new string[0];
        if (species == "Animal")
        {
            types = new string[] { "Bone Density", "Blood Flow", "Aggression", "Instinct", "Vision", "Cognition", "Reflex", "Joints", "Respiration", "Survival", "Hardiness", "Stress", "Evolution" };
        }

        if (species == "Flora" || species == "Plant")
        {
            types = new string[] { "Toxin", "Cell Growth", "Cell Structure", "Nutrition", "Medicinal", "Sunlight", "Hardiness", "Survival", "Evolution", "Size" };
        }

        if (species == "Mineral" || species == "Fossil")
        {
            types = new string[] { "Structure", "Rigidity", "Formation", "Refraction", "Heat Transfer", "Conductivity", "Erosion", "Solubility", "Radioactivity", "Malleability" };
        }

        if (species == "Insect")
        {
            types = new string[] { "Exoskeleton", "Protective", "Instinct", "Vision", "Cognition", "Flexibility", "Respiration", "Survival", "Nesting", "Colonization", "Evolution", "Reflex" };
        }

        if (species == "Tech")
        {
            types = new string[] { "Circuitry", "Databasing", "Storage", "Durability", "Hydrolics", "Processing", "Rendering", "Power Consumption", "Efficiency", "Communications" };
        }

        // An unknown species logs a warning and yields an empty data type instead of failing.
        if (types == null || types.Length == 0)
        {
            Debug.LogWarning(name + " was not able to determine a species. Species set to: " + species);
            return string.Empty;
        }

        int chen = Random.Range(0, types.Length);

        return types[chen];
    }


}
