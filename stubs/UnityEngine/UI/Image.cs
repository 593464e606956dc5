// Stand-in for Unity's Image (UnityEngine.UI): a UI graphic showing a sprite, with its fill amount (kept within 0..1,
// as Unity does); nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return this.m_Sprite; }
			set { this.m_Sprite = value; }
		}

		public float fillAmount
		{
			get { return this.m_FillAmount; }
			set { this.m_FillAmount = Mathf.Clamp01(value); }
		}
	}
}
