// Stand-in for Unity's Texture, Texture2D and Sprite (UnityEngine): images that keep nothing, as nothing draws them or
// reads their size or pixels; a sprite is made over a texture but keeps none of it.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}

		public void SetPixel(int x, int y, Color color)
		{
		}

		/// <summary>Uploads the pixels to the graphics card in Unity; with no renderer there is nothing to do.</summary>
		public void Apply()
		{
		}
	}

	public class Sprite : Object
	{
		private Sprite()
		{
		}

		/// <summary>A sprite over the rectangle of the texture; the pivot is given in 0..1 of the rectangle.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}
}
