/*
 * Helpers for building a question: random distinct answer positions, and one field picked from a
 * tab-separated line.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;

[Serializable]
public class questionCalc : MonoBehaviour
{
    /// <summary>
    /// The array starts as all zeros, so the loop runs at least once. It redraws all four values
    /// from 0 to count-1 until all six pairs differ.
    /// </summary>
    public static int[] getFourNumbers(int count)
    {
        var array = new int[4];
        while (array[0] == array[1] || array[2] == array[3] || array[1] == array[2] || array[1] == array[3] || array[0] == array[2] || array[0] == array[3])
        {
            for (var i = 0; i < 4; i++)
                array[i] = UnityEngine.Random.Range(0, count);
        }
        return array;
    }

    /// <summary>
    /// Returns field number split of a tab-separated line, converting a non-string argument first.
    /// </summary>
    public static object arraySplitter(object arr, int split)
    {
        object line = arr;
        if (!(arr is string))
            line = RuntimeServices.Coerce(line, typeof (string));
        var array = new UnityScript.Lang.Array((System.Collections.IEnumerable)Regex.Split((string)line, "\\t"));
        return array[split];
    }
}
