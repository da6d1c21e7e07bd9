/*
 * Adds Transform helpers that walk a hierarchy depth-first, either to find a node by name or to
 * set a layer on every node, plus one that resets local transform values, and a dictionary
 * formatter for debug output.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class TransformExtensions
{
    /// <summary>
    /// Checks the transform itself before its children and searches depth-first in sibling order,
    /// returning the first match or null when no node in the subtree has that name.
    /// </summary>
    public static Transform FindChildRecursively(this Transform trans, string name)
    {
        if (trans.gameObject.name == name)
        {
            return trans;
        }

        var enumerator = trans.GetEnumerator();

        while (enumerator.MoveNext())
        {
            Transform t = enumerator.Current as Transform;
            Transform ret = t.FindChildRecursively(name);

            if (ret != null)
            {
                return ret;
            }
        }

        return null;
    }


    /// <summary>
    /// Sets the layer on this transform and then on every descendant, whether or not each one is
    /// active.
    /// </summary>
    public static void SetLayerRecursively(this Transform trans, int layer)
    {
        trans.gameObject.layer = layer;

        var enumerator = trans.GetEnumerator();

        while (enumerator.MoveNext())
        {
            Transform t = enumerator.Current as Transform;
            t.SetLayerRecursively(layer);
        }
    }

    /// <summary>
    /// Resets only local values, so the world pose still follows the parent.
    /// </summary>
    public static void ResetLocalPositionScaleRotation(this Transform trans)
    {
        trans.localScale = Vector3.one;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
    }
}

public static class DictionaryExtentions
{
    /// <summary>
    /// Format the dictionary for presentation.
    /// </summary>
    /// <typeparam name="TKey">The key type.</typeparam>
    /// <typeparam name="TValue">The value type.</typeparam>
    /// <param name="dictionary">The dictionary.</param>
    /// <returns>
    /// Returns the dictionary in a new format for display.
    /// </returns>
    public static string ToDebugString<TKey, TValue>(
        this IDictionary<TKey, TValue> dictionary)
    {
        // Joins pairs in enumeration order using their ToString text, so {a:1, b:2} gives
        // "{a=1,b=2}"; a null key or value makes ToString throw.
        return "{"
            + string.Join(",", dictionary.Select(kv => kv.Key.ToString() + "=" + kv.Value.ToString()).ToArray())
            + "}";
    }
}
