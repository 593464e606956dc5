using UnityEngine;
using System.Collections.Generic;

public static class TransformExtensions
{
    public static void DestroyAllChildren(this Transform t)
    {
    }

    public static Transform FindDeepChild(this Transform aParent, string aName)
    {
        return null;
    }

    public static Transform FindChildWithType<T>(this Transform p) where T : Behaviour
    {
        return null;
    }

    public static Transform FindClosest(this Transform[] transforms, Vector3 position)
    {
        return null;
    }

    public static void DestroyAllChildrenImmediate(this Transform parent)
    {
    }

    public static List<GameObject> FindObjectsWithTag(this Transform parent, string tag)
    {
        return default(List<GameObject>);

    }

    public static Rect RectTransformToScreenSpace(this RectTransform transform)
    {
        return default(Rect);

    }

    public static Vector3 RectWorldCornersCenter(this RectTransform transform)
    {
        return default(Vector3);

    }

    /// <summary>
    /// One four-element buffer shared by every caller of this class. It is a static field, so it is
    /// never allocated per call.
    /// </summary>
    static Vector3[] tempArray = new Vector3[4];

    /// <summary>
    /// Takes a GameObject, not a Transform, unlike the other methods here.
    /// </summary>
    public static void SetLayerRecursively(this GameObject obj, int layer)
    {
    }

}
