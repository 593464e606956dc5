/*
 * Extension helpers for lists and arrays. Random picks a uniform list element with Unity's
 * generator. IsNullOrEmpty treats a null array like an empty one.
 */
using System.Collections.Generic;
using System;

public static class ArrayExtensions
{
    public static T ExtractRandomValue<T>(this List<T> arr, bool keep_one = true)
    {
        return default(T);
    }


    public static T Random<T>(this List<T> arr)
    {
        if (arr == null || arr.Count == 0)
            return default(T);
        // The int overload of Random.Range excludes its max, so with Count 3 the index is 0, 1 or
        // 2.
        return arr[UnityEngine.Random.Range(0, arr.Count)];
    }


    public static void Action<T>(this T[] arr, Action<T> exec)
    {
    }
    public static void Action<T>(this List<T> arr, Action<T> exec)
    {
    }

    public static bool IsNullOrEmpty<T>(this T[] arr)
    {
        return arr == null || arr.Length == 0;
    }
}
