/*
 * Keeps the player's progress through themed worlds and applies each world's look to the scene.
 * Progress is a Data record stored as JSON under KEY, loaded and patched in Init, and saved after
 * every change. A finished boss set (or NextWorldTest) marks the current world played, draws the
 * next unplayed world and rolls fresh visual lists. ApplyWorldStyle always restores the material
 * snapshot taken by StoreOriginalMaterials before copying a world's materials over, so that
 * snapshot must exist before the first style is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WorldController : MonoBehaviour
{
	[Serializable]
	public struct Config
	{
		public int[][] worldVisuals;

		public int[][] worldChallengeVisuals;

		public override string ToString()
		{
			// A null array counts as 0, so logging works before the arrays are filled.
			return "worldVisuals: " + (worldVisuals == null ? 0 : worldVisuals.Length) + ", worldChallengeVisuals: " + (worldChallengeVisuals == null ? 0 : worldChallengeVisuals.Length);
		}
	}

	[Serializable]
	public struct Data
	{
		/// <summary>
		/// Rises by one on each world change and is never reset except by ResetWorld; nothing here
		/// reads it.
		/// </summary>
		public int currentWorldIndex;

		public int[] currentWorld;

		public int[] currentChallengeWorld;

		/// <summary>
		/// Index into worlds, not a Style value; Init takes it modulo worlds.Length because saved
		/// data may hold an index beyond the current array.
		/// </summary>
		public int currentWorldId;

		public List<int> playedWorlds;

		public List<int> lastPickedVisuals;

		public List<int> lastPickedChallengeVisuals;
	}

	public enum Part
	{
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
		CYLINDRICAL = 0,
		WOODEN = 1,
		GRASS = 2,
		CITY = 3,
		ROCKS = 4,
		STEAMPUNK = 5
	}

	private bool storedOriginalMaterials;

	public WorldData[] worlds;

	[NonSerialized]
	public Style currentStyle;

	private const string KEY = "WORLD_CONTROLLER_DATA_KEY";

	public Data data;

	public Config config;

	/// <summary>
	/// Set in Init to the number of Style values less one, which is 5 with six styles.
	/// </summary>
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

	/// <summary>
	/// Copies of the materials that worlds replace, taken before any world changed them.
	/// </summary>
	private Dictionary<Material, Material> originalMaterials = new Dictionary<Material, Material>();

	/// <summary>
	/// Number of visuals of a generated world.
	/// </summary>
	private const int WORLD_LENGTH = 3;

	private void Awake()
	{
		// Runs before the event is hooked, so saved progress and the starting style are in place
		// before any advance can happen.
		Init();
		ChallengeController challengeController = FindObjectOfType<ChallengeController>();
		// With no ChallengeController in the scene, worlds only advance through NextWorldTest.
		if (challengeController != null)
		{
			challengeController.OnBossSetCompleted += ChallengeController_OnBossSetCompleted;
		}
	}

	private void Init()
	{
		// Last picks are remembered for as many worlds as there are to choose from, less one.
		maxRememberWorlds = Mathf.Max(1, Enum.GetValues(typeof(Style)).Length - 1);
		// Failed loads and records saved without some lists are both patched here, so later code
		// may assume the lists are non-null.
		if (!PersistentData.TryLoadJsonData(KEY, out data))
		{
			data = new Data();
		}
		if (data.playedWorlds == null)
		{
			data.playedWorlds = new List<int>();
		}
		if (data.lastPickedVisuals == null)
		{
			data.lastPickedVisuals = new List<int>();
		}
		if (data.lastPickedChallengeVisuals == null)
		{
			data.lastPickedChallengeVisuals = new List<int>();
		}
		// Saved progress that already has visuals keeps them; new ones are generated only when
		// none exist.
		if (data.currentWorld == null || data.currentWorld.Length == 0)
		{
			data.currentWorld = GenerateWorld(WORLD_LENGTH);
			data.currentChallengeWorld = GenerateChallengeWorld(WORLD_LENGTH);
			SaveData();
		}
		// Must come before ApplyWorldStyle, since the snapshot has to show the materials before
		// any world changed them.
		StoreOriginalMaterials();
		if (worlds.Length > 0)
		{
			ApplyWorldStyle(worlds[data.currentWorldId % worlds.Length].style);
		}
	}

	public void SaveData()
	{
		PersistentData.SaveJsonData(data, KEY);
	}

	[Button]
	public void NextWorldTest()
	{
		ChallengeController_OnBossSetCompleted();
	}

	private bool IsWorldPlayed(int idx)
	{
		return data.playedWorlds.Contains(idx);
	}

	/// <summary>
	/// A random world not played yet; once all are played the history starts again, and the
	/// current world is avoided when there is another.
	/// </summary>
	private int GetCurrentWorldIndex()
	{
		// The caller guards against an empty array, so 0 here never indexes worlds.
		if (worlds.Length == 0)
		{
			return 0;
		}
		List<int> unplayed = Enumerable.Range(0, worlds.Length).Where(i => !IsWorldPlayed(i)).ToList();
		if (unplayed.Count == 0)
		{
			data.playedWorlds.Clear();
			// The caller has just marked the current world played, so the cleared history always
			// had it. Example: three worlds, all played, current 1 gives candidates 0 and 2; with
			// a single world, 0 is allowed again.
			unplayed = Enumerable.Range(0, worlds.Length).Where(i => i != data.currentWorldId || worlds.Length == 1).ToList();
		}
		return unplayed[UnityEngine.Random.Range(0, unplayed.Count)];
	}

	private int GetCurrentWorldChallengeIndex()
	{
		return default(int);
	}

	/// <summary>
	/// Adds the id only once, but saves either way.
	/// </summary>
	public void SetCurrentWorldPlayed()
	{
		if (!IsWorldPlayed(data.currentWorldId))
		{
			data.playedWorlds.Add(data.currentWorldId);
		}
		SaveData();
	}

	public void ResetWorld()
	{
		// Resets currentWorldId to 0, which matches the worlds[0] style applied below.
		data = new Data();
		data.playedWorlds = new List<int>();
		data.lastPickedVisuals = new List<int>();
		data.lastPickedChallengeVisuals = new List<int>();
		data.currentWorld = GenerateWorld(WORLD_LENGTH);
		data.currentChallengeWorld = GenerateChallengeWorld(WORLD_LENGTH);
		SaveData();
		if (worlds.Length > 0)
		{
			ApplyWorldStyle(worlds[0].style);
		}
	}

	public int[] GetCurrentWorldVisuals()
	{
		return data.currentWorld;
	}

	public int[] GetCurrentWorldChallengeVisuals()
	{
		return data.currentChallengeWorld;
	}

	private void AddToLastPickedVisuals(int id)
	{
		data.lastPickedVisuals.Add(id);
		// Keeps only the newest entries: with a limit of 5, adding a sixth drops the oldest.
		while (data.lastPickedVisuals.Count > maxRememberWorlds)
		{
			data.lastPickedVisuals.RemoveAt(0);
		}
	}

	private void AddToLastPickedChallengeVisuals(int id)
	{
		data.lastPickedChallengeVisuals.Add(id);
		while (data.lastPickedChallengeVisuals.Count > maxRememberWorlds)
		{
			data.lastPickedChallengeVisuals.RemoveAt(0);
		}
	}

	private int[] GenerateChallengeWorld(int len)
	{
		int[] world = new int[len];
		for (int i = 0; i < len; i++)
		{
			// Uses its own history, so challenge picks do not restrict normal world picks.
			world[i] = PickVisual(data.lastPickedChallengeVisuals);
			AddToLastPickedChallengeVisuals(world[i]);
		}
		return world;
	}

	/// <summary>
	/// len visual styles, each avoiding the last picked ones while another is left.
	/// </summary>
	private int[] GenerateWorld(int len)
	{
		int[] world = new int[len];
		for (int i = 0; i < len; i++)
		{
			// Each pick enters the history before the next, so the three entries of one world
			// differ. Once the history holds five distinct styles, only the sixth style is left,
			// so picks then repeat a fixed six-style cycle.
			world[i] = PickVisual(data.lastPickedVisuals);
			AddToLastPickedVisuals(world[i]);
		}
		return world;
	}

	private static int PickVisual(List<int> avoid)
	{
		// Picks come from the Style values themselves, not from the worlds array. Example: avoid
		// [2,4,0,5,1] leaves only 3.
		List<int> styles = Enum.GetValues(typeof(Style)).Cast<int>().ToList();
		List<int> allowed = styles.Where(v => !avoid.Contains(v)).ToList();
		// Only happens when every style is in the avoid list.
		if (allowed.Count == 0)
		{
			allowed = styles;
		}
		return allowed[UnityEngine.Random.Range(0, allowed.Count)];
	}

	private WorldData GetWorld(Style s)
	{
		// Returns null when no world has that style; if several do, the first one wins.
		return worlds.FirstOrDefault(w => w.style == s);
	}

	/// <summary>
	/// A finished boss set moves the player to the next world.
	/// </summary>
	private void ChallengeController_OnBossSetCompleted()
	{
		// Order matters: the world must be marked played before GetCurrentWorldIndex, so the world
		// just left is avoided once every world has been played.
		SetCurrentWorldPlayed();
		data.currentWorldIndex++;
		data.currentWorldId = GetCurrentWorldIndex();
		data.currentWorld = GenerateWorld(WORLD_LENGTH);
		data.currentChallengeWorld = GenerateChallengeWorld(WORLD_LENGTH);
		SaveData();
		if (worlds.Length > 0)
		{
			// No modulo is needed, because GetCurrentWorldIndex returns a valid index whenever
			// worlds is non-empty.
			ApplyWorldStyle(worlds[data.currentWorldId].style);
		}
	}

	public GameObject GetElementForType(Part p)
	{
		// Uses the last style applied, so it returns null until ApplyWorldStyle has found a
		// matching world.
		WorldData world = GetWorld(currentStyle);
		if (world == null)
		{
			return null;
		}
		WorldData.Element element = world.GetElementForType(p);
		return (element != null) ? element.replacement : null;
	}

	/// <summary>
	/// Puts the style's materials and parts in place of the current ones.
	/// </summary>
	public void ApplyWorldStyle(Style s)
	{
		currentStyle = s;
		// Undoes the previous world first, so material changes do not stack; a style with no world
		// data leaves the originals in place.
		RestoreOriginalMaterials();
		WorldData world = GetWorld(s);
		if (world == null)
		{
			return;
		}
		ReplaceMaterials(world);
		// Only Replaceable objects in the scene at this moment are swapped; ones spawned later can
		// get their replacement through GetElementForType.
		foreach (Replaceable r in FindObjectsOfType<Replaceable>())
		{
			WorldData.Element element = world.GetElementForType(r.type);
			if (element != null && element.replacement != null)
			{
				r.Replace(element.replacement);
			}
		}
	}

	private void ReplaceMaterials(WorldData replaceList)
	{
		if (replaceList.materials == null)
		{
			return;
		}
		foreach (WorldData.MaterialReplace m in replaceList.materials)
		{
			if (m.from != null && m.to != null)
			{
				// Writes into the shared from material, so every renderer that uses it changes at
				// once, which is why originals are kept.
				m.from.CopyPropertiesFromMaterial(m.to);
			}
		}
	}

	private void RestoreOriginalMaterials()
	{
		foreach (KeyValuePair<Material, Material> original in originalMaterials)
		{
			// Copies saved values back into the same material objects instead of swapping
			// references, so renderers need no update.
			original.Key.CopyPropertiesFromMaterial(original.Value);
		}
	}

	private void StoreOriginalMaterials()
	{
		if (storedOriginalMaterials)
		{
			return;
		}
		foreach (WorldData world in worlds)
		{
			if (world.materials == null)
			{
				continue;
			}
			foreach (WorldData.MaterialReplace m in world.materials)
			{
				// Keyed by material, so a material replaced by several worlds is copied only once,
				// from its state before any change.
				if (m.from != null && !originalMaterials.ContainsKey(m.from))
				{
					originalMaterials.Add(m.from, new Material(m.from));
				}
			}
		}
		storedOriginalMaterials = true;
	}
}
