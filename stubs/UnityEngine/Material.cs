// Stand-in for Unity's Material, MaterialPropertyBlock and Shader (UnityEngine): a material keeps the property values
// set on it (colors, floats, textures, vectors, texture offsets and scales) by property name; nothing is drawn, so a
// property block is taken and not kept. Shader.Find gives a shader of that name; global shader values are kept by name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static Dictionary<string, float> s_GlobalFloats = new Dictionary<string, float>();

		static Shader()
		{
			EngineLoop.Resetting += () => s_GlobalFloats = new Dictionary<string, float>();
		}

		private Shader(string name)
		{
			this.name = name;
		}

		/// <summary>A shader of that name (shaders are not loaded, so any name is found).</summary>
		public static Shader Find(string name)
		{
			return new Shader(name);
		}

		public static void SetGlobalFloat(string name, float value)
		{
			s_GlobalFloats[name] = value;
		}

	}

	public class Material : Object
	{
		private const string MainTexture = "_MainTex";
		private const string MainColor = "_Color";

		private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		private Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		private Dictionary<string, Vector2> m_TextureScales = new Dictionary<string, Vector2>();
		private Dictionary<string, Vector2> m_TextureOffsets = new Dictionary<string, Vector2>();

		// The renderer whose `material` getter made this copy (Renderer.material hands out one copy per renderer).
		[System.NonSerialized] internal Renderer m_InstanceOwner;

		public Material(Shader shader)
		{
			this.name = shader != null ? shader.name : "";
		}

		/// <summary>A copy of the source's values.</summary>
		public Material(Material source)
		{
			this.name = source.name;
			this.CopyPropertiesFromMaterial(source);
		}

		public Color color
		{
			get { return this.GetColor(MainColor); }
			set { this.SetColor(MainColor, value); }
		}

		public Texture mainTexture
		{
			get { return this.GetTexture(MainTexture); }
			set { this.SetTexture(MainTexture, value); }
		}

		public Vector2 mainTextureScale
		{
			get { return this.GetTextureScale(MainTexture); }
			set { this.SetTextureScale(MainTexture, value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return this.GetTextureOffset(MainTexture); }
			set { this.SetTextureOffset(MainTexture, value); }
		}

		public void SetColor(string name, Color value)
		{
			this.m_Colors = With(this.m_Colors, name, value);
		}

		public Color GetColor(string name)
		{
			Color value;
			if (this.m_Colors.TryGetValue(name, out value))
			{
				return value;
			}
			Vector4 v;
			if (this.m_Vectors.TryGetValue(name, out v))
			{
				return new Color(v.x, v.y, v.z, v.w);
			}
			return default(Color);
		}

		public void SetFloat(string name, float value)
		{
			this.m_Floats = With(this.m_Floats, name, value);
		}

		public float GetFloat(string name)
		{
			float value;
			return this.m_Floats.TryGetValue(name, out value) ? value : 0f;
		}

		public void SetTexture(string name, Texture value)
		{
			this.m_Textures = With(this.m_Textures, name, value);
		}

		public Texture GetTexture(string name)
		{
			Texture value;
			return this.m_Textures.TryGetValue(name, out value) ? value : null;
		}

		public void SetVector(string name, Vector4 value)
		{
			this.m_Vectors = With(this.m_Vectors, name, value);
		}

		public void SetTextureScale(string name, Vector2 value)
		{
			this.m_TextureScales = With(this.m_TextureScales, name, value);
		}

		public Vector2 GetTextureScale(string name)
		{
			Vector2 value;
			return this.m_TextureScales.TryGetValue(name, out value) ? value : Vector2.one;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			this.m_TextureOffsets = With(this.m_TextureOffsets, name, value);
		}

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 value;
			return this.m_TextureOffsets.TryGetValue(name, out value) ? value : Vector2.zero;
		}

		// Property tables are replaced, never changed in place, so a copied material never shares its values.
		private static Dictionary<string, T> With<T>(Dictionary<string, T> table, string name, T value)
		{
			Dictionary<string, T> copy = new Dictionary<string, T>(table);
			copy[name] = value;
			return copy;
		}

		/// <summary>Takes over every property value of the other material (its shader stays).</summary>
		public void CopyPropertiesFromMaterial(Material mat)
		{
			this.m_Colors = mat.m_Colors;
			this.m_Floats = mat.m_Floats;
			this.m_Textures = mat.m_Textures;
			this.m_Vectors = mat.m_Vectors;
			this.m_TextureScales = mat.m_TextureScales;
			this.m_TextureOffsets = mat.m_TextureOffsets;
		}
	}

	/// <summary>Per-renderer property values beside the shared material (nothing draws, so none are kept).</summary>
	public class MaterialPropertyBlock
	{
		public void SetFloat(string name, float value)
		{
		}
	}
}
