/*
 * Sine easing from a to b. In all three curves t = 0 gives a and t = 1 gives b, and SineInOut at t
 * = 0.5 gives the midpoint.
 */
using UnityEngine;

public static class Interp
{
    public static float SineIn(float a, float b, float t)
    {
        return (b - a) * Mathf.Sin((t - 1) * Mathf.PI * 0.5f) + b;
    }

    public static float SineOut(float a, float b, float t)
    {
        return (b - a) * Mathf.Sin(t * Mathf.PI * 0.5f) + a;
    }

    public static float SineInOut(float a, float b, float t)
    {
        return (b - a) * (1 + Mathf.Sin((t - 0.5f) * Mathf.PI)) * 0.5f + a;
    }
}
