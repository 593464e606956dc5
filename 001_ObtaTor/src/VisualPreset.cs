/*
 * Asset holding one world theme: its style key, scene objects to show, monster textures, and the
 * colours and textures VisualController writes into its shared materials. Apply looks up the
 * scene's VisualController and hands the preset to ApplyVisualPreset; with no controller it only
 * logs. Lookups by style in VisualController return the first preset of that style.
 */
using UnityEngine;

[CreateAssetMenu()]
public class VisualPreset : ScriptableObject
{

    public WorldController.Style worldStyle;
    public bool challenge;
    /// <summary>
    /// May be empty; the buckets then keep their current textures.
    /// </summary>
    public Texture[] monsterTextures;
    public GameObject objects;
    public Material backgroundPatternMaterial;
    public Color backgroundColor;
    public Color SliderCenterColor;
    public Color SliderSideColor;

    public Color LightSpotColor;
    public float LightSpotIntensity;

    public Texture2D Cyllinder;
    public Texture2D CyllinderLines;
    public Texture2D cyllinderHex;
    public Texture2D CyllinderSpikes;
    public Texture2D portalHex;

    public Texture2D TorusTexture;
    public Texture2D BucketTop;
    public Texture2D ImageOnBucket;
    public Color portalParticleColor1;
    public Color portalParticleColor2;
    public Color portalRingsColor;

    public Color fanParticleColor;
    public Color ObstacleColor;
    public Color ObsPivotColor;
    public Sprite iconObstacleBasic;
    public Sprite iconObstacleMoveable;

    /// <summary>
    /// Bucket looks of this theme (hit, filled and golden).
    /// </summary>
    public BucketLook buckets = new BucketLook();

    [Button]
    public void Apply() {
        Debug.Log("[VisualPreset] Apply()"+worldStyle);
        VisualController controller = FindObjectOfType<VisualController>();
        if (controller != null)
            controller.ApplyVisualPreset(this);
    }
}
