/*
 * Switches the world theme and the player's chosen ball and cannon looks. A VisualPreset is
 * applied by writing its colours and textures into a fixed set of shared materials, setting camera
 * backgrounds, swapping the preset's scene objects and retexturing monster buckets. The position
 * of the active preset within the style list built in Awake is kept in data, so Next and Previous
 * can cycle through it. Level events choose the preset: a level's own visual wins, otherwise
 * challenge levels rotate through challenge styles. Registered materials get their _Color put back
 * on quit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public partial class VisualController : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs key that SaveData writes the JSON of data under.
	/// </summary>
	private const string DATA_KEY = "VISUAL_DATA";

	/// <summary>
	/// The cycling state written by SaveData.
	/// </summary>
	public Data data;

	public BallVisualData[] ballVisuals;

	[SerializeField]
	public VisualPreset[] visualPresets;

	[SerializeField]
	public VisualPreset[] challengeVisualPresets;
	[Header("Backgrounds")]

	[SerializeField]
	public Material backgroundMat;

	[SerializeField]
	public Material SliderCenterMat;

	[SerializeField]
	public Material SliderSideMat;
	[SerializeField]
	public Material SliderRotate;
	[SerializeField]
	public Material SliderAngle;

	[SerializeField]
	public Material LightSpotMat;

	[SerializeField]
	public Material CyllinderMat;

	[SerializeField]
	public Material CyllinderLinesMat;

	[SerializeField]
	public Material CyllinderHexMat;

	[SerializeField]
	public Material CyllinderSpikesMat;

	[SerializeField]
	public Material ObstacleColorMat;
	[SerializeField]
	public Material ObsPivotColor;

	[SerializeField]
	public Material PortalMat;

	[SerializeField]
	public Material PortalLinesMat;

	[SerializeField]
	public Material FanParticlesMat;

	[SerializeField]
	public Material BallDeathMatColor1;
	[SerializeField]
	public Material BallDeathMatColor2;
	[SerializeField]
	public Material BallDeathMatColor3;
	[SerializeField]
	public Material BallDeathMatColor4;

	[SerializeField]
	public Material TorusMat;

	[SerializeField]
	public Material BucketTopMat;

	[SerializeField]
	public Material ImageOnBucketMat;

	[Header("Water")]

	[SerializeField]
	public Material PolyBubbleWater;

	[SerializeField]
	public Material WaterGlow;
	[SerializeField]
	public Material WaterMuzzle;

	[SerializeField]
	private Transform lightspot;

	[SerializeField]
	private Transform bgObjects;

	public BallVisualData currentBallVisual;

	public VisualPreset currentVisualPreset;

	public List<Material> restoreMaterials;

	private List<RestoreMaterial> restoreMaterialCopies = new List<RestoreMaterial>();

	private int[] enabledVisualPresets;
	private int[] enabledChallengeVisualPresets;

	/// <summary>
	/// Copies taken in Awake; every id lookup and every wrap bound below uses these copies.
	/// </summary>
	private int[] defaultEnabledVisualPresets;
	private int[] defaultEnabledChallengeVisualPresets;

	public event Action OnVisualApplied;

	private void Awake() {
		// One int per preset in array order: presets with styles A, C, B give their numbers in
		// that order, and id 1 then means style C.
		enabledVisualPresets = visualPresets.Select(vp => (int)vp.worldStyle).ToArray();
		enabledChallengeVisualPresets = challengeVisualPresets.Select(vp => (int)vp.worldStyle).ToArray();

		defaultEnabledVisualPresets = enabledVisualPresets.ToArray();
		defaultEnabledChallengeVisualPresets = enabledChallengeVisualPresets.ToArray();

		// Wired in Awake so the handlers exist before Start applies the saved selection;
		// LevelController.Instance must already be set here.
		LevelController.Instance.OnLevelCompleted += LevelController_OnLevelCompleted;
		LevelController.Instance.OnLevelLoaded += LevelController_OnLevelLoaded;
		FindObjectOfType<UnlockController>().OnDataChanged += UnlockController_OnDataChanged;
	}

	/// <summary>
	/// The saved selection is the look of the balls shot from now on.
	/// </summary>
	private void Start() {
		// Reuses the selection-change handler so cannons as well as balls already in the scene
		// take the saved looks at startup.
		UnlockController_OnDataChanged();
	}

	private void LevelController_OnLevelCompleted() {
		// A level with its own preset reapplies it on completion; otherwise the theme stays
		// unchanged.
		if (LevelController.Instance.currentLevel.visual != null)
			ApplyVisualPreset(LevelController.Instance.currentLevel.visual);
	}

	private void LevelController_OnLevelLoaded() {
		if (LevelController.Instance.currentLevel.visual != null)
			ApplyVisualPreset(LevelController.Instance.currentLevel.visual);
		else if (LevelController.Instance.currentLevel.IsChallenge() && defaultEnabledChallengeVisualPresets.Length > 0) {
			// The style shown is the one at the id before advancing, and the id then wraps: with 3
			// challenge styles and id 2, style entry 2 is shown and the id becomes 0.
			int v = data.challengeVisualPresetId;
			data.challengeVisualPresetId += 1;
			if (data.challengeVisualPresetId >= defaultEnabledChallengeVisualPresets.Length) {
				data.challengeVisualPresetId = 0;
			}
			SetVisualPreset(defaultEnabledChallengeVisualPresets[v]);
		}
	}

	private void UnlockController_OnDataChanged() {
		// Updates objects already in the scene; balls created later read currentBallVisual in
		// their own Awake.
		ApplyBallVisual(StaticHelper.unlockController.GetSelected<BallVisualData>());
		ApplyCannonVisual(StaticHelper.unlockController.GetSelected<CannonVisualData>());
	}

	/// <summary>
	/// Keeps a snapshot copy of the material next to the live one so RestoreMaterials can put its
	/// colour back. Registering the same material twice stores two snapshots, and the first one is
	/// used.
	/// </summary>
	public void AddToRestoreMaterials(Material m) {
		restoreMaterials.Add(m);
		var copy = new RestoreMaterial();
		copy.original = new Material(m);
		copy.target = m;
		restoreMaterialCopies.Add(copy);
	}

	public void SaveData() {
		PlayerPrefs.SetString(DATA_KEY, JsonUtility.ToJson(this.data));
	}

	public VisualPreset GetCurrentChallengeVisualPreset() {
		// The saved id must lie inside the challenge style list; an empty list or an id past its
		// end throws.
		return GetVisualPresetWithId(defaultEnabledChallengeVisualPresets[data.challengeVisualPresetId]);		
	}

	public VisualPreset GetCurrentVisualPreset() {
		return GetVisualPresetWithId(defaultEnabledVisualPresets[this.data.visualPresetId]);
	}

	public void NextVisualPreset() {
		// Wraps forward: with 4 styles, id 3 becomes 0.
		this.data.visualPresetId++;
		if (this.data.visualPresetId >= defaultEnabledVisualPresets.Length) {
			this.data.visualPresetId = 0;
		}
		ApplyVisualPreset();
	}

	public void NextChallengeVisualPreset() {
		this.data.challengeVisualPresetId++;
		if (this.data.challengeVisualPresetId >= defaultEnabledChallengeVisualPresets.Length) {
			this.data.challengeVisualPresetId = 0;
		}
		ApplyChallengeVisualPreset();
	}

	public void PreviousChallengeVisualPreset() {
		// Wraps backward: with 3 styles, id 0 becomes 2.
		this.data.challengeVisualPresetId--;
		if (this.data.challengeVisualPresetId < 0) {
			this.data.challengeVisualPresetId = defaultEnabledChallengeVisualPresets.Length-1;
		}
		ApplyChallengeVisualPreset();
	}

	public void ApplyVisualPreset() {
		if (visualPresets.Length==0) {
			Debug.LogError("visualPresets.Length==0");
		} else {
			// Looks the preset up by the style stored at the id, so the first preset of that style
			// is used; ApplyVisualPreset(p) then recomputes the id from that style.
			visualPresets.FirstOrDefault(p => p.worldStyle == (WorldController.Style)defaultEnabledVisualPresets[this.data.visualPresetId]).Apply();
		}
	}

	public void ApplyChallengeVisualPreset() {
		if (challengeVisualPresets.Length==0) {
			Debug.LogError("challengeVisualPresets.Length==0");
		} else {
			// Applying through VisualPreset.Apply ends in ApplyVisualPreset, which sets
			// visualPresetId from the main style list and resets it to 0 when this challenge style
			// is not among the main presets.
			VisualPreset p = challengeVisualPresets.FirstOrDefault(vp => vp.worldStyle == (WorldController.Style)defaultEnabledChallengeVisualPresets[this.data.challengeVisualPresetId]);
			p.Apply();
		}
	}

	public void PreviousVisualPreset() {
		this.data.visualPresetId--;
		if (this.data.visualPresetId < 0) {
			this.data.visualPresetId = defaultEnabledVisualPresets.Length-1;
		}
		ApplyVisualPreset();
	}

	public void ApplyBallVisual(BallVisualData ballVisual) {
		// Only balls present now are changed; balls created later pick up the stored
		// currentBallVisual in Awake.
		foreach (BallVisual ball in FindObjectsOfType<BallVisual>()) {
			ball.ApplyVisualData(ballVisual);
		}
		this.currentBallVisual = ballVisual;
	}

	public void ApplyVisualPreset(VisualPreset p) {
		if (p == null) {
			Debug.Log("visual preset not found");
			return;
		}

		// Finds the preset's position in the main style list; a style absent from it falls back to
		// id 0.
		int index = Array.FindIndex(defaultEnabledVisualPresets, i => (WorldController.Style)i == p.worldStyle);
		if (index == -1) {
			Debug.Log("no mathcing index for selected visual preset");
			this.data.visualPresetId = 0;
		} else {
			this.data.visualPresetId = index;
		}

		// Camera.allCameras lists only enabled cameras, so a camera enabled later keeps its
		// earlier background colour.
		Camera[] cameras = Camera.allCameras;
		foreach (Camera cam in cameras) {
			cam.backgroundColor = p.backgroundColor;
		}
		// Copying comes first because CopyPropertiesFromMaterial overwrites every property,
		// including the tints set right after it.
		backgroundMat.CopyPropertiesFromMaterial(p.backgroundPatternMaterial);
		backgroundMat.SetColor("_Color", p.backgroundColor);
		backgroundMat.SetColor("_ColorTint", p.backgroundColor);
		SliderCenterMat.SetColor("_Color", p.SliderCenterColor);
		SliderSideMat.SetColor("_Color", p.SliderSideColor);

		SliderRotate.SetColor("_Color", p.SliderSideColor);
		SliderAngle.SetColor("_TintColor", p.SliderSideColor);

		LightSpotMat.SetColor("_TintColor", p.LightSpotColor);
		LightSpotMat.SetFloat("_SoftParticlesFactor", p.LightSpotIntensity);
		CyllinderMat.SetTexture("_MainTex", p.Cyllinder);
		CyllinderLinesMat.SetTexture("_MainTex", p.CyllinderLines);
		CyllinderHexMat.SetTexture("_MainTex", p.cyllinderHex);
		CyllinderSpikesMat.SetTexture("_MainTex", p.CyllinderSpikes);
		ObstacleColorMat.SetColor("_Color", p.ObstacleColor);
		ObsPivotColor.SetColor("_Color", p.ObsPivotColor);
		PortalMat.SetTexture("_MainTex", p.portalHex);
		PortalLinesMat.SetColor("_TintColor", p.portalRingsColor);
		FanParticlesMat.SetColor("_TintColor", p.fanParticleColor);
		// Death particle materials alternate the two portal particle colours: 1 and 3 take the
		// first, 2 and 4 the second.
		BallDeathMatColor1.SetColor("_TintColor", p.portalParticleColor1);
		BallDeathMatColor2.SetColor("_TintColor", p.portalParticleColor2);
		BallDeathMatColor3.SetColor("_TintColor", p.portalParticleColor1);
		BallDeathMatColor4.SetColor("_TintColor", p.portalParticleColor2);
		TorusMat.SetTexture("_MainTex", p.TorusTexture);
		BucketTopMat.SetTexture("_MainTex", p.BucketTop);
		ImageOnBucketMat.SetTexture("_MainTex", p.ImageOnBucket);

		// The old objects are hidden before the new ones are shown, so an object shared by both
		// presets ends up active.
		if (currentVisualPreset != null && currentVisualPreset.objects!=null)
			currentVisualPreset.objects.SetActive(false);
		if (p.objects!=null)
			p.objects.SetActive(true);

		this.currentVisualPreset = p;

		MonsterBucket[] monsters = FindObjectsOfType<MonsterBucket>();
		// Reading .material gives each bucket its own material instance, so each gets an
		// independently chosen texture; the int Random.Range excludes its upper bound, keeping the
		// index in 0 to Length-1.
		if (p.monsterTextures.Length>0) {
			foreach (MonsterBucket rb in monsters) {
				rb.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", p.monsterTextures[Mathf.FloorToInt(UnityEngine.Random.Range(0, p.monsterTextures.Length))]);
			}
		}

		// Raised after currentVisualPreset is set, so listeners can read the new preset.
		if (OnVisualApplied != null)
			OnVisualApplied();
	}

	public void ApplyCannonVisual(CannonVisualData cannonVisual) {
		foreach (CannonVisual c in FindObjectsOfType<CannonVisual>()) {
			c.ApplyVisualData(cannonVisual);
		}
	}

	private void OnApplicationQuit() {
		RestoreMaterials();
	}

	/// <summary>
	/// Puts back only _Color for each registered material, from the snapshot made at registration;
	/// other properties changed by presets stay as they are, and materials without a snapshot are
	/// skipped.
	/// </summary>
	private void RestoreMaterials() {
		foreach (Material m in restoreMaterials) {
			var copy = restoreMaterialCopies.FirstOrDefault(restoreM => restoreM.target == m);
			if (copy == null)
				continue;
			Color c = copy.original.GetColor("_Color");
			m.SetColor("_Color", c);
        }
    }


    [Serializable]
    public struct Data {
    	/// <summary>
    	/// Position in defaultEnabledVisualPresets, not a style value.
    	/// </summary>
    	public int visualPresetId;
    	/// <summary>
    	/// Position in defaultEnabledChallengeVisualPresets, not a style value.
    	/// </summary>
    	public int challengeVisualPresetId;
    }

    [Serializable]
    public class RestoreMaterial {
    	public Material original;
    	public Material target;
    }
}
