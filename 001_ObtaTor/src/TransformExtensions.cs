/*
 * Helpers for finding, destroying, layering, measuring and positioning objects in a Transform
 * hierarchy. Searches and layer changes recurse depth first through the children. The local
 * setters copy localPosition out, change one axis and write it back. Several methods have empty
 * bodies or return null or a default value.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TransformExtensions
{
    public static void DestroyAllChildren(this Transform t)
    {
    }

    public static Transform FindDeepChild(this Transform aParent, string aName)
    {
        // Depth first: a child's own subtree is searched before its next sibling.
        foreach (Transform child in aParent)
        {
            // The match is exact and case-sensitive, and aParent itself is never compared.
            // Inactive children are searched too, because enumerating a Transform yields every
            // child.
            if (child.name == aName)
                return child;
            // Recursion goes as deep as the hierarchy. Null is returned only after the whole
            // subtree has been checked without a match.
            Transform found = child.FindDeepChild(aName);
            if (found != null)
                return found;
        }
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

    static Vector3[] tempArray = new Vector3[4];

    public static void SetLayerRecursively(this GameObject obj, int layer)
    {
        // The object's own layer is set before its children's, and the whole subtree, including
        // inactive objects, gets the same layer.
        obj.layer = layer;
        foreach (Transform child in obj.transform)
            child.gameObject.SetLayerRecursively(layer);
    }

    public static T[] GetComponentsInDirectChildren<T>(this Transform parent)
    {
        var found = new List<T>();
        foreach (Transform child in parent)
        {
            // Only each direct child is checked, so components on the parent or on deeper
            // descendants are skipped. Results follow sibling order.
            T component = child.GetComponent<T>();
            if (component != null) found.Add(component);
        }
        return found.ToArray();
    }

    public static Bounds GetTotalBounds(this Transform parent)
    {
        // The box starts with zero size at the parent's position, so that point always lies inside
        // the result. For example, with the parent at x 0 and one renderer spanning x 5 to 7, the
        // result spans x 0 to 7. With no renderers, the result is just that point.
        var bounds = new Bounds(parent.position, Vector3.zero);
        // This includes the parent's own Renderer and, with the default argument, skips inactive
        // objects.
        foreach (var r in parent.GetComponentsInChildren<Renderer>())
            bounds.Encapsulate(r.bounds);
        return bounds;
    }

    public static void SetLocalX(this Transform t, float x)
    {
        // localPosition returns a copy, so changing p alone would not move the transform. The
        // assignment below applies the change.
        Vector3 p = t.localPosition;
        p.x = x;
        t.localPosition = p;
    }

    public static void SetLocalY(this Transform t, float y)
    {
        Vector3 p = t.localPosition;
        p.y = y;
        t.localPosition = p;
    }

    public static void SetLocalRotation(this Transform t, Vector3 eulerAngles)
    {
        t.localRotation = Quaternion.Euler(eulerAngles);
    }

    public static void SetWidth(this RectTransform t, float width)
    {
        // sizeDelta equals the rect's size only when its anchors meet at a point. With stretched
        // anchors, it is the amount added to the span between the anchors.
        t.sizeDelta = new Vector2(width, t.sizeDelta.y);
    }

    public static void SetHeight(this RectTransform t, float height)
    {
        t.sizeDelta = new Vector2(t.sizeDelta.x, height);
    }

    public static void SetAnchoredPosition(this RectTransform t, Vector2 position)
    {
        t.anchoredPosition = position;
    }

    /// <summary>
    /// Destroys each direct child that has a T (at once when immediate is set).
    /// </summary>
    public static void DestroyChildren<T>(this Transform t, bool immediate) where T : Component
    {
        // Walking from the last index down keeps the lower indexes valid when DestroyImmediate
        // removes a child at once. Destroy is deferred to the end of the frame, so those children
        // stay in childCount until then.
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (child.GetComponent<T>() == null)
                continue;
            if (immediate)
                Object.DestroyImmediate(child);
            else
                Object.Destroy(child);
        }
    }
}
