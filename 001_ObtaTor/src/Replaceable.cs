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
        // The copy takes this object's parent, place, turn and size.
        GameObject replacement = Instantiate(with, transform.parent);
        replacement.transform.localPosition = transform.localPosition;
        replacement.transform.localRotation = transform.localRotation;
        replacement.transform.localScale = transform.localScale;
        Destroy(gameObject);
    }
}
