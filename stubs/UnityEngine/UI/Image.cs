// Stand-in for Unity's Image (UnityEngine.UI): a UI graphic showing a sprite, with its image type and fill amount
// (fillAmount is kept within 0..1, as Unity does); nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private Type m_Type = Type.Simple;
		[SerializeField] private float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return this.m_Sprite; }
			set { this.m_Sprite = value; }
		}

		public Type type
		{
			get { return this.m_Type; }
			set { this.m_Type = value; }
		}

		public float fillAmount
		{
			get { return this.m_FillAmount; }
			set { this.m_FillAmount = Mathf.Clamp01(value); }
		}
	}
}
