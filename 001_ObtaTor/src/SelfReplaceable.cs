using UnityEngine;

/// <summary>
/// World part tagged with a WorldController part type.
/// </summary>
public class SelfReplaceable : MonoBehaviour
{
    public WorldController.Part type;

    void Start()
    {
    }

    /// <summary>
    /// Swaps this part for the given object.
    /// </summary>
    public void Replace(GameObject with)
    { 
    }
}
