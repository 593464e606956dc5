/*
 * Asset describing one selectable ball look: meshes with textures or a fixed material for
 * BallVisual, UI thumbnail data, optional Y spin and water colours. Apply selects it through the
 * unlock controller's SetSelected.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu()]
public class BallVisualData : VisualData {
	
	public Texture2D[] textures;
	public Mesh[] meshes;

	[Header("UI look")]
	public Texture2D normalTexture;
	public Vector2[] meshUV0 = new Vector2[0];
	public Vector2[] meshUV1 = new Vector2[0];
	/// <summary>
	/// Tilt of the ball's thumbnail in the customize cells.
	/// </summary>
	public float Rotation;

	public Material material;
	public bool mapMeshToMaterial;
	
	public Sprite thumbnail;
	
	public bool spinY;
	/// <summary>
	/// BallVisual multiplies this by Time.deltaTime in Transform.Rotate, so it is degrees per
	/// second.
	/// </summary>
	[DrawIf("spinY", true)]
	public float spinSpeed;

	[Header("Water stuff")]
	public Gradient liquidGradient;
	public Color liquidTopColor;
	public Color liquidFoamColor;
	public Color liquidRimColor;
	
	public Color PolyBubbleWater;
	public Color WaterGlow;
	public Color WaterMuzzle;
	
	public static Dictionary<Texture2D, Material> textureMaterialCache;

	[Button]
	public void Apply() {
		Debug.Log("[BallVisualData] Apply()"+id);
		StaticHelper.unlockController.SetSelected(this, false);
	}
}
