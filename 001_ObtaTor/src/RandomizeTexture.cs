using UnityEngine;

public class RandomizeTexture : MonoBehaviour
{
    /// <summary>
    /// Pool of textures, one picked at random on Awake; the array should not be empty.
    /// </summary>
    public Texture2D[] textures;

    void Awake()
    {

    }

    void Randomize()
    {

    }
}
