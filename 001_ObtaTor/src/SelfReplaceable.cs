using UnityEngine;

/// <summary>
/// World part tagged with a WorldController part type.
/// </summary>
public class SelfReplaceable : MonoBehaviour
{
    public WorldController.Part type;

    void Start()
    {
        // The current world's version of this part, if it has one, takes its place.
        GameObject element = StaticHelper.worldController.GetElementForType(type);
        if (element != null)
            Replace(element);
    }

    /// <summary>
    /// Swaps this part for the given object.
    /// </summary>
    public void Replace(GameObject with)
    { 
        GameObject replacement = Instantiate(with, transform.parent);
        replacement.transform.localPosition = transform.localPosition;
        replacement.transform.localRotation = transform.localRotation;
        replacement.transform.localScale = transform.localScale;
        Destroy(gameObject);
    }
}
