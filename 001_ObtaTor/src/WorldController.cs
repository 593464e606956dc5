using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldController : MonoBehaviour
{
	[Serializable]
	public struct Config
	{
		/// <summary>
		/// Jagged arrays: each inner array holds one sequence of level visual ids, and inner arrays
		/// may differ in length.
		/// </summary>
		public int[][] worldVisuals;

		public int[][] worldChallengeVisuals;

		public override string ToString()
		{
			return null;
		}
	}

	[Serializable]
	public struct Data
	{
		public int currentWorldIndex;

		public int[] currentWorld;

		public int[] currentChallengeWorld;

		public int currentWorldId;

		public List<int> playedWorlds;

		public List<int> lastPickedVisuals;

		public List<int> lastPickedChallengeVisuals;
	}

	public enum Part
	{
		/// <summary>
		/// The explicit values let a part be stored or passed as a plain int, so renumbering or
		/// reordering members changes what saved or configured numbers mean.
		/// </summary>
		STRAIGHT = 0,
		DIAGONAL = 1,
		HEX = 2,
		TORUS = 3,
		CONTROLLABLEFAN = 4,
		CONTROLLABLEROTATE = 5,
		OBSCYLINDER = 6,
		OBSMOVER = 7,
		OBSROTATOR = 8,
		OBSROUND00 = 9,
		OBSROUND01 = 10,
		OBSROUND02 = 11,
		SPIKESCYL = 12,
		CYLFORROUND = 13,
		JUMPPAD = 14,
		SPIKESLID = 15,
		FANBLADES = 16,
		FANHOLDER = 17,
		OBSPIVOT = 18
	}

	public enum Style
	{
		/// <summary>
		/// Style values are explicit for the same reason: changing them alters which theme a stored
		/// number selects.
		/// </summary>
		CYLINDRICAL = 0,
		WOODEN = 1,
		GRASS = 2,
		CITY = 3,
		ROCKS = 4,
		STEAMPUNK = 5
	}

	/// <summary>
	/// Set once the original materials have been captured, so a later capture does not overwrite
	/// them with themed ones.
	/// </summary>
	private bool storedOriginalMaterials;

	public WorldData[] worlds;

	/// <summary>
	/// Excluded from Unity serialization, so the applied style is not kept with the component's
	/// serialized state and must be set again through ApplyWorldStyle.
	/// </summary>
	[NonSerialized]
	public Style currentStyle;

	/// <summary>
	/// Storage key for saved progress; renaming it stops earlier saves from being found.
	/// </summary>
	private const string KEY = "WORLD_CONTROLLER_DATA_KEY";

	public Data data;

	public Config config;

	private int maxRememberWorlds;

	private Material backgroundMat;

	private Material SliderCenterMat;

	private Material SliderSideMat;

	private Material SliderRotate;

	private Material LightSpotMat;

	private Material CyllinderMat;

	private Material CyllinderLinesMat;

	private Material CyllinderHexMat;

	private Material CyllinderSpikesMat;

	private Material ObstacleColorMat;

	private Material ObsPivotColor;

	private Material PortalMat;

	private Material PortalLinesMat;

	private Material FanParticlesMat;

	private Material BallDeathMatColor1;

	private Material BallDeathMatColor2;

	private Material BallDeathMatColor3;

	private Material BallDeathMatColor4;

	private Material TorusMat;

	private Material PolyBubbleWater;

	private Material WaterGlow;

	private Material WaterMuzzle;

	private Material BucketTopMat;

	private Material ImageOnBucketMat;

	private void Awake()
	{
	}

	private void Init()
	{
	}

	public void SaveData()
	{
	}

	[Button]
	public void NextWorldTest()
	{
	}

	private bool IsWorldPlayed(int idx)
	{
		return default(bool);
	}

	private int GetCurrentWorldIndex()
	{
		return default(int);
	}

	private int GetCurrentWorldChallengeIndex()
	{
		return default(int);
	}

	public void SetCurrentWorldPlayed()
	{
	}

	public void ResetWorld()
	{
	}

	public int[] GetCurrentWorldVisuals()
	{
		return null;
	}

	public int[] GetCurrentWorldChallengeVisuals()
	{
		return null;
	}

	private void AddToLastPickedVisuals(int id)
	{
	}

	private void AddToLastPickedChallengeVisuals(int id)
	{
	}

	private int[] GenerateChallengeWorld(int len)
	{
		return null;
	}

	private int[] GenerateWorld(int len)
	{
		return null;
	}

	private WorldData GetWorld(Style s)
	{
		return null;
	}

	private void ChallengeController_OnBossSetCompleted()
	{
	}

	public GameObject GetElementForType(Part p)
	{
		return null;
	}

	public void ApplyWorldStyle(Style s)
	{
	}

	private void ReplaceMaterials(WorldData replaceList)
	{
	}

	private void RestoreOriginalMaterials()
	{
	}

	private void StoreOriginalMaterials()
	{
	}
}
