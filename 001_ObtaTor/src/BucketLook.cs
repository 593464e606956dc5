using System;
using UnityEngine;

/// <summary>
/// A theme's looks for buckets that are hit, filled or golden.
/// </summary>
[Serializable]
public class BucketLook
{
    public Texture2D filledTexture;
    public Texture2D destroyedTexture;
    public Texture2D goldenTexture2;

    public Color filledColor = Color.white;
    public Color filledEmissive = Color.white;
    public Color destroyedColor = Color.white;
    public Color destroyedEmissive = Color.black;
    public Color flashColor = Color.white;
}
