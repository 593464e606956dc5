using UnityEngine;

public class Replaceable : MonoBehaviour
{
    /// <summary>
    /// Scene part category this object stands for, used to choose its replacement.
    /// </summary>
    public WorldController.Part type;

    /// <summary>
    /// Puts the given object in the place of this one.
    /// </summary>
    public void Replace(GameObject with)
    {

    }
}
