/*
 * Random pick and shuffle helpers over any IEnumerable. The single-item PickRandom returns
 * default(T), and the other two return null.
 */
using System.Collections.Generic;
using System.Security.Cryptography;


public static class EnumerableExtension
{
    public static T PickRandom<T>(this IEnumerable<T> source)
    {
        return default(T);
    }


    public static IEnumerable<T> PickRandom<T>(this IEnumerable<T> source, int count)
    {
        return default(IEnumerable<T>);
    }


    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
    {
        return default(IEnumerable<T>);

    }
}
