/*
 * Gives a ball its look from a BallVisualData: a random mesh, either the data's own material or a
 * textured copy of the renderer's material, and an optional spin around Y each frame. In Awake it
 * takes the look the visual controller holds, and the controller calls ApplyVisualData on existing
 * balls when the selection changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BallVisual: MonoBehaviour {
	[Header("Diplay Settings")]
	public MeshRenderer mr;
	
	public MeshFilter mf;
	
	private bool spinY;
	private float spinSpeed;

	private static Dictionary<Texture2D, Material> textureMaterialCache;

	private void Awake(){
		if (StaticHelper.visualController.currentBallVisual != null) ApplyVisualData(StaticHelper.visualController.currentBallVisual);
	}

	public void ApplyVisualData(BallVisualData data){
		if (data!=null && data.meshes!=null && data.meshes.Length>0) {
			mf.mesh = data.meshes[UnityEngine.Random.Range(0, data.meshes.Length)];
		}
		if (data.material != null) {
			mr.material = data.material;
		} else {
			Material m;
			if (textureMaterialCache==null) {
				textureMaterialCache = new Dictionary<Texture2D, Material>();
			}
			Texture2D t = data.textures[UnityEngine.Random.Range(0, data.textures.Length)];
			if (textureMaterialCache.ContainsKey(t)) {
				m = textureMaterialCache[t];
			} else {
				// The copy inherits this renderer's current material, so the static cache keeps
				// the shader and settings of whichever ball first used this texture.
				m = new Material(mr.material);
				m.mainTexture = t;
				textureMaterialCache[t] = m;
			}
			mr.material = m;
		}

		this.spinY = data.spinY;
		this.spinSpeed = data.spinSpeed;
	}

	void Update(){
		if (spinY) {
			transform.Rotate(0, spinSpeed*Time.deltaTime, 0);
		}
	}

	public static void ClearMaterialCache() {
		textureMaterialCache = null;
	}
}
