// Stand-in for Unity's Graphic and MaskableGraphic (UnityEngine.UI): the base of UI elements drawn on a canvas. Holds
// the colour, material and raycast flag set on it; nothing is drawn. Without a material of its own it reports the
// shared default UI material, as in Unity.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		private static Material s_DefaultMaterial;

		static Graphic()
		{
			EngineLoop.Resetting += () => s_DefaultMaterial = null;
		}

		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private Material m_Material;
		[SerializeField] private bool m_RaycastTarget = true;

		/// <summary>The material used when none is set (a fresh one after each engine reset).</summary>
		public static Material defaultGraphicMaterial
		{
			get
			{
				if (s_DefaultMaterial == null)
				{
					s_DefaultMaterial = new Material(Shader.Find("UI/Default"));
					s_DefaultMaterial.name = "Default UI Material";
				}
				return s_DefaultMaterial;
			}
		}

		public virtual Color color
		{
			get { return this.m_Color; }
			set { this.m_Color = value; }
		}

		public virtual Material material
		{
			get { return this.m_Material != null ? this.m_Material : defaultGraphicMaterial; }
			set { this.m_Material = value; }
		}

		public virtual bool raycastTarget
		{
			get { return this.m_RaycastTarget; }
			set { this.m_RaycastTarget = value; }
		}

		public RectTransform rectTransform
		{
			get { return this.transform as RectTransform; }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
