// Stand-in for Unity's Vector2Int and Vector3Int (UnityEngine): integer grid vectors. The game reads a Vector3Int's
// components and names Vector2Int only.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2Int
	{
	}

	[Serializable]
	public struct Vector3Int
	{
		public int x;
		public int y;
		public int z;
	}
}
