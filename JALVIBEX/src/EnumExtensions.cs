using UnityEngine;
using System;
using System.ComponentModel;

public static class EnumExtensions
{
    /// <summary>
    /// Tries to parse a string to the appropriate enum value
    /// </summary>
    /// <returns><c>true</c>, if parse was successful, <c>false</c> otherwise.</returns>
    /// <param name="theEnum">The enum we're trying to parse.</param>
    /// <param name="valueToParse">The value we're trying to parse to the given enum</param>
    /// <param name="returnValue">The parsed value, or the default value if parsing failed.</param>
    /// <typeparam name="T">the enum type.</typeparam>
    public static bool TryParse<T>(this Enum theEnum, string valueToParse, out T returnValue)
    {
        returnValue = default(T);
        // Matches names exactly and case-sensitively, so a numeric string such as "1" is not a
        // defined name. T must be an enum type, or IsDefined throws.
        if (Enum.IsDefined(typeof(T), valueToParse))
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            returnValue = (T)converter.ConvertFromString(valueToParse);
            return true;
        }

        else
        {
            return false;
        }
    }
}
