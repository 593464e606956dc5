// Stand-in for Unity's Shadow and Outline (UnityEngine.UI): effects that add a shadow or an outline to a graphic's
// mesh; they keep their colour and distance, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Shadow : UIBehaviour
	{
		[SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] private Vector2 m_EffectDistance = new Vector2(1f, -1f);

		public Color effectColor
		{
			get { return this.m_EffectColor; }
			set { this.m_EffectColor = value; }
		}

		public Vector2 effectDistance
		{
			get { return this.m_EffectDistance; }
			set { this.m_EffectDistance = value; }
		}
	}

	public class Outline : Shadow
	{
	}
}
