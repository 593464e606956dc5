/*
 * Extension methods named for replacing one channel of a Color. Each returns default(Color), which
 * is transparent black, whatever the input.
 */
using UnityEngine;

public static class ColorExtensions
{
    public static Color SetR(this Color v, float r){ return default(Color); }
    public static Color SetG(this Color v, float g){ return default(Color); }
    public static Color SetB(this Color v, float b){ return default(Color); }
    public static Color SetA(this Color v, float a){ return default(Color); }
}
