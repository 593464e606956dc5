/*
 * Gives this object's renderer a texture picked at random from the list when it wakes, and does
 * nothing without a renderer or textures.
 */
using UnityEngine;

public class RandomizeTexture : MonoBehaviour
{
    public Texture2D[] textures;

    void Awake()
    {
        Randomize();
    }

    void Randomize()
    {
        Renderer r = GetComponent<Renderer>();
        if (r == null || textures == null || textures.Length == 0)
            return;

        r.material.mainTexture = textures[Random.Range(0, textures.Length)];
    }
}
