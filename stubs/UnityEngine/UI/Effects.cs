// Stand-in for Unity's Shadow and Outline (UnityEngine.UI): effects that add a shadow or an outline to a graphic's
// mesh; the game sets none of their values, so they keep none; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Shadow : UIBehaviour
	{
	}

	public class Outline : Shadow
	{
	}
}
