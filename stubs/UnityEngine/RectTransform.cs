// Stand-in for Unity's RectTransform (UnityEngine): the Transform of UI objects, a rectangle placed by anchors in its
// parent's rectangle. Its position is kept as anchoredPosition (the pivot's offset from the anchor reference point in the
// parent's rect), so it keeps its place when re-parented without worldPositionStays and follows the parent's size; rect is
// sizeDelta plus the anchors' share of the parent's size, placed around the pivot.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
		internal Vector2 m_AnchoredPosition = Vector2.zero;

		public Vector2 sizeDelta
		{
			get { return this.m_SizeDelta; }
			set { this.m_SizeDelta = value; }
		}

		public Vector2 anchoredPosition
		{
			get { return this.m_AnchoredPosition; }
			set { this.m_AnchoredPosition = value; }
		}

		public Rect rect
		{
			get
			{
				Vector2 size = this.Size();
				return new Rect(-this.m_Pivot.x * size.x, -this.m_Pivot.y * size.y, size.x, size.y);
			}
		}

		internal override Vector3 GetLocalPosition()
		{
			Vector2 reference = this.AnchorReference();
			return new Vector3(reference.x + this.m_AnchoredPosition.x, reference.y + this.m_AnchoredPosition.y, this.m_LocalPosition.z);
		}

		internal override void SetLocalPosition(Vector3 value)
		{
			Vector2 reference = this.AnchorReference();
			this.m_AnchoredPosition = new Vector2(value.x - reference.x, value.y - reference.y);
			this.m_LocalPosition = new Vector3(0f, 0f, value.z);
		}

		private Vector2 Size()
		{
			Vector2 parentSize = this.ParentSize();
			return new Vector2(this.m_SizeDelta.x + parentSize.x * (this.m_AnchorMax.x - this.m_AnchorMin.x),
				this.m_SizeDelta.y + parentSize.y * (this.m_AnchorMax.y - this.m_AnchorMin.y));
		}

		private Vector2 ParentSize()
		{
			RectTransform p = this.m_Parent as RectTransform;
			if (p == null)
			{
				return Vector2.zero;
			}
			Rect r = p.rect;
			return new Vector2(r.width, r.height);
		}

		// The point in the parent's local space from which anchoredPosition is measured.
		private Vector2 AnchorReference()
		{
			RectTransform p = this.m_Parent as RectTransform;
			if (p == null)
			{
				return Vector2.zero;
			}
			Rect r = p.rect;
			float ax = this.m_AnchorMin.x + (this.m_AnchorMax.x - this.m_AnchorMin.x) * this.m_Pivot.x;
			float ay = this.m_AnchorMin.y + (this.m_AnchorMax.y - this.m_AnchorMin.y) * this.m_Pivot.y;
			return new Vector2(r.x + r.width * ax, r.y + r.height * ay);
		}
	}
}
