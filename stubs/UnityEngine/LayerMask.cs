// Stand-in for Unity's LayerMask (UnityEngine): a 32-bit mask of layers, with the built-in layer names
// (Default=0, TransparentFX=1, Ignore Raycast=2, Water=4, UI=5); other layers have no name.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		int m_Mask;

		static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			for (int i = 0; i < layerNames.Length; i++) if (layerNames[i] == layerName) return i;
			return -1;
		}

		public override string ToString() { return m_Mask.ToString(); }
	}
}
