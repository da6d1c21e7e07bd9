/*
 * Reads typed values out of string-keyed object dictionaries, such as parsed JSON, and returns a
 * caller-given default when the key is absent or the value can't be converted. The extension
 * methods only turn a null dictionary into the default and otherwise forward to the static
 * FromDict methods. GetValueFromDict<T> does the real lookup: it accepts an exact boxed type match
 * or, for int, long, float and double, a value whose ToString text parses. The long and double
 * readers call it repeatedly for different numeric types, each time with a sentinel default and
 * logging off, so at most one warning is logged per call. The array readers accept either an
 * already typed array or a List<object>.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DictHelper
{
    /// <summary>
    /// A null dictionary yields the default with no log; anything else goes through
    /// GetIntValueFromDict, which may log a warning when a_DoDebug is true.
    /// </summary>
    public static int GetIntValue(this Dictionary<string, object> a_Dict, string a_Key, int a_DefaultValue, bool a_DoDebug = true)
    {
        if (a_Dict != null)
        {
            return GetIntValueFromDict(a_Dict, a_Key, a_DefaultValue, a_DoDebug);
        }

        return a_DefaultValue;
    }



    public static long GetLongValue(this Dictionary<string, object> a_Dict, string a_Key, long a_DefaultValue, bool a_DoDebug = true)
    {
        if (a_Dict != null)
        {
            return GetLongValueFromDict(a_Dict, a_Key, a_DefaultValue, a_DoDebug);
        }

        return a_DefaultValue;
    }



    public static float GetFloatValue(this Dictionary<string, object> a_Dict, string a_Key, float a_DefaultValue, bool a_DoDebug = true)
    {
        if (a_Dict != null)
        {
            return GetFloatValueFromDict(a_Dict, a_Key, a_DefaultValue, a_DoDebug);
        }

        return a_DefaultValue;
    }



    /// <summary>
    /// Same null guard as the other extensions, then the single-type lookup of
    /// GetValueFromDict&lt;T&gt;, with no trying of other numeric types.
    /// </summary>
    public static T GetValue<T>(this Dictionary<string, object> a_Dict, string a_Key, T a_DefaultValue, bool a_DoDebug = true)
    {
        if (a_Dict != null)
        {
            return GetValueFromDict<T>(a_Dict, a_Key, a_DefaultValue, a_DoDebug);
        }

        return a_DefaultValue;
    }



    /// <summary>
    /// The static array readers have no null check of their own, so this test is what keeps a null
    /// dictionary away from ContainsKey.
    /// </summary>
    public static string[] GetStringArrayValue(this Dictionary<string, object> a_Dict, string a_Key, string[] a_DefaultValue, bool a_DoDebug = true)
    {
        if (a_Dict != null)
        {
            return GetStringArrayFromJsonDict(a_Dict, a_Key, a_DefaultValue, a_DoDebug);
        }

        return a_DefaultValue;
    }



    public static Dictionary<string, object>[] GetDictArrayValue(this Dictionary<string, object> a_Dict, string a_Key, Dictionary<string, object>[] a_DefaultValue, bool a_DoDebug = true)
    {
        if (a_Dict != null)
        {
            return GetDictArrayFromJsonDict(a_Dict, a_Key, a_DefaultValue, a_DoDebug);
        }

        return a_DefaultValue;
    }



    ///////////////////////////////////////////////
    ///////////////////////////////////////////////
    // STATICS
    public static int GetIntValueFromDict(Dictionary<string, object> a_Dict, string a_Key, int a_DefaultValue, bool a_DoDebug = true)
    {
        // The int default is widened to long for the lookup, and the result is narrowed back with
        // an unchecked cast that keeps only the low 32 bits, so a stored 4294967297L comes back as
        // 1.
        long returnVal = GetLongValueFromDict(a_Dict, a_Key, a_DefaultValue, a_DoDebug);
        return (int)returnVal;
    }



    /// <summary>
    /// Tries long, then double, then float, then int, and returns the first probe that doesn't hand
    /// back its sentinel. For a stored double 3.9 the long probe fails (not a long, and
    /// long.TryParse of "3.9" fails), then the double probe matches and the value is truncated to
    /// 3. A stored string "42" is parsed by the first probe. A value that equals a sentinel, such
    /// as long.MinValue, counts as not found and falls through.
    /// </summary>
    public static long GetLongValueFromDict(Dictionary<string, object> a_Dict, string a_Key, long a_DefaultValue, bool a_DoDebug = true)
    {
        // Logging is off for every probe so failed attempts stay silent; only the final fallback
        // below logs.
        long valueLong = GetValueFromDict<long>(a_Dict, a_Key, long.MinValue, a_DoDebug: false);
        if (valueLong != long.MinValue)
        {
            return valueLong;
        }


        double valueDouble = GetValueFromDict<double>(a_Dict, a_Key, double.NaN, a_DoDebug: false);
        if (double.IsNaN(valueDouble) == false)
        {
            // The cast truncates toward zero, so -2.7 gives -2.
            return (long)valueDouble;
        }


        float valueFloat = GetValueFromDict<float>(a_Dict, a_Key, float.NaN, a_DoDebug: false);
        if (float.IsNaN(valueFloat) == false)
        {
            return (long)valueFloat;
        }


        int valueInt = GetValueFromDict<int>(a_Dict, a_Key, int.MinValue, a_DoDebug: false);
        if (valueInt != int.MinValue)
        {
            return valueInt;
        }

        // This warning is the only log for the whole chain and is printed whichever way the probes
        // failed.
        if (a_DoDebug)
        {
            UnityEngine.Debug.LogWarning("Dictionary does not have key [" + a_Key + "], returning default long value of [" + a_DefaultValue + "]...");
        }

        return a_DefaultValue;
    }



    /// <summary>
    /// The double result is narrowed to float, losing precision; a value above float's range such
    /// as 1e40 becomes infinity.
    /// </summary>
    public static float GetFloatValueFromDict(Dictionary<string, object> a_Dict, string a_Key, float a_DefaultValue, bool a_DoDebug = true)
    {
        double returnVal = GetDoubleValueFromDict(a_Dict, a_Key, a_DefaultValue, a_DoDebug);
        return (float)returnVal;
    }



    /// <summary>
    /// Tries double, float, long, then int, using NaN and MinValue as "not found" markers. A stored
    /// 0.1f is found by the float probe and widened, giving 0.10000000149011612 rather than 0.1.
    /// </summary>
    public static double GetDoubleValueFromDict(Dictionary<string, object> a_Dict, string a_Key, double a_DefaultValue, bool a_DoDebug = true)
    {
        double valueDouble = GetValueFromDict<double>(a_Dict, a_Key, double.NaN, a_DoDebug: false);
        if (double.IsNaN(valueDouble) == false)
        {
            return valueDouble;
        }


        float valueFloat = GetValueFromDict<float>(a_Dict, a_Key, float.NaN, a_DoDebug: false);
        if (float.IsNaN(valueFloat) == false)
        {
            return valueFloat;
        }


        long valueLong = GetValueFromDict<long>(a_Dict, a_Key, long.MinValue, a_DoDebug: false);
        if (valueLong != long.MinValue)
        {
            return valueLong;
        }


        int valueInt = GetValueFromDict<int>(a_Dict, a_Key, int.MinValue, a_DoDebug: false);
        if (valueInt != int.MinValue)
        {
            return valueInt;
        }

        if (a_DoDebug)
        {
            UnityEngine.Debug.LogWarning("Dictionary does not have key [" + a_Key + "], returning default float value of [" + a_DefaultValue + "]...");
        }

        return a_DefaultValue;
    }



    /// <summary>
    /// The only lookup that inspects the stored object; every other reader in this class is built
    /// on it. Returns the default for a null dictionary, a missing key, a null stored value, or a
    /// value that neither matches T nor parses as T.
    /// </summary>
    public static T GetValueFromDict<T>(Dictionary<string, object> a_Dict, string a_Key, T a_DefaultValue, bool a_DoDebug = true)
    {
        if (a_Dict == null)
        {
            if (a_DoDebug)
            {
                UnityEngine.Debug.LogWarning("Dictionary is NULL - cant get key [" + a_Key + "], returning default value.");
            }
            return a_DefaultValue;
        }


        // ContainsKey throws for a null key, so a_Key must not be null.
        if (a_Dict.ContainsKey(a_Key))
        {
            object obj = a_Dict[a_Key];
            // This is a check on the boxed runtime type, so a boxed int does not match T = long
            // and drops through to the parse step below. A null stored value never matches, even
            // when T is a reference type.
            if (obj is T)
            {
                return (T)obj;
            }

            if (obj != null)
            {
                int returnValueInt;
                // Conversion goes through text and TryParse with the current culture's number
                // format, so a double 3.5 does not become an int (int.TryParse of "3.5" fails) and
                // ends at the default.
                if (typeof(T) == typeof(int) && int.TryParse(obj.ToString(), out returnValueInt))
                {
                    return (T)(object)returnValueInt;
                }

                long returnValueLong;
                if (typeof(T) == typeof(long) && long.TryParse(obj.ToString(), out returnValueLong))
                {
                    return (T)(object)returnValueLong;
                }

                float returnValueFloat;
                if (typeof(T) == typeof(float) && float.TryParse(obj.ToString(), out returnValueFloat))
                {
                    return (T)(object)returnValueFloat;
                }

                double returnValueDouble;
                if (typeof(T) == typeof(double) && double.TryParse(obj.ToString(), out returnValueDouble))
                {
                    return (T)(object)returnValueDouble;
                }
            }
        }


        // The key is looked up again only to decide which of the two warnings to log.
        if (a_DoDebug)
        {
            if (a_Dict.ContainsKey(a_Key))
            {
                object obj = a_Dict[a_Key];
                // The expected type name is taken from the default value's runtime type, so a null
                // default for a reference T prints NULL.
                UnityEngine.Debug.LogWarning("Dictionary DOES have the key [" + a_Key + "], but it is not of type [" + (a_DefaultValue == null ? "NULL" : a_DefaultValue.GetType().ToString()) + "] - it is actually of type [" + (obj == null ? "NULL" : obj.GetType().ToString()) + "] with value [" + obj + "]. Returning default value of [" + a_DefaultValue + "]...");
            }
            else
            {
                UnityEngine.Debug.LogWarning("Dictionary does not have key [" + a_Key + "], returning default value of [" + a_DefaultValue + "]...");
            }
        }

        return a_DefaultValue;
    }



    /// <summary>
    /// A missing key or a stored value of any other type, null included, gives the default and an
    /// error log rather than a warning.
    /// </summary>
    public static string[] GetStringArrayFromJsonDict(Dictionary<string, object> a_JSONDict, string a_Key, string[] a_DefaultValue, bool a_DoDebug = true)
    {
        if (a_JSONDict.ContainsKey(a_Key))
        {
            object obj = a_JSONDict[a_Key];
            if (obj is String[])
            {
                return (String[])obj;
            }
            else if (obj is List<object>)
            {
                var objList = obj as List<object>;
                // The output is as long as the list; null items stay null, so [1, null, "a"]
                // becomes {"1", null, "a"}.
                String[] returnObj = new String[objList.Count];

                for (int i = 0; i < objList.Count; i++)
                {
                    if (objList[i] != null)
                    {
                        returnObj[i] = objList[i].ToString();
                    }
                }

                return returnObj;
            }
            else
            {
                if (a_DoDebug)
                {
                    UnityEngine.Debug.LogError("OBJ is unknown type - [" + (obj == null ? "NULL" : obj.GetType().ToString()) + "]. Cant get string array from it.");
                }
                return a_DefaultValue;
            }
        }

        if (a_DoDebug)
        {
            UnityEngine.Debug.LogError("JSON Dict doesnt have key [" + a_Key + "]. Cant get string array from this dict.");
        }
        return a_DefaultValue;
    }



    /// <summary>
    /// Same shape as GetStringArrayFromJsonDict, but list items are kept only when they are
    /// Dictionary&lt;string, object&gt;.
    /// </summary>
    public static Dictionary<string, object>[] GetDictArrayFromJsonDict(Dictionary<string, object> a_JSONDict, string a_Key, Dictionary<string, object>[] a_DefaultValue, bool a_DoDebug = true)
    {
        if (a_JSONDict.ContainsKey(a_Key))
        {
            object obj = a_JSONDict[a_Key];
            if (obj is Dictionary<string, object>[])
            {
                return (Dictionary<string, object>[])obj;
            }
            else if (obj is List<object>)
            {
                var objList = obj as List<object>;
                // Items of other types leave a null slot instead of being dropped, so [dict, 5]
                // becomes {dict, null} and indexes still line up with the source list.
                Dictionary<string, object>[] returnObj = new Dictionary<string, object>[objList.Count];

                for (int i = 0; i < objList.Count; i++)
                {
                    if (objList[i] != null && objList[i] is Dictionary<string, object>)
                    {
                        returnObj[i] = objList[i] as Dictionary<string, object>;
                    }
                }

                return returnObj;
            }
            else
            {
                if (a_DoDebug)
                {
                    UnityEngine.Debug.LogError("OBJ is unknown type - [" + (obj == null ? "NULL" : obj.GetType().ToString()) + "]. Cant get dict array from it.");
                }
                return a_DefaultValue;
            }
        }

        if (a_DoDebug)
        {
            UnityEngine.Debug.LogError("JSON Dict doesnt have key [" + a_Key + "]. Cant get dict array from this dict.");
        }
        return a_DefaultValue;
    }



    /// <summary>
    /// Returns a new array holding the pairs in the dictionary's enumeration order, so later
    /// changes to the dictionary do not affect it.
    /// </summary>
    public static KeyValuePair<T_Key, T_Value>[] ToArray<T_Key, T_Value>(this Dictionary<T_Key, T_Value> a_Dict)
    {
        List<KeyValuePair<T_Key, T_Value>> l = new List<KeyValuePair<T_Key, T_Value>>(a_Dict);
        return l.ToArray();
    }



    /// <summary>
    /// Keeps only items that are non-null and of type T, in their original order; a null list gives
    /// an empty list. For T = int, [1, "a", 2] gives [1, 2].
    /// </summary>
    public static List<T> ConvertListOfObjectsToType<T>(List<object> a_ListOfObjects)
    {
        List<T> retList = new List<T>();
        
        if (a_ListOfObjects != null)
        {
            for (int i = 0; i < a_ListOfObjects.Count; i++)
            {
                if (a_ListOfObjects[i] != null && a_ListOfObjects[i] is T)
                {
                    retList.Add((T)a_ListOfObjects[i]);
                }
            }
        }

        return retList;
    }

}
