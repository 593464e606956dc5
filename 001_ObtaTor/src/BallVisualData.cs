using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

[CreateAssetMenu()]
public class BallVisualData : VisualData {
	
	public Texture2D[] textures;
	public Mesh[] meshes;

	public Material material;
	public bool mapMeshToMaterial;
	
	public Sprite thumbnail;
	
	public bool spinY;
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

	/// <summary>
	/// Only stores the id through PlayerPrefsManager; it changes nothing in the scene by itself.
	/// </summary>
	[Button]
	public void Apply() {
		Debug.Log("[BallVisualData] Apply()"+id);
		PlayerPrefsManager.SetBallVisualID( id );
	}
}
