// Stand-in for Unity's Canvas and CanvasGroup (UnityEngine): the canvas lays nothing out; the group holds the alpha,
// interactable and raycast flags that apply to the UI below it. Nothing is drawn.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		/// <summary>Brings every canvas's layout up to date; the stand-in lays nothing out, so there is nothing to do.</summary>
		public static void ForceUpdateCanvases()
		{
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] private float m_Alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;

		public float alpha
		{
			get { return this.m_Alpha; }
			set { this.m_Alpha = Mathf.Clamp01(value); }
		}
	}
}
