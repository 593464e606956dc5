/*
 * Float, color, enum, string, curve and renderer helpers, most of which return their type's
 * default value. AddToGeneratedGroup reparents an object under a shared "Generated" root that it
 * finds by name. GetRandomSign flips a coin using Unity's generator. GetAnimator fetches the
 * DUAnimator on a CanvasGroup, or adds one and sets it up. These three use the live scene and
 * Unity's API, so they belong on Unity's main thread.
 */
using System;
using UnityEngine;

public static class MiscExtensions
{
    public static float Map(this float value, float from1, float to1, float from2, float to2)
    {
        return default(float);
    }

    public static float Map01(this float value, float from, float to)
    {
        return default(float);
    }

    public static bool Approx(this float value, float other)
    {
        return default(bool);
    }

    public static float Dampen(this float value, float damper)
    {
        return default(float);
    }

    public static float SmoothDamp(float source, float target, float smoothing, float dt)
    {
        return default(float);
    }

    public static float DampLambda(float a, float b, float lambda, float dt)
    {
        return default(float);
    }

    public static Vector2 DampLambda(Vector2 a, Vector2 b, float lambda, float dt)
    {
        return default(Vector2);
    }

    public static Color SetAlpha(this Color color, float alpha)
    {
        return default(Color);
    }

    public static Color SetRGB(this Color color, float r, float g, float b)
    {
        return default(Color);
    }

    public static Color SetRGB(this Color color, Color newColor)
    {
        return default(Color);
    }

    public static float GetLightness(this Color color)
    {
        return default(float);
    }

    public static Color32 SetAlpha(this Color32 color, byte alpha)
    {
        return default(Color32);
    }

    public static Color32 SubtractNoAlpha(this Color32 color, byte subtrahend)
    {
        return default(Color32);
    }

    public static Color32 AddNoAlpha(this Color32 color, byte addend)
    {
        return default(Color32);
    }

    public static T Next<T>(this T src) where T : struct
    {
        return default(T);
    }

    public static bool Contains(this string source, string toCheck, StringComparison comp)
    {
        return default(bool);
    }

    public static float IntegrateCurve(this AnimationCurve curve, float startTime, float endTime, int steps)
    {
        return default(float);
    }

    public static float Integrate(Func<float, float> f, float x_low, float x_high, int N_steps)
    {
        return default(float);
    }

    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        return default(bool);
    }


    /// <summary>
    /// Parents the object under the scene's "Generated" root, made on first use.
    /// </summary>
    public static GameObject AddToGeneratedGroup(this GameObject obj)
    {
        // GameObject.Find matches only active objects. If the existing root is inactive, a second
        // "Generated" object is created.
        var group = GameObject.Find("Generated") ?? new GameObject("Generated");
        // SetParent keeps the object's world position by default and adjusts its local transform
        // to suit the new parent.
        obj.transform.SetParent(group.transform);
        return obj;
    }

    /// <summary>
    /// 1 or -1, each half of the time.
    /// </summary>
    public static float GetRandomSign()
    {
        // Random.value lies in [0, 1] inclusive. Values below 0.5 give -1, and values from 0.5 to
        // 1 give +1, so the two signs are only about equally likely.
        return UnityEngine.Random.value < 0.5f ? -1f : 1f;
    }

    /// <summary>
    /// The group's DUAnimator, added on first use with a 0.5 s fade of the group's alpha.
    /// </summary>
    public static DUAnimator GetAnimator(this CanvasGroup group)
    {
        // Setup runs only when the component is added here. An existing DUAnimator is returned
        // unchanged, with whatever setup it already had.
        DUAnimator animator = group.GetComponent<DUAnimator>();
        if (animator == null)
        {
            animator = group.gameObject.AddComponent<DUAnimator>();
            animator.dua.Setup(group, 0.5f, null);
        }
        return animator;
    }
}
