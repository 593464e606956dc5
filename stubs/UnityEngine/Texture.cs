// Stand-in for Unity's Texture, Texture2D, FilterMode and Sprite (UnityEngine): images that keep their size,
// settings and the pixels set on them; nothing is drawn. A sprite is a rectangle of a texture with its pivot and pixels per unit.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public class Texture : Object
	{
		[SerializeField] protected int m_Width;
		[SerializeField] protected int m_Height;
		public FilterMode filterMode = FilterMode.Bilinear;

		public int width
		{
			get { return this.m_Width; }
		}

		public int height
		{
			get { return this.m_Height; }
		}
	}

	public class Texture2D : Texture
	{
		// Row by row from the bottom left; made on the first SetPixel (a new texture reads as clear).
		[SerializeField] private Color[] m_Pixels;

		public Texture2D(int width, int height)
		{
			this.m_Width = width;
			this.m_Height = height;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= this.m_Width || y >= this.m_Height)
			{
				return;
			}
			if (this.m_Pixels == null)
			{
				this.m_Pixels = new Color[this.m_Width * this.m_Height];
			}
			this.m_Pixels[y * this.m_Width + x] = color;
		}

		/// <summary>Uploads the pixels to the graphics card in Unity; with no renderer the set pixels are already final.</summary>
		public void Apply()
		{
		}
	}

	public class Sprite : Object
	{
		[SerializeField] private Texture2D m_Texture;
		[SerializeField] private Rect m_Rect;
		[SerializeField] private Vector2 m_Pivot;
		[SerializeField] private float m_PixelsPerUnit = 100f;

		private Sprite()
		{
		}

		/// <summary>A sprite over the rectangle of the texture; the pivot is given in 0..1 of the rectangle.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite sprite = new Sprite();
			sprite.m_Texture = texture;
			sprite.m_Rect = rect;
			sprite.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			sprite.m_PixelsPerUnit = pixelsPerUnit;
			return sprite;
		}

		public Texture2D texture
		{
			get { return this.m_Texture; }
		}

		public Rect rect
		{
			get { return this.m_Rect; }
		}

		/// <summary>The pivot in pixels from the rectangle's bottom left, as Unity reports it.</summary>
		public Vector2 pivot
		{
			get { return this.m_Pivot; }
		}

		public float pixelsPerUnit
		{
			get { return this.m_PixelsPerUnit; }
		}
	}
}
