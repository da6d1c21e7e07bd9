using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//like the name generator system is needlessly complex but it gets the job done
//syllables are at most 2 consonants and 1 vowel. Most times it's maybe 1 consonant and 1 vowel
//occasionally there's a consonant2 added in the mix of consonant+vowel, but 
//consonant2 is only used to start a syllable or is present after 50% chance of 2nd vowel type of conditions
//outside of capitalization at the start of the first syllable everything else is lowercase letters
//different syllable lengths are used depending on the type of name that needs to be generated (planet/system)
//there's a safety check to make sure the names don't use certain words and replaces these words accordingly


public class nameGenerator : MonoBehaviour
{
    public Text nameText;
    public Text tempText;
    public Text pressureText;

    public static string planetName;
    public static string systemName;

    private string[] consonants;
    private string[] consonants2;
    private string[] vowels;
    private string[] vowels2;
    private string[] numerals;

    private string planetTemp;
    private string planetPressure;

    public void setupPlanetInfo()
    {
        planetName = saveManager.GetString("currentPlanetName");
        // Stored values are shown rounded to whole numbers.
        planetTemp = "Temperature: " + saveManager.GetFloat("currentPlanetTemp").ToString("0") + " Degrees";
        planetPressure = "Pressure: " + saveManager.GetFloat("currentPlanetDensity").ToString("0") + "%";

        StartCoroutine(nameDelay());
    }

    public void setupName()
    {
        consonants = new string[] { "q", "w", "r", "t", "p", "s", "d", "f", "g", "h", "j", "k", "l", "z", "x", "c", "v", "b", "n", "m" };
        vowels = new string[] { "a", "e", "u", "i", "o", "y" };
        // The first suffix is a space, so some names end with blank padding instead of a numeral.
        numerals = new string[] { " ", "II", "III", "IV", "V" };
        // Integer Random.Range(2, 4) gives 2 or 3 syllables.
        planetName = generateName(Random.Range(2, 4));
    }

    public string getPlanetName()
    {
        consonants = new string[] { "q", "w", "r", "t", "p", "s", "d", "f", "g", "h", "j", "k", "l", "z", "x", "c", "v", "b", "n", "m" };
        vowels = new string[] { "a", "e", "u", "i", "o", "y" };
        numerals = new string[] { string.Empty };
        planetName = generateName(Random.Range(2, 4));
        return planetName;
    }

    //syllable lenth is how many syllables the name will have
    //using a syllable length of 2 tends to make shorter names
    //syllable length of 3 tends to make slightly longer names
    public string getSystemName()
    {
        consonants = new string[] { "q", "w", "r", "t", "p", "s", "d", "f", "g", "h", "j", "k", "l", "z", "x", "c", "v", "b", "n", "m" };
        consonants2 = new string[] { "th", "ng", "ps", "sp", "ch", "sh", "sk", "st", "ts", "sc", "ll" };
        vowels = new string[] { "a", "e", "u", "i", "o", "y" };
        vowels2 = new string[] { "a", "e", "u", "i", "o" };
        numerals = new string[] { " System" };
        systemName = generateSystemName(Random.Range(2, 4));
        return systemName;
    }


    /// <summary>
    /// Floors the live value, so 12.9 shows 12 and -3.5 shows -4.
    /// </summary>
    private string getPlanetTemp()
    {
        string s = string.Empty;
        float t = atmosphereManager.planetTemperature;
        s = "Temperature: " + Mathf.FloorToInt(t).ToString() + " Degrees";
        return s;
    }

    private string getPlanetPressure()
    {
        string s = string.Empty;
        float t = atmosphereManager.atmosphereDensity;
        s = "Pressure: " + Mathf.FloorToInt(t).ToString() + "%";
        return s;
    }

    /// <summary>
    /// Each syllable is one consonant plus one or two vowels. Only the first letter ends up upper
    /// case.
    /// </summary>
    public string generateName(int syllableLength)
    {
        string generatedName = string.Empty;
        //syllablelength is how many loops we want to run to create the name
        for (int i = 0; i < syllableLength; i++)
        {
            //number of extra letters to include in the "sub" name
            //extra letters follow the rule of vowel+vowel
            //simply put, this number is how many vowels to add in a syllable of name
            int ParseLength = Random.Range(1, 3);

            //add a consonant to the name to start the syllable
            generatedName += consonants[Random.Range(0, consonants.Length)];
            //if we're still building the first part, make the letter uppercase
            if (i == 0)
            {
                // Upper-casing the whole string is fine here only because it holds a single letter
                // at this point.
                generatedName = generatedName.ToUpper();
            }

            //add the vowel(s) to the name generator            
            for (int e = 0; e < ParseLength; e++)
            {
                generatedName += vowels[Random.Range(0, vowels.Length)];
            }
        }
        //adds the numerals that follow a first generated name
        generatedName = generatedName + " " + numerals[Random.Range(0, numerals.Length)];
        //triggers the word checker to make sure no bad words showed up
        generatedName = checkBadBoyWords(generatedName);
        //return the name
        return generatedName;
    }

    public string generateSystemName(int syllableLength)
    {
        string generatedName = string.Empty;
        //syllablelength is how many loops we want to run to create the name
        for (int i = 0; i < syllableLength; i++)
        {
            //number of extra letters to include in the "sub" name
            //extra letters follow the rule of vowel+vowel
            //simply put, this number is how many vowels to add in a syllable of name
            int ParseLength = Random.Range(1, 3);
            // CFirst is 0 one time in three. Only then, and never on the first syllable, does a
            // syllable open with a consonant pair.
            int CFirst = Random.Range(0, 3); //chance consonant first. Used to generate names randomly

            //mostly chances to add consonant2 at start or after vowel
            //CFirst != 0 checks to see if we should append a consonant or the double consonant
            if (i == 0 || CFirst != 0)
            {
                generatedName += consonants[Random.Range(0, consonants.Length)];
            }
            else
            {
                // consonants2 and vowels2 are only filled by getSystemName, so this method needs
                // that setup first.
                generatedName += consonants2[Random.Range(0, consonants2.Length)];
            }

            //if we're still building the first part, make the letter uppercase
            if (i == 0)
            {
                generatedName = generatedName.ToUpper();
            }

            //checker variable for vowel, used to determine chance of extra vowels (not before y)
            string hold = vowels[Random.Range(0, vowels.Length)];
            generatedName += hold;

            //chance to add another vowel (must not be y)
            //y can only be single vowel
            if (ParseLength > 1 && hold != "y" && syllableLength < 3)
            {
                generatedName += vowels2[Random.Range(0, vowels2.Length)];
            }

            //if we're on the last loop, generate a chance to consonant2 at end
            if (i == syllableLength - 1)
            {
                // Half the time the last syllable ends in a consonant pair.
                int chnPop = Random.Range(0, 2); //chance to add a 2nd consonant at the end

                if (chnPop == 0)
                {
                    generatedName += consonants2[Random.Range(0, consonants2.Length)];
                }
            }
        }
        //adds the numerals that follow a first generated name
        generatedName = generatedName + " " + numerals[Random.Range(0, numerals.Length)];
        //triggers the word checker to make sure no bad words showed up
        generatedName = checkBadBoyWords(generatedName);
        //return the name
        return generatedName;
    }

    IEnumerator nameDelay()
    {
        // Typing starts six seconds after setup.
        yield return new WaitForSeconds(6.0f);
        StartCoroutine(typeName(nameText, planetName, 4.0f));
        StartCoroutine(typeName(tempText, planetTemp, 4.0f));
        StartCoroutine(typeName(pressureText, planetPressure, 4.0f));
    }

    /// <summary>
    /// Types one character every 0.02 s, holds, then erases at the same rate. A null string throws.
    /// </summary>
    IEnumerator typeName(Text txtCmp, string name, float delay)
    {
        string genName = string.Empty;
        char[] characterArray = name.ToCharArray();
        foreach (char letter in characterArray)
        {
            genName += letter;
            if (txtCmp)
            {
                txtCmp.text = genName;
            }
            yield return new WaitForSeconds(0.02f);
        }
        // Example: 20 characters type in 0.4 s, so with delay 4 the text holds for 3.6 s. Past 200
        // characters the wait is negative and the hold is skipped.
        yield return new WaitForSeconds(delay - (name.Length * 0.02f));
        for (int i = 0; i < name.Length; i++)
        {
            genName = genName.Substring(0, genName.Length - 1);
            if (txtCmp)
            {
                txtCmp.text = genName;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }


    /// <summary>
    /// Both lists must stay the same length and stay paired by index.
    /// </summary>
    private string checkBadBoyWords(string nme)
    {
        //checks and replaces against system name with this array
        string[] badWords = { "shit", "fuck", "bitch", "cunt", "bastard", "piss", "ass", "damn", "penis", "vagina", "cock", "dick", "puss", "fag", "nigger", "nig", "chink", "kike", "boob", "tit", "nip" };
        string[] goodWords = { "shot", "funk", "butch", "punt", "bossard", "pass", "ess", "domn", "denis", "falina", "pock", "deck", "pass", "bag", "bigger", "big", "blink", "bike", "moon", "fit", "lip" };

        // Replacements run in list order on the output of earlier ones, and matching ignores
        // case, so the capitalised start is checked too; the first letter stays upper case.
        for (int i = 0; i < badWords.Length; i++)
        {
            if (nme.Contains(badWords[i], System.StringComparison.OrdinalIgnoreCase))
            {
                nme = nme.Replace(badWords[i], goodWords[i], System.StringComparison.OrdinalIgnoreCase);
            }
        }

        return char.ToUpper(nme[0]) + nme.Substring(1);
    }
}
