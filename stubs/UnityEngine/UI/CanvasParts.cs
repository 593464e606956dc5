// Stand-in for Unity's GraphicRaycaster and LayoutRebuilder (UnityEngine.UI): the raycaster marks a canvas as
// clickable; a layout rebuild has no layout to compute (no layout groups are simulated), so it changes nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : UIBehaviour
	{
	}

	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
		}
	}
}
