/*
 * Asset, created from Unity's Create menu, that pairs a world style with part replacement prefabs
 * and material swaps.
 */
using System;
using UnityEngine;

[CreateAssetMenu]
public class WorldData : ScriptableObject
{
	public WorldController.Style style;
	public WorldData.Element[] replacers;
	public WorldData.MaterialReplace[] materials;
	/// <summary>
	/// The first Element whose type matches p wins; the result is null when replacers is unset or
	/// nothing matches.
	/// </summary>
	public WorldData.Element GetElementForType(WorldController.Part p)
	{
		if (replacers == null)
		{
			return null;
		}
		foreach (WorldData.Element e in replacers)
		{
			if (e.type == p)
			{
				return e;
			}
		}
		return null;
	}
	[Serializable]
	public class Element
	{
		public WorldController.Part type;
		public GameObject replacement;
		[NonSerialized]
		public bool ok;
	}
	[Serializable]
	public class MaterialReplace
	{
		public Material from;
		public Material to;
	}
}
